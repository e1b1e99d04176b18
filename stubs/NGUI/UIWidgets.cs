// Stand-in for NGUI 3's widgets, panel and button: they only keep the values they are given
// (nothing is drawn; the host reads them to print the screen).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}
}

public class UILabel : UIWidget {
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] Overflow mOverflow;

	public string text {
		get { return mText; }
		set { mText = value; }
	}

	public Overflow overflowMethod {
		get { return mOverflow; }
		set { mOverflow = value; }
	}
}

public class UITexture : UIWidget {
	[SerializeField] Texture mTexture;
	[SerializeField] float mFill = 1f;

	public Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}

	public float fillAmount {
		get { return mFill; }
		set { mFill = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UI2DSprite : UIWidget {
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D {
		get { return mSprite; }
		set { mSprite = value; }
	}
}

public class UIPanel : MonoBehaviour {
	[SerializeField] float mAlpha = 1f;

	public float alpha {
		get { return mAlpha; }
		set { mAlpha = value; }
	}
}

// The host presses a button with: if (b.isEnabled) EventDelegate.Execute(b.onClick);
public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled {
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}
}

// Reveals a label's text letter by letter in NGUI; here the text is shown whole at once.
public class TypewriterEffect : MonoBehaviour {
}
