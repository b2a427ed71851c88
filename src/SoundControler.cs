using UnityEngine;

/// <summary>
/// Plays the walking sound while a passenger walks to the bus; CivilianAI and CivilianAIBusStop
/// enable it, and disabling it stops the sound.
/// </summary>
public class SoundControler : MonoBehaviour
{
    public AudioSource walking_Sound;

    void Update()
    {
        if (CivilianAI.sounds || CivilianAIBusStop.sound_count)
        {
            if (!walking_Sound.isPlaying)
            {
                walking_Sound.Play();
            }
        }
        else
        {
            walking_Sound.Stop();
        }
    }

    void OnDisable()
    {
        walking_Sound.Stop();
    }
}
