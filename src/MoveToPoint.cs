/*
 * Moves its transform in local space to a target over a given duration, along either a straight
 * line or an arc that also rotates it, then calls a callback once. StartToMove stores the path and
 * arms bMove, and Update then advances it each frame until it arrives.
 */
using SLua;
using UnityEngine;
using UnityEngine.Rendering;

[CustomLuaClass]
public partial class MoveToPoint : MonoBehaviour {
	public delegate void MoveEndDelegate();
	public MoveEndDelegate MoveEndCallBack;

	private bool bMove = false;
	
	private Vector3 originPos;
	private Vector3 targetPos;

	private Vector3 center;    
	private Vector3 startPos; 
	private Vector3 endPos;   

	private float jorneyTime;
	private float runningTime;
	private float angles;
	private float percent;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if(bMove == false)
			return;
		// Only x and y count, and arrival is checked before moving, so the callback fires on the
		// frame after the object reaches the target.
		if(Vector2.Distance(transform.localPosition, targetPos) <= 0.5f) {
			if (MoveEndCallBack != null) {
				MoveEndCallBack ();
			}
			bMove = false;
			return;
		}
		
		runningTime += Time.deltaTime;
		percent = runningTime/jorneyTime;

		// Only exactly 0 or 180 takes the straight path. Any other angle arcs round center while z
		// rotates from angle to 0.
		if(angles == 0 || angles == 180) {
			transform.localPosition = Vector3.Lerp(originPos, targetPos, percent);
		} else {
			transform.localPosition = Vector3.Slerp(startPos, endPos, percent);
			transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(angles, 0, percent));
			transform.localPosition += center;
		}
	}

	public void StartToMove(Vector3 tPos, float duration,float angle, float radian = 1f, MoveEndDelegate callBack = null) {
		originPos = transform.localPosition;
		targetPos = tPos;

		angles = angle;
		jorneyTime = duration;

		center = (transform.localPosition + tPos) * 0.5f; 
		// The midpoint is pulled up to radian units toward its projection on the travel line,
		// which gives the arc its bend.
		Vector3 centerOffect = Vector3.Project(center, transform.localPosition - tPos);
		center = Vector3.MoveTowards (center, centerOffect, radian);

		MoveEndCallBack = callBack;

		startPos = transform.localPosition - center;
		endPos = tPos - center;

		bMove = true;
		runningTime = 0;
	}
	
}
