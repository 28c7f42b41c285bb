/*
 * Plays one of four assigned clips on a single AudioSource, chosen by the SOUND_ constants.
 */
using UnityEngine;

public class StatAllocationSound : MonoBehaviour {
    public const int SOUND_ENTER_EDIT_BUTON = 0;
    public const int SOUND_EXIT_EDIT_BUTON = 1;
    public const int SOUND_POINT_EDIT_BUTON = 2;
    public const int SOUND_EFFECT_POWERUP = 3;

    public AudioSource m_audio;
    
    public AudioClip m_clip0;
    public AudioClip m_clip1;
    public AudioClip m_clip2;
    public AudioClip m_clip3;

    public void Play(int no) {
        if (m_audio) {
            // Whatever is playing is stopped first, so an unknown number or an unassigned clip
            // leaves the source silent.
            m_audio.Stop();

            AudioClip clip = GetClip(no);
            if (clip != null) {
                m_audio.clip = clip;
                m_audio.Play();
            }
        }
    }

    AudioClip GetClip(int no) {
        switch (no) {
        case SOUND_ENTER_EDIT_BUTON:
            return m_clip0;
        case SOUND_EXIT_EDIT_BUTON:
            return m_clip1;
        case SOUND_POINT_EDIT_BUTON:
            return m_clip2;
        case SOUND_EFFECT_POWERUP:
            return m_clip3;
        default:
            break;
        }

        return null;
    }
}
