/*
 * Evaluates a cubic Bezier curve at parameter t, per axis or as a 2D point built from both
 * per-axis results.
 */
using UnityEngine;

public static class MathfUtils
{
    public static float BezierCurveX(float x1, float x2, float x3, float x4, float t)
    {
        // The Bernstein weights sum to 1, so t=0 returns x1 and t=1 returns x4; t is not clamped
        // to 0..1.
        return Mathf.Pow(1 - t, 3) * x1 + 3 * Mathf.Pow(1 - t, 2) * t * x2 + 3 * (1 - t) * Mathf.Pow(t, 2) * x3 + Mathf.Pow(t, 3) * x4;
    }
    public static float BezierCurveY(float y1, float y2, float y3, float y4, float t)
    {
        return Mathf.Pow(1 - t, 3) * y1 + 3 * Mathf.Pow(1 - t, 2) * t * y2 + 3 * (1 - t) * Mathf.Pow(t, 2) * y3 + Mathf.Pow(t, 3) * y4;
    }
    public static Vector2 BezierCurve(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, float t)
    {
        return new Vector2(BezierCurveX(p1.x, p2.x, p3.x, p4.x, t), BezierCurveY(p1.y, p2.y, p3.y, p4.y, t));
    }
}
