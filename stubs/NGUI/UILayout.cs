// Stand-in for NGUI 3's UIGrid and UITable: Reposition lays the active children out in cells,
// `columns` per row (0 = all in one row), rows going down.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int columns;

	bool mReposition;

	// Takes effect in the next Update, once this frame's destroyed children are gone.
	public bool repositionNow {
		set { mReposition = value; }
	}

	void Update() {
		if (mReposition) {
			mReposition = false;
			Reposition();
		}
	}

	public void Reposition() {
		Lay(transform, cellWidth, cellHeight, columns);
	}

	internal static void Lay(Transform t, float w, float h, int columns) {
		int i = 0;
		for (int c = 0; c < t.childCount; c++) {
			Transform child = t.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			int col = columns > 0 ? i % columns : i;
			int row = columns > 0 ? i / columns : 0;
			child.localPosition = new Vector3(col * w, -row * h, child.localPosition.z);
			i++;
		}
	}
}

// A table lays its children out in a column unless told otherwise.
public class UITable : UIGrid {
	public UITable() {
		columns = 1;
	}
}
