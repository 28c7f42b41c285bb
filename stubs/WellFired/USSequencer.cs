// Stand-in for the uSequencer's player (namespace WellFired): a sequence of timeline events, the USEventBase
// components under its object. Play starts it or resumes it after Pause; each frame it advances its running time,
// fires each event whose fire time has come (in time order) and calls ProcessEvent of each fired event with the
// time since it fired while it runs (the last call is at its end). At Duration it ends and tells PlaybackFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	public class USSequencer : MonoBehaviour
	{
		/// <summary>The sequence's length in seconds.</summary>
		public float Duration = 10f;

		public float RunningTime { get; private set; }
		public bool IsPlaying { get; private set; }
		public Action<USSequencer> PlaybackFinished;

		private readonly List<USEventBase> m_events = new List<USEventBase>();
		private readonly HashSet<USEventBase> m_fired = new HashSet<USEventBase>();
		private readonly HashSet<USEventBase> m_ended = new HashSet<USEventBase>();

		public void Play()
		{
			if (m_events.Count == 0 && RunningTime == 0f)
			{
				m_events.AddRange(GetComponentsInChildren<USEventBase>(true));
				m_events.Sort((a, b) => a.FireTime.CompareTo(b.FireTime));
			}
			IsPlaying = true;
		}

		public void Pause()
		{
			IsPlaying = false;
		}

		private void Update()
		{
			if (!IsPlaying)
			{
				return;
			}
			RunningTime = Mathf.Min(RunningTime + Time.deltaTime, Duration);
			foreach (USEventBase e in m_events)
			{
				if (!IsPlaying)
				{
					return;		// an event paused the sequence: the later ones wait
				}
				if (e == null || e.FireTime > RunningTime)
				{
					continue;
				}
				if (m_fired.Add(e))
				{
					e.FireEvent();
				}
				else if (e.Duration > 0f && m_ended.Add(e))
				{
					float t = RunningTime - e.FireTime;
					if (t < e.Duration)
					{
						m_ended.Remove(e);
					}
					e.ProcessEvent(Mathf.Min(t, e.Duration));
				}
			}
			if (IsPlaying && RunningTime >= Duration)
			{
				IsPlaying = false;
				if (PlaybackFinished != null)
				{
					PlaybackFinished(this);
				}
			}
		}
	}
}
