/// <summary>
/// A timeline event asking static handlers to change a character's motion, carrying motionNo and an
/// optional additionalMotion clip. FireEvent and ProcessEvent only forward to those handlers and do
/// nothing without an AffectedObject or a registered handler.
/// </summary>
[WellFired.USequencerEvent("EKO/PCモーション変更"), WellFired.USequencerFriendlyName("CSEventPCMotion")]
public class CSEventPCMotion : WellFired.USEventBase
{
	public int motionNo;

	public UnityEngine.AnimationClip additionalMotion;

	public static System.Action<CSEventPCMotion> delegateFireEvent;

	public static System.Action<CSEventPCMotion, float> delegateProcessEvent;

	/// <summary>
	/// The handlers are static, so the last call here decides the behaviour of every
	/// CSEventPCMotion in every sequence.
	/// </summary>
	public static void setDelegate(System.Action<CSEventPCMotion> _FireEvent, System.Action<CSEventPCMotion, float> _ProcessEvent)
	{
		CSEventPCMotion.delegateFireEvent = _FireEvent;
		CSEventPCMotion.delegateProcessEvent = _ProcessEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventPCMotion.delegateFireEvent != null)
		{
			CSEventPCMotion.delegateFireEvent(this);
		}
	}

	public override void ProcessEvent(float deltaTime)
	{
		if (this.AffectedObject != null && (System.Object)CSEventPCMotion.delegateProcessEvent != null)
		{
			CSEventPCMotion.delegateProcessEvent(this, deltaTime);
		}
	}
}
