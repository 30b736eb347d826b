using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The loading pop-up shown while a scene loads. It stays across scenes; StartLoading shows it
/// and fills its progress from the given value to full over the given time.
/// </summary>
public class LoadingPopUpManager : MonoBehaviour {
    public static LoadingPopUpManager instance;

    // Seconds the main scene is given to load.
    public float mainSceneLoadingDelay = 3f;

    [SerializeField] GameObject popUpGroup;
    [SerializeField] TextMeshProUGUI textLabel;

    public float progress { get; private set; }

    Tween progressTween;

    void Awake() {
        if (instance != null) {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }

    public void StartLoading(float progress, float duration, string text) {
        popUpGroup.SetActive(true);
        textLabel.text = text;

        if (progressTween != null) {
            progressTween.Kill();
        }
        this.progress = progress;
        progressTween = DOVirtual.Float(progress, 1f, duration, value => this.progress = value);
    }
}
