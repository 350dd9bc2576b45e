/*
 * Plays its AudioSource only while the profile's sound setting is on. Awake must run before
 * PlaySound to cache the source.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    private AudioSource m_AudioSource;

    private void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlaySound()
    {
        if (PlayerData.Instance.playerProfile.settings.isSoundOn)
        {
            m_AudioSource.Play();
        }
    }
}
