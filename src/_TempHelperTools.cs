using UnityEngine;

// TEMPORARY: HelperTools.cs joins the build with the UI issue; until then LineBullet's one call is served
// here (the same body as HelperTools.GetAngleByDirection). Delete when HelperTools.cs is in the build.
public class HelperTools
{
	public static float GetAngleByDirection(Vector3 self, Vector3 target, Vector3 dir)
	{
		Vector3 disDirection = target - self;
		float angle = Vector3.Angle(dir, disDirection.normalized);
		if (target.x > self.x)
		{
			angle = -angle;
		}
		return angle;
	}
}
