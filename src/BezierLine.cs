/*
 * Static helpers for a cubic Bezier curve with p1 as the start, p2 and p3 as the controls and p4
 * as the end. GetPosition evaluates the curve at t, and GetRotation turns the curve's derivative
 * at t into Euler angles. Neither method clamps t.
 */
using UnityEngine;


public class BezierLine
{
	/*
	 * 3次ベジェ曲線による位置を求める.
	 * p1を始点に、p2を制御点の片方、p3を制御点のもう片方、p4を終点として、t地点の位置を求める.
	 */
	public static Vector3 GetPosition (float t, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
	{
    	Vector3 p;

	    float tPow2 = Mathf.Pow(t, 2);
    	float tPow3 = tPow2 * t;
	    float oneSubT = 1 - t;
    	float oneSubTPow2 = Mathf.Pow(oneSubT, 2);
	    float oneSubTPow3 = oneSubTPow2 * oneSubT;

    	// Bernstein form: t = 0 yields p1 and t = 1 yields p4, while t = 0.5 weights p1..p4 as
    	// 1/8, 3/8, 3/8, 1/8.
    	p = new Vector3(
      		tPow3 * p4.x + 3 * tPow2 * oneSubT * p3.x + 3 * t * oneSubTPow2 * p2.x + oneSubTPow3 * p1.x,
      		tPow3 * p4.y + 3 * tPow2 * oneSubT * p3.y + 3 * t * oneSubTPow2 * p2.y + oneSubTPow3 * p1.y,
      		tPow3 * p4.z + 3 * tPow2 * oneSubT * p3.z + 3 * t * oneSubTPow2 * p2.z + oneSubTPow3 * p1.z
    	);

    	return p;
  	}
  
  /* 回転を求める */
  	public static Quaternion GetRotation (float t, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
	{
    	Quaternion quaternion = new Quaternion();

	    float tPow2 = Mathf.Pow(t, 2);
	    float oneSubT = 1 - t;
	    float oneSubTPow2 = Mathf.Pow(oneSubT, 2);

	    // These three lines give the derivative of the curve, its tangent; at t = 0 it is 3 × (p2
	    // − p1).
	    float x = 3 * (tPow2 * (p4.x - p3.x) + 2 * t * oneSubT * (p3.x - p2.x) + oneSubTPow2 * (p2.x - p1.x));
	    float y = 3 * (tPow2 * (p4.y - p3.y) + 2 * t * oneSubT * (p3.y - p2.y) + oneSubTPow2 * (p2.y - p1.y));
	    float z = 3 * (tPow2 * (p4.z - p3.z) + 2 * t * oneSubT * (p3.z - p2.z) + oneSubTPow2 * (p2.z - p1.z));

    	// The y angle comes from the tangent's z against x, and the x angle from z against y; no z
    	// rotation is applied.
    	float radian_y = Mathf.Atan2(z, x);
	    float radian_x = Mathf.Atan2(z, y);

	    quaternion = Quaternion.Euler(radian_x * Mathf.Rad2Deg, radian_y * Mathf.Rad2Deg, 0);

    	return quaternion;
  	}
}
