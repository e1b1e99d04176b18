/*
 * Adds the tower's myOrder to this sprite's sorting order. The first-seen order is kept as a base,
 * so resetOrder can reapply a changed offset without adding it twice. The sprite is registered
 * with the tower only once.
 */
using UnityEngine;

public class Ins_OrderSpriteRender : MonoBehaviour {

	bool isOnec=false;
	int DefOrfer;
	public int Order_Insz;
	public initzTower tower;
	void Start () {
		if(tower==null)Debug.LogError(gameObject.name);
		if(tower!=null)Order_Insz=tower.myOrder;
		if(gameObject.GetComponent<SpriteRenderer>()!=null){
			int temp=gameObject.GetComponent<SpriteRenderer>().sortingOrder;
			if(!isOnec)	DefOrfer=temp;
			else temp=DefOrfer;
			temp+=Order_Insz;
			gameObject.GetComponent<SpriteRenderer>().sortingOrder=temp;
			if(tower!=null){
				if(!isOnec)tower.sprtower.Add(gameObject.GetComponent<SpriteRenderer>());
			}else{
				Debug.LogError(gameObject.name);
			}
		}
		isOnec=true;
	}
	public void resetOrder(){
		Start();
	}
}
