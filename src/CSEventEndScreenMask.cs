/// <summary>
/// A sequencer event with no data of its own: firing it with an AffectedObject calls the static
/// handler from setDelegate once, and ProcessEvent does nothing.
/// </summary>
public class CSEventEndScreenMask : WellFired.USEventBase
{
	public static System.Action<CSEventEndScreenMask> delegateFireEvent;

	public static void setDelegate(System.Action<CSEventEndScreenMask> _FireEvent)
	{
		CSEventEndScreenMask.delegateFireEvent = _FireEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventEndScreenMask.delegateFireEvent != null)
		{
			CSEventEndScreenMask.delegateFireEvent(this);
		}
	}

	public override void ProcessEvent(float deltaTime)
	{
	}
}
