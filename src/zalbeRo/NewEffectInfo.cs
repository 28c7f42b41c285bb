/*
 * Tracks whether an effect is still playing. SetParam gathers the child Animators, Animations and
 * particle systems and marks the effect available. Each frame, Update keeps it available while any
 * animator has positive speed, any Animation plays, or any particle system is alive. After that,
 * or after 10 seconds, it stays unavailable until SetParam or Restart.
 */
using UnityEngine;

namespace zalbeRo
{
	public class NewEffectInfo : MonoBehaviour
	{
		private const float	TIMEOUT = 10f;

		[SerializeField]
		private Animator[]	m_animators;
		[SerializeField]
		private Animation[]	m_animations;
		[SerializeField]
		private ParticleSystem[]	m_particles;
		private float	m_time;
		private bool	m_isAvailable;

		public bool IsAvailable
		{
			get{ return m_isAvailable; }
		}

		private void Update()
		{
			if(m_isAvailable == false)
			{
				return;
			}

			m_time += Time.deltaTime;

			if(m_time >= TIMEOUT)
			{
				m_isAvailable = false;
				return;
			}

			// The flag is cleared first, so it stays false unless a loop finds an active component
			// and returns.
			m_isAvailable = false;

			foreach(Animator anim in m_animators)
			{
				if(anim.speed > 0f)
				{
					m_isAvailable = true;
					return;
				}
			}

			foreach(Animation anim in m_animations)
			{
				if(anim.isPlaying == true)
				{
					m_isAvailable = true;
					return;
				}

			}

			foreach(ParticleSystem particle in m_particles)
			{
				if(particle.IsAlive(true) == true)
				{
					m_isAvailable = true;
					return;
				}
			}

			return;
		}
	
		public void SetParam()
		{
			m_animators = this.GetComponentsInChildren<Animator>();
			m_animations = this.GetComponentsInChildren<Animation>();
			m_particles = this.GetComponentsInChildren<ParticleSystem>();
			m_isAvailable = true;
			m_time = 0f;
		}

		/// <summary>
		/// Rebinds animators, rewinds and replays animations, and resets the timer, using the
		/// arrays from SetParam or the inspector.
		/// </summary>
		public void Restart()
		{
			foreach(Animator anim in m_animators)
			{
				anim.Rebind();
			}

			foreach(Animation anim in m_animations)
			{
				anim.Rewind();
				anim.Play();
			}

			m_isAvailable = true;
			m_time = 0f;
		}
	}
}
