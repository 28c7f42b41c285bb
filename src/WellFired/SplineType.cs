/*
 * Lists four spline curve kinds: straight line, quadratic Bezier, cubic Bezier and Catmull-Rom.
 */
namespace WellFired
{
	
public enum SplineType
{
	StraightLine,
	QuadraticBezier,
	CubicBezier,
	CatmullRom
}

}
