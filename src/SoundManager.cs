/*
 * Plays one-shot sounds by name through throwaway AudioSource objects, each destroyed after five
 * seconds, and caches loaded clips by name. PlayPiano instead steps in a loop through the clips
 * under Resources/Piano. Other scripts reach it through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
    public static SoundManager Instance;
    Dictionary<string, AudioClip> AudioDic = new Dictionary<string, AudioClip>();

    public string[] Audios;
	// Use this for initialization
	void Awake ()
    {
        Instance = this;
	}

	void Start () {
	
	}
    AudioClip AudioClip_Coin;

    AudioClip AudioClip_Jump;
    int PianoIndex = -1;
    AudioClip[] PianoClips;
    public void PlayPiano()
    {
        if (PianoClips == null)
        {
            PianoClips = Resources.LoadAll<AudioClip>("Piano");
        }
        // The index wraps to 0 after the last clip, so with 3 clips the calls play 0, 1, 2, 0.
        PianoIndex++;
        if(PianoIndex >= PianoClips.Length)
        {
            PianoIndex = 0;
        }
        var g = new GameObject("Piano");
        g.AddComponent<AudioSource>().clip = PianoClips[PianoIndex];
        g.GetComponent<AudioSource>().Play();
         Destroy(g, 5);
    }
    public void PlaySound(string sound,float volume = 1)
    {
        if (!AudioDic.ContainsKey(sound))
        {
            AudioDic.Add(sound,null);
        }
        // A name whose clip failed to load stays null and is loaded again on each call.
        if (AudioDic[sound] == null)
        {
           
            AudioDic[sound] = Resources.Load<AudioClip>("SoundFX/" + sound);
        }
        var g = new GameObject(sound);
        g.AddComponent<AudioSource>().clip = AudioDic[sound];
        g.GetComponent<AudioSource>().volume = volume;
        g.GetComponent<AudioSource>().Play();
        // The source object lives five seconds, so a longer clip is cut off.
        Destroy(g, 5);
    } 


    // Update is called once per frame
    void Update ()
    {
	}
}
