/// <summary>
/// A sequencer event carrying an ON/OFF mode. FireEvent hands the event to the static fire handler,
/// and ProcessEvent passes each call's deltaTime to the static process handler. Both calls are
/// skipped when there is no AffectedObject or the handler is null.
/// </summary>
[WellFired.USequencerFriendlyName("CSEventLetterBox"), WellFired.USequencerEvent("EKO/レターボックス演出")]
public class CSEventLetterBox : WellFired.USEventBase
{
	public enum Mode
	{
		ON,
		OFF
	}

	public CSEventLetterBox.Mode m_mode;

	public static System.Action<CSEventLetterBox> delegateFireEvent;

	public static System.Action<CSEventLetterBox, float> delegateProcessEvent;

	/// <summary>
	/// Overwrites both handlers together for every instance; passing null for one disables just
	/// that call.
	/// </summary>
	public static void setDelegate(System.Action<CSEventLetterBox> _FireEvent, System.Action<CSEventLetterBox, float> _ProcessEvent)
	{
		CSEventLetterBox.delegateFireEvent = _FireEvent;
		CSEventLetterBox.delegateProcessEvent = _ProcessEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventLetterBox.delegateFireEvent != null)
		{
			CSEventLetterBox.delegateFireEvent(this);
		}
	}

	public override void ProcessEvent(float deltaTime)
	{
		if (this.AffectedObject != null && (System.Object)CSEventLetterBox.delegateProcessEvent != null)
		{
			CSEventLetterBox.delegateProcessEvent(this, deltaTime);
		}
	}
}
