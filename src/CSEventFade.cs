/// <summary>
/// A timeline event holding an ON/OFF mode and a colour (black by default). When fired with an
/// AffectedObject, it passes itself to the single static handler from setDelegate; all work happens
/// then, since ProcessEvent is empty.
/// </summary>
[WellFired.USequencerEventHideDuration, WellFired.USequencerFriendlyName("CSEventFade"), WellFired.USequencerEvent("EKO/フェードONOFF")]
public class CSEventFade : WellFired.USEventBase
{
	public enum Mode
	{
		ON,
		OFF
	}

	public CSEventFade.Mode m_mode;

	public UnityEngine.Color m_color = UnityEngine.Color.black;

	public static System.Action<CSEventFade> delegateFireEvent;

	public static void setDelegate(System.Action<CSEventFade> _FireEvent)
	{
		CSEventFade.delegateFireEvent = _FireEvent;
	}

	public override void FireEvent()
	{
		if (this.AffectedObject != null && (System.Object)CSEventFade.delegateFireEvent != null)
		{
			CSEventFade.delegateFireEvent(this);
		}
	}

	public override void ProcessEvent(float deltaTime)
	{
	}
}
