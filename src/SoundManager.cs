/*
 * Keeps a single SoundManager: Awake removes any later copy, so instance stays on the first one,
 * and OnDestroy clears instance only when that first one goes. Music and effects play through
 * their own serialized sources.
 */
using UnityEngine;

/// <summary>
/// Plays the music and the one-off sound effects. The first instance stays across scenes.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager instance;

    [SerializeField] AudioSource musicSource;
    [SerializeField] AudioSource efxSource;
    [SerializeField] AudioClip matchSceneMusic;

    void Awake() {
        if (instance != null) {
            // The copy is removed now, not at the end of the frame, and return keeps it from
            // taking over instance.
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy() {
        // A destroyed copy runs OnDestroy too; this check keeps it from clearing the first
        // instance's reference.
        if (instance == this) {
            instance = null;
        }
    }

    public void PlayMatchSceneMusic() {
        musicSource.clip = matchSceneMusic;
        musicSource.Play();
        NorsavoLogger.Log("Playing match scene music");
    }

    public void PlaySingle(AudioClip clip, float volume) {
        // Effects share one source, so a new clip cuts off any effect still playing and sets the
        // volume for all of it.
        efxSource.clip = clip;
        efxSource.volume = volume;
        efxSource.Play();
    }
}
