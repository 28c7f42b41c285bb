/*
 * Lists three spline orientation modes: manual, looking at a transform, and looking ahead.
 */
namespace WellFired
{
	
public enum SplineOrientationMode
{
	ManualOrientation,
	LookAtTransform,
	LookAhead,
}

}
