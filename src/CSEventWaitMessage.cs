/// <summary>
/// A timeline event tied to a dialogue through messageEventId, whose work lies entirely in two
/// static handlers set through setDelegate. One receives the event when it fires, and the other
/// receives each ProcessEvent call with its deltaTime.
/// </summary>
[WellFired.USequencerEvent("EKO/会話イベント終了待ち"), WellFired.USequencerFriendlyName("CSEventWaitSpeak")]
public class CSEventWaitMessage : WellFired.USEventBase
{
	public int messageEventId;

	public static System.Action<CSEventWaitMessage> delegateFireEvent;

	public static System.Action<CSEventWaitMessage, float> delegateProcessEvent;

	public static void setDelegate(System.Action<CSEventWaitMessage> _FireEvent, System.Action<CSEventWaitMessage, float> _ProcessEvent)
	{
		CSEventWaitMessage.delegateFireEvent = _FireEvent;
		CSEventWaitMessage.delegateProcessEvent = _ProcessEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventWaitMessage.delegateFireEvent != null)
		{
			CSEventWaitMessage.delegateFireEvent(this);
		}
	}

	/// <summary>
	/// The event keeps no state between calls, so any waiting has to be tracked by the handler.
	/// </summary>
	public override void ProcessEvent(float deltaTime)
	{
		if (this.AffectedObject != null && (System.Object)CSEventWaitMessage.delegateProcessEvent != null)
		{
			CSEventWaitMessage.delegateProcessEvent(this, deltaTime);
		}
	}
}
