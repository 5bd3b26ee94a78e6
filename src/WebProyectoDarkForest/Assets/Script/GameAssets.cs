/*
 * Lazily created singleton whose inspector-filled array pairs SoundManager.Sound values with
 * AudioClips.
 */
using UnityEngine;
    using System;

public class GameAssets : MonoBehaviour
{ 
    [Serializable]
    public class SoundAudioClip 
    {
        public SoundManager.Sound sound;
        public AudioClip audioClip;
    }


    private static GameAssets _i;
    public static GameAssets i
    {
        get
        {   if (_i == null)
                _i = (Instantiate(Resources.Load("GameAssets")) as GameObject).GetComponent<GameAssets>();
            return _i;
         }
        
    }

    public SoundAudioClip[] audioArray;
}
