/// <summary>
/// A timeline dialogue event: when fired on an AffectedObject, it hands itself, with messageId and
/// messageEventId, to the static fire handler. While it runs, it forwards deltaTime to the static
/// process handler. These handlers are shared, so setDelegate changes them for all dialogue events
/// at once.
/// </summary>
[WellFired.USequencerFriendlyName("CSEventMessage"), WellFired.USequencerEvent("EKO/会話イベント")]
public class CSEventMessage : WellFired.USEventBase
{
	public int messageId;

	public int messageEventId;

	public static System.Action<CSEventMessage> delegateFireEvent;

	public static System.Action<CSEventMessage, float> delegateProcessEvent;

	public static void setDelegate(System.Action<CSEventMessage> _FireEvent, System.Action<CSEventMessage, float> _ProcessEvent)
	{
		CSEventMessage.delegateFireEvent = _FireEvent;
		CSEventMessage.delegateProcessEvent = _ProcessEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventMessage.delegateFireEvent != null)
		{
			CSEventMessage.delegateFireEvent(this);
		}
	}

	public override void ProcessEvent(float deltaTime)
	{
		if (this.AffectedObject != null && (System.Object)CSEventMessage.delegateProcessEvent != null)
		{
			CSEventMessage.delegateProcessEvent(this, deltaTime);
		}
	}
}
