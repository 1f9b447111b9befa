/*
 * Central audio controller: the player death, coin, jump and chain-hit events subscribed in Awake
 * trigger their sources, while other code calls the button, perfect-shot and popup methods
 * directly. Muting works through volume rather than by stopping playback, and the music volume
 * doubles as the on/off state that IsMusicPlaying reads. InitAudioManager needs the user data,
 * since it starts the first track and applies the saved music and sound settings. The user-stop
 * flags let UnmuteAll bring back only what the user did not switch off.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {

    #region PRIVATE_VARIABLES
    [SerializeField]
    private List<AudioClip> backMusic;
    [SerializeField]
    private AudioSource backMusicSource;
    [SerializeField]
    private AudioSource dieSound;
    [SerializeField]
    private AudioSource starSound;
    [SerializeField]
    private AudioSource jumpSound;
    [SerializeField]
    private AudioSource buttonSound;
    [SerializeField]
    private AudioSource perfectShot;
    [SerializeField]
    private AudioSource chain;
    [SerializeField]
    private AudioSource starPopup;
    [SerializeField, Range(0, 1)]
    private float jumpSoundVolume;

    [SerializeField]
    private AudioSource[] audioSources;

    [Header("DebugSounds")]
    public List<DebugSoundList> debugSounds;

    private bool isSoundPlaying;

    private bool isSoundStopedByUser;
    private bool isMusicStopedByUser;
    #endregion

    #region PROPERTIES
    public bool IsMusicPlaying {
        get {
            // An exact compare holds up because this class only ever writes 0 or 1 to the music
            // volume.
            return backMusicSource.volume == 1;
        }
    }

    public bool IsSoundPlaying {
        get {
            return isSoundPlaying;
        }
    }

    public bool IsSoundStopedByUser {
        get {
            return isSoundStopedByUser;
        }
        set {
            isSoundStopedByUser = value;
        }
    }

    public bool IsMusicStopedByUser {
        get {
            return isMusicStopedByUser;
        }
        set {
            isMusicStopedByUser = value;
        }
    }
    #endregion

    private void Awake() {
        // Registered in Awake, so EventManager.Instance must already exist when this object
        // awakes.
        EventManager.Instance.onPlayerDeath += PlayerDeath;
        EventManager.Instance.onPlayerCoin += PlayerScored;
        EventManager.Instance.onPlayerJump += PlayerJump;
        EventManager.Instance.onChainHit += PlayChainSound;

        // Sound counts as on until InitAudioManager or a mute call says otherwise.
        isSoundPlaying = true;
    }

    /// <summary>
    /// Inits the audio manager.
    /// </summary>
    public void InitAudioManager() {
        // Always starts with the first clip in backMusic, so that list must not be empty.
        ChangeBackgroundMusic(0);

        if (GameManager.Instance.userData.MusicOn)
            UnmuteMusic();
        else
            MuteMusic();

        if (GameManager.Instance.userData.SoundOn)
            UnmuteSound();
        else
            MuteSound();
    }

    public void MuteAll() {
        MuteMusic();
        MuteSound();
    }

    public void UnmuteAll() {
        // MuteAll ignores the user flags but UnmuteAll honours them: with isMusicStopedByUser
        // true, UnmuteAll turns only the sound effects back on.
        if (isMusicStopedByUser == false)
            UnmuteMusic();
        if (isSoundStopedByUser == false)
            UnmuteSound();
    }

    public void MuteMusic() {
        backMusicSource.volume = 0;
        // Both volume and mute are set, and unmuting puts the volume back to exactly 1 so that
        // IsMusicPlaying reads true.
        backMusicSource.mute = true;
    }

    public void UnmuteMusic() {
        backMusicSource.volume = 1;
        backMusicSource.mute = false;
    }

    public void MuteSound() {
        dieSound.volume = 0;
        starSound.volume = 0;
        jumpSound.volume = 0;
        buttonSound.volume = 0;
        perfectShot.volume = 0;
        chain.volume = 0;
        starPopup.volume = 0;

        // Extra sources in audioSources are muted the same way, so every entry must be assigned.
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.volume = 0;
        }

        isSoundPlaying = false;
    }

    public void UnmuteSound() {
        dieSound.volume = 1;
        starSound.volume = 1;
        // Jump uses its inspector volume, between 0 and 1, instead of full volume.
        jumpSound.volume = jumpSoundVolume;
        buttonSound.volume = 1;
        perfectShot.volume = 1;
        chain.volume = 1;
        starPopup.volume = 1;

        foreach (AudioSource audioSource in audioSources) {
            audioSource.volume = 1;
        }

        isSoundPlaying = true;
    }

    public void DebugChangeSounds(string _id) {
        Debug.Log(_id);
        // The id must be a decimal integer within the range of debugSounds, since int.Parse throws
        // on other text. Each entry's sounds list needs at least five clips, used in order for
        // music, die, star, jump and chain.
        int id = int.Parse(_id);

        backMusicSource.Stop();
        backMusicSource.clip = debugSounds[id].sounds[0];
        backMusicSource.Play();

        dieSound.Stop();
        dieSound.clip = debugSounds[id].sounds[1];
        dieSound.Play();

        starSound.Stop();
        starSound.clip = debugSounds[id].sounds[2];
        starSound.Play();

        jumpSound.Stop();
        jumpSound.clip = debugSounds[id].sounds[3];
        jumpSound.Play();

        chain.Stop();
        chain.clip = debugSounds[id].sounds[4];
        chain.Play();
    }

    public void ChangeBackgroundMusic(int _musicIndex) {
        backMusicSource.Stop();
        // The index must be within backMusic. The new clip starts at once even while music is
        // muted by volume.
        backMusicSource.clip = backMusic[_musicIndex];
        backMusicSource.Play();
    }

    public void PlayPerfectShot() {
        perfectShot.Play();
    }

    private void PlayerDeath() {
        dieSound.Play();
    }

    public void PlayChainSound() {
        // Does not restart while already playing, so rapid chain hits do not cut the sound off and
        // begin it again.
        if (!chain.isPlaying)
            chain.Play();
    }

    private void PlayerScored(int _points) {
        starSound.Play();
    }

    private void PlayerJump() {
        jumpSound.Play();
    }

    public void PlayButtonSound() {
        buttonSound.Play();
    }

    public void PlayNextStarPopupSound() {
        starPopup.Play();
    }
}
