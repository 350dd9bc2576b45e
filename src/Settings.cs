/*
 * Holds three serializable on/off flags for sound, music and steering.
 */
using UnityEngine;

[System.Serializable]
public class Settings
{
    public bool isSoundOn;
    public bool isMusicOn;
    public bool isSteering;

    public Settings()
    {
    }
}
