/*
 * A static helper for sound effects: each PlaySound call creates a temporary GameObject with an
 * AudioSource, plays the clip looked up in GameAssets.i.audioArray, and destroys the object once
 * the clip ends. Five sounds are rate-limited through a dictionary of last play times. Initialize
 * must run before any of those five sounds is requested, because CanPlay reads the dictionary that
 * Initialize creates; Cambio.Start calls it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager //Sonidos
{
    public enum Sound
    { 
        PlayerMove,
        PlayerRun,
        Rayo,
        Rayo2,
        Rayo3,
        AlertaTejer,
        MuerteAbuela,
        DañoAbuela,
        MuerteNiño,
        DañoNiño,
        PuenteListo,
        Landing,
        ArañaMuerte,
        ArañaDaño,
        CargaTejer,
        cargaNiño

    }

    /// <summary>
    /// Holds the Time.time of the last play for each throttled sound.
    /// </summary>
    private static Dictionary<Sound, float> soundTimerDictionary;

    public static void Initialize()
    { 
        // Recreating the dictionary resets all timers to 0. For example, PlayerMove, with a 0.7 s
        // delay, is refused until Time.time exceeds 0.7.
        soundTimerDictionary = new Dictionary<Sound, float>();
        soundTimerDictionary[Sound.PlayerMove] = 0;
        soundTimerDictionary[Sound.Rayo] = 0;   
        soundTimerDictionary[Sound.PlayerRun] = 0; 
        soundTimerDictionary[Sound.Landing] = 0; 
        soundTimerDictionary[Sound.ArañaDaño] = 0; 
    }

    // Meter efecto de sonido
    public static void PlaySound(Sound sound)
    {
        if(CanPlay(sound))
        {
            // A new object for each call lets overlapping sounds play at once, each on its own
            // AudioSource.
            GameObject soundGameObject = new GameObject("Sound");
            AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
            AudioClip audioClip = GetAudioClip(sound);
            audioSource.PlayOneShot(audioClip);
            // The object lives for the clip's length; if no clip was found, it is destroyed at
            // once.
            Object.Destroy(soundGameObject, audioClip == null ? 0 : audioClip.length);
        }
    }

    private static bool CanPlay(Sound sound)
    { 
        // Each case allows a play only when more than its delay has passed since the stored time,
        // and then records the new time. Example: PlayerRun last played at 10.0 with a 0.3 s delay
        // is refused at 10.2 and allowed at 10.31.
        switch(sound)
        {
            case Sound.PlayerMove:
                if(soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = soundTimerDictionary[sound];
                    float playerDelayTimerMax = 0.7f;
                    if(lastTimePlayed + playerDelayTimerMax < Time.time)
                    {
                        soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                // If a throttled sound has no dictionary entry, it falls through to the final
                // return and plays.
                break;
            case Sound.PlayerRun:
                if(soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = soundTimerDictionary[sound];
                    float playerDelayTimerMax = .3f;
                    if(lastTimePlayed + playerDelayTimerMax < Time.time)
                    {
                        soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                break;
            case Sound.Rayo:
                if(soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = soundTimerDictionary[sound];
                    float playerDelayTimerMax = 0.5f;
                    if(lastTimePlayed + playerDelayTimerMax < Time.time)
                    {
                        soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                break;
            case Sound.Landing:
            if(soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = soundTimerDictionary[sound];
                    float playerDelayTimerMax = 0.5f;
                    if(lastTimePlayed + playerDelayTimerMax < Time.time)
                    {
                        soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                break;
                case Sound.ArañaDaño:
            if(soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = soundTimerDictionary[sound];
                    float playerDelayTimerMax = 0.7f;
                    if(lastTimePlayed + playerDelayTimerMax < Time.time)
                    {
                        soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                break;
        }
        // Sounds without a case, such as the death sounds, are never throttled.
        return true;
    }



    private static AudioClip GetAudioClip(Sound sound)
    {
        // Linear search that returns the first matching entry, so any later duplicates are
        // ignored.
        foreach (GameAssets.SoundAudioClip soundAudioClip in GameAssets.i.audioArray)
        {
            if(soundAudioClip.sound == sound)
            {
                return soundAudioClip.audioClip;
            }
        }
            // Reached only when no entry in the array matches the requested sound.
            Debug.LogError("Sound " + sound + " not found");
            return null;
        
    }
}
