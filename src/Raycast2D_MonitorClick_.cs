using UnityEngine;

/// <summary>
/// Follows the pointer with _ObjRaycasyMover2D and, where the pointer is over a collider on the
/// layer LayerMask_, keeps it in _ObjRaycasyHit and runs Hit_Enter: once per press for ClickDown,
/// every frame while held for Click.
/// </summary>
public class Raycast2D_MonitorClick_ : MonoBehaviour {
	public static GameObject _ObjRaycasyMover2D;
	public static GameObject _ObjRaycasyHit;

	public GameObject mover;
	public Input_Monitor_Type InputMonitor_Type_;
	public string LayerMask_;
	public EventDelegate Hit_Enter;

	void Awake()
	{
		_ObjRaycasyMover2D = mover;
	}

	void Update()
	{
		bool click = InputMonitor_Type_ == Input_Monitor_Type.Click ? Input.GetMouseButton(0) : Input.GetMouseButtonDown(0);
		if(!click)return;
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = 0;
		_ObjRaycasyMover2D.transform.position = pos;
		Collider2D hit = Physics2D.OverlapPoint(pos, LayerMask.GetMask(LayerMask_));
		if(hit == null)return;
		_ObjRaycasyHit = hit.gameObject;
		if(Hit_Enter != null)Hit_Enter.Execute();
	}
}
