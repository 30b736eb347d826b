using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The career data of this run, kept by key, a scene-surviving singleton. Instance is null when
/// none was created. The start sets "isPlayback" to 1 to play replays back.
/// </summary>
public class DataCareer : MonoBehaviour
{
    public static DataCareer instance;

    private Dictionary<string, int> ints = new Dictionary<string, int>();

    void Awake()
    {
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public int GetInt(string key, int defaultValue)
    {
        int value;
        return ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public void SetInt(string key, int value)
    {
        ints[key] = value;
    }
}
