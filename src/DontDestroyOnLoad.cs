/*
 * Keeps one music source alive across scene loads and cross-fades it into a level's own music once
 * a scene other than "main" is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
public class DontDestroyOnLoad : MonoBehaviour {

    static bool audioBegin = false;
    public AudioSource audio;
    float audioVolume;
    void Awake() {
        if (!audioBegin) {
            audioVolume = audio.volume;
            audio.Play();
            GameObject.DontDestroyOnLoad(gameObject);
            audioBegin = true;
        }
    }

    private void Update() {
        if (Application.loadedLevelName != "main" && audioBegin) {
            AudioSource levelMusic = GameObject.FindGameObjectWithTag("main_music").GetComponent<AudioSource>();
            float vol = levelMusic.volume;
            LeanTween.value(gameObject, (float val) => {
                audio.volume = val;
            }, audioVolume, 0f, 2f).setOnComplete(() => {
                audio.Stop();
                GameObject.Destroy(gameObject); });

            LeanTween.value(gameObject, (float val) => {
                levelMusic.volume = val;
            }, 0f, vol, 2f);
            // Cleared at once so the two-second tweens start once rather than every frame; once
            // this object is destroyed, the static flag lets a later instance start the music
            // again.
            audioBegin = false;
        }
    }
}
