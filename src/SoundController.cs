using UnityEngine;

public class SoundController : MonoBehaviour {
    private static SoundController instance;
    public AudioSource menuMusic, menuSound, gameMusic;

    void Awake() {
        instance = this;
    }

    public static SoundController Instance() {
        return instance;
    }

    public void PlayMenuMusic() {
        this.menuMusic.Play ();
    }

    public void StopMenuMusic() {
        this.menuMusic.Stop ();
    }

    public void PlayMenuSound() {
        this.menuSound.Play ();
    }

    public void PlayGameMusic() {
        this.gameMusic.Play ();
    }

    public void StopGameMusic() {
        this.gameMusic.Stop ();
    }

    public void PauseGameMusic() {
        this.gameMusic.Pause ();
    }

    public void UnPauseGameMusic() {
        this.gameMusic.UnPause ();
    }
}
