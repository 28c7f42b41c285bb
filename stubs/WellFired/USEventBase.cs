// Stand-in for the uSequencer's base types (namespace WellFired): a timeline event and its attributes. The
// sequence (USSequencer.cs) calls FireEvent at the event's fire time and ProcessEvent while it runs.
using System;
using UnityEngine;

namespace WellFired
{
	public abstract class USEventBase : MonoBehaviour
	{
		/// <summary>The object the event works on (a scene keeps it with the event; a copy points at the copy's).</summary>
		[SerializeField] private GameObject m_affectedObject;
		public GameObject AffectedObject { get { return m_affectedObject; } set { m_affectedObject = value; } }
		/// <summary>When the event fires, in seconds from the sequence's start.</summary>
		public float FireTime;
		/// <summary>How long it runs after it fires (seconds); 0 or less: it only fires.</summary>
		public float Duration = -1f;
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
