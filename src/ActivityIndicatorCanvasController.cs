using UnityEngine;

/// <summary>
/// The busy indicator shown while a purchase is being validated, a scene-surviving singleton. It
/// starts hidden.
/// </summary>
public class ActivityIndicatorCanvasController : MonoBehaviour
{
    public static ActivityIndicatorCanvasController instance;

    void Awake()
    {
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
