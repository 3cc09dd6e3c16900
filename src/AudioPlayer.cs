/*
 * Holds the scene's music and sound-effect sources behind a static current reference set in Awake,
 * and loads clips by name from the Resources Sound folder. Awake applies the saved mute settings,
 * and NGUITools.soundVolume follows the sound mute so UI sounds mute with it. Sound effects are
 * capped at 20 overlapping one-shots by a counter that each play raises and a coroutine lowers
 * after the clip's length.
 */
using UnityEngine;
using System.Collections;

public class AudioPlayer : MonoBehaviour {

	public static AudioPlayer current;
    public AudioSource soundPlayer;
	public AudioSource musicPlayer;
    public int soundClipNum = 0;
    public string currentMusicName;

    protected void Awake()
    {
        current = this;
		if (!Setting.isMusicEnable()) {
			musicPlayer.mute = true;
		}
        if (!Setting.isSoundEnable())
        {
            soundPlayer.mute = true;
            NGUITools.soundVolume = 0.0f;
        }
        else {
            NGUITools.soundVolume = soundPlayer.volume;
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static AudioClip loadAudio(string musicName) {
        string path = string.Format("Sound/{0}", musicName);
        AudioClip clip = Resources.Load(path) as AudioClip;
        return clip;
    }
    
	public void playMusic(string musicName) {
		if (string.IsNullOrEmpty(musicName))
			return;
        // Asking for the track that is already playing does nothing; stopMusic clears the name so
        // it can restart.
        if (currentMusicName == musicName)
            return;
        currentMusicName = musicName;
		string path = string.Format("Sound/{0}",musicName);
		AudioClip clip = Resources.Load(path) as AudioClip; 
		playMusic (clip);
	}

    public void playSound(string soundName, float volumnScale = 0.3f) {
        if (string.IsNullOrEmpty (soundName))
			return;
        string path = string.Format("Sound/{0}", soundName);
		AudioClip clip = Resources.Load(path) as AudioClip; 
        playSound(clip, volumnScale);
    }

	public void playMusic(AudioClip clip) {
		if (musicPlayer != null && clip != null) {
			musicPlayer.clip = clip;
			musicPlayer.Play ();
		}
	}

    public void playSound(AudioClip clip, float volumnScale) {
        // At 20 overlapping sounds, new ones are dropped until earlier clips finish.
        if (soundPlayer != null && clip != null && soundClipNum < 20)
        {
            soundPlayer.PlayOneShot(clip, volumnScale);
            StartCoroutine(recordClipNumTask(clip.length));
        }
    }

    /// <summary>
    /// Raises the count now and lowers it after the clip's length; the check keeps it from going
    /// negative.
    /// </summary>
    IEnumerator recordClipNumTask(float duration)
    {
        soundClipNum++;
        yield return new WaitForSeconds(duration);
        if (soundClipNum > 0)
        {
            soundClipNum--;
        }
    }

    public void stopMusic()
    {
        if (null == musicPlayer)
        {
            return;
        }
        musicPlayer.Stop();
        currentMusicName = null;
    }

    public void stopSound()
    {
        if (null == soundPlayer)
        {
            return;
        }
        // Does not reset soundClipNum; waiting coroutines still lower it on schedule.
        soundPlayer.Stop();
    }

    public void stopAll()
    {
        stopMusic();
        stopSound();
    }
	
	public void setMuteMusic(bool val){
		if(val){
			musicPlayer.mute=true;
		}
		else{
			musicPlayer.mute=false;
		}
	}
	
	/// <summary>
	/// NGUI's sound volume follows the mute state and is restored to the sound source's volume on
	/// unmute.
	/// </summary>
	public void setMuteSound(bool val){
		if(val){
			soundPlayer.mute=true;
            NGUITools.soundVolume = 0.0f;
        }
		else{
			soundPlayer.mute=false;
            NGUITools.soundVolume = soundPlayer.volume;
        }
	}
}
