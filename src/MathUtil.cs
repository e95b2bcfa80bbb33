using UnityEngine;

public static class MathUtil {

	 /*	http://answers.unity3d.com/questions/470160/how-do-you-get-the-angle-of-rotation-around-a-spec.html
	*/

	static public float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis) {
	    // Project A and B onto the plane orthogonal target axis
	    dirA = dirA - Vector3.Project(dirA, axis);
	    // Both directions are projected onto the plane normal to axis, so only rotation about axis
	    // is measured.
	    dirB = dirB - Vector3.Project(dirB, axis);
	
	    // Find (positive) angle between A and B
	    float angle = Vector3.Angle(dirA, dirB);
	
	    // Return angle multiplied with 1 or -1
		return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}

}
