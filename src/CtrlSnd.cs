/*
 * Central sound player: each Play method triggers one assigned AudioSource through PlaySound,
 * which skips playback while IS_DisableAllSounds is set and logs when a source is missing.
 * DisableAllSounds and EnableAllSounds instead pause and mute, or restore, every sound globally
 * through AudioListener.
 */
using UnityEngine;
using System.Collections;

public class CtrlSnd : MonoBehaviour {
    public static CtrlSnd Instance;
    public bool IS_DisableAllSounds;

    public AudioSource SndButtonMenuClick;
    public AudioSource SndBonusCatch;
    public AudioSource SndMessageReceived;
    public AudioSource SndLevelComplited;
    public AudioSource SndLevelFail;
    public AudioSource SndPlayerCrush;
    public AudioSource SndMenuMusic;
    public AudioSource CounterCountSnd;
    public AudioSource CounterCountEndSnd;
    public AudioSource WarningSnd;

    bool isNowPlayingMenu;


    /// <summary>
    /// Sets the global listener volume to 0; EnableAllSounds brings it back to full.
    /// </summary>
    public void DisableAllSounds() {
        AudioListener.pause = true;
        AudioListener.volume = 0;
    }

    /// <summary>
    /// Does not clear IS_DisableAllSounds, so sources played through PlaySound stay silent while
    /// that flag is set.
    /// </summary>
    public void EnableAllSounds() {
        AudioListener.pause=false;
        AudioListener.volume = 1;
    }

    public void PlayWarning() {
        if(WarningSnd){
            // Unlike PlaySound, this ignores IS_DisableAllSounds and never restarts a warning that
            // is still playing, so it can be called every frame.
            if(WarningSnd.isPlaying) return;
            WarningSnd.Play();
        }
            
    }

    public void PlayCounter(){
        PlaySound(CounterCountSnd);
    }

    public void PlayCounterEnd() {
        PlaySound(CounterCountEndSnd);
    }

    public void PlayPlayerCrush() {
        PlaySound(SndPlayerCrush);
    }

    public void PlayLevelComplited() {
        PlaySound(SndLevelComplited);
    }

    public void PlaySndLevelFail() {
        PlaySound(SndLevelFail);
    }

    public void PlaySndMessageReceived() {
        PlaySound(SndMessageReceived);
    }

    public void PlayBonusCatch() {
        PlaySound(SndBonusCatch);
    }

    public void PlayMenuMusic() {
        // The flag keeps repeated calls from restarting the music; StopMenuMusic clears it.
        if(isNowPlayingMenu) return;
        PlaySound(SndMenuMusic);
        isNowPlayingMenu = true;
    }

    public void StopMenuMusic() {
        StopSound(SndMenuMusic);
        isNowPlayingMenu = false;
    }

    public void PlayButtonMenuClick() {
        PlaySound(SndButtonMenuClick);
    }
    void PlaySound(AudioSource snd){
        if(IS_DisableAllSounds) return;
        if(snd){
            snd.Play();
        }else
            Debug.LogError("snd error");
    }

    /// <summary>
    /// Stops the sound whatever IS_DisableAllSounds is set to.
    /// </summary>
    void StopSound(AudioSource snd){
        if(snd){
            snd.Stop();
        }else
            Debug.LogError("snd error");
    }

    IEnumerator DisableTime(float time) {
        yield return new WaitForSeconds(5.0f);
        this.transform.gameObject.SetActive(false);
    }


    void Awake () {
        Instance = this;
    }


    // Use this for initialization
    void Start () {
        // The flag alone only blocks PlaySound; muting the listener also silences PlayWarning and
        // any other audio.
        if(IS_DisableAllSounds){
            Debug.LogWarning("CtrlSnd : ALL SOUNDS DISABLED !!! ");
            DisableAllSounds();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
