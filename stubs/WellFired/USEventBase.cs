// Stand-in for the uSequencer's base types (namespace WellFired): a timeline event and its attributes. The
// sequencer that fires the events is not part of the fragment: whoever plays the timeline calls FireEvent at
// the event's fire time and ProcessEvent while it runs.
using System;
using UnityEngine;

namespace WellFired
{
	public abstract class USEventBase : MonoBehaviour
	{
		public GameObject AffectedObject { get; set; }
		public abstract void FireEvent();
		public abstract void ProcessEvent(float runningTime);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class USequencerEventAttribute : Attribute
	{
		public USequencerEventAttribute(string eventPath) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class USequencerFriendlyNameAttribute : Attribute
	{
		public USequencerFriendlyNameAttribute(string friendlyName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class USequencerEventHideDurationAttribute : Attribute { }
}
