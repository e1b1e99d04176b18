/*
 * Fills the friends grid with one row per entry in FB_instan._fbDatalist and removes the
 * placeholder once any entry exists. Rows are built only while the grid has no children, so
 * calling init again adds no duplicates.
 */
using UnityEngine;

public class _FriendsBoard : MonoBehaviour {

	bool bgColor;
	public GameObject prefabs_objbar;
	public UIGrid grid;
	public Texture[] _bg;
	public GameObject TextPlz;

	public void init()
	{
		Debug.Log("bbb");
		if(FB_instan._fbDatalist.Count>0)
		{
			Destroy(TextPlz);
		}
		if(grid.transform.childCount==0)
		{
			for(int i=0;i<FB_instan._fbDatalist.Count;i++)
			{
				// bgColor starts false, so rows alternate _bg[1], _bg[0], _bg[1], and so on.
				int bgIndex=0;
				if(bgColor)
				{
					bgIndex=0;
				}
				else
				{
					bgIndex=1;
				}
				bgColor=!bgColor;
				
				GameObject GG = Instantiate(prefabs_objbar, Vector3.zero, Quaternion.identity) as GameObject;
				GG.transform.parent = grid.transform;
				GG.transform.localScale = Vector3.one;
				GG.transform.localPosition = Vector3.zero;
				
				GG.GetComponent<objBar_>().Init(FB_instan._fbDatalist[i].id,FB_instan._fbDatalist[i].name,FB_instan._fbDatalist[i].score,FB_instan._fbDatalist[i].image_profile,_bg[bgIndex]);
			}
			
			grid.repositionNow = true;
		}
	}		
}
