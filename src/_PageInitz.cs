/*
 * Runs the inspector-assigned eventInitz delegate whenever _InitzPage is called.
 */
using UnityEngine;

public class _PageInitz : MonoBehaviour {

	public EventDelegate eventInitz;
	public bool OpenMark = true;

	public void _InitzPage()
	{
		eventInitz.Execute();
	}
}
