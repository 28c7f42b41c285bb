/*
 * Names three UI layers; as implicit enum values, Front is 0, Middle is 1 and Back is 2.
 */
namespace WellFired
{
	
public enum UILayer
{
	Front,
	Middle,
	Back,
}

}
