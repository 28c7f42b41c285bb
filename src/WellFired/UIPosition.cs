/*
 * Names five UI positions, the center and four corners, numbered 0 to 4.
 */
namespace WellFired
{
	
public enum UIPosition
{
	Center,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}

}
