/*
 * Keeps one persistent panel that spawns alert windows from a prefab, one per call, and tracks
 * each by the instance ID of its spawned object. Every Show method instantiates the prefab,
 * registers its controller, initializes it with text and buttons, then shows it with a close
 * callback that destroys and unregisters that window. Destroying the panel destroys every window
 * still registered.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class InfoPanelController : MonoBehaviour
{
    [SerializeField]
    private GameObject alertMenuPrefab;
    /// <summary>
    /// Keyed by GetInstanceID of each spawned alert object and created in Awake, so the Show
    /// methods need Awake to have run first.
    /// </summary>
    private Dictionary<int, AlertMenuController> alertMenuControllers;

    public static InfoPanelController instance { get; private set; }

    private void Awake()
    {
        if (instance != null)
        {
            // A later copy removes itself at once and returns, so only the first object becomes
            // instance and owns the dictionary.
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        alertMenuControllers = new Dictionary<int, AlertMenuController>();
        // Keeps the panel and its registry alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        DestroyAlert();
    }

    public bool ShowInfo(string title, string message, AlertType alertType, float time = 0, Action callBack = null)
    {
        GameObject alertMenu = Instantiate(alertMenuPrefab);
        AlertMenuController alert = alertMenu.GetComponent<AlertMenuController>();
        alertMenuControllers.Add(alertMenu.GetInstanceID(), alert);
        // No buttons are passed and closeOnButton is false, so this window carries only text.
        alert.Initialize(title, message, null, null, closeOnButton: false);
        alert.Show(time, alertType, () =>
        {
            // The entry is removed before the caller's callback runs, so the callback finds this
            // window already gone from the registry.
            DestroyAlert(alert.gameObject.GetInstanceID());
            if (callBack != null)
                callBack();
        });

        return true;
    }

    public bool ShowOneButtonDialog(string title, string message, AlertType alertType, string buttonText, Action buttonAction)
    {
        string[] buttonTexts = {
            buttonText
        };
        Action[] buttonActions = { buttonAction };

        GameObject alertMenu = Instantiate(alertMenuPrefab);
        AlertMenuController alert = alertMenu.GetComponent<AlertMenuController>();
        alertMenuControllers.Add(alertMenu.GetInstanceID(), alert);
        alert.Initialize(title, message, buttonTexts, buttonActions, closeOnButton: true);
        // Button dialogs always pass -1 as the time, unlike ShowInfo, which passes the caller's
        // value.
        alert.Show(-1, alertType, () =>
        {
            DestroyAlert(alert.gameObject.GetInstanceID());
        });
        return true;
    }

    public bool ShowTwoButtonDialog(string title, string message, AlertType alertType, string button1Text, Action button1Action, string button2Text, Action button2Action)
    {
        string[] buttonTexts = {
            button1Text,
            button2Text
        };

        Action[] buttonActions = {
            button1Action,
            button2Action
        };

        GameObject alertMenu = Instantiate(alertMenuPrefab);
        AlertMenuController alert = alertMenu.GetComponent<AlertMenuController>();
        alertMenuControllers.Add(alertMenu.GetInstanceID(), alert);
        alert.Initialize(title, message, buttonTexts, buttonActions, closeOnButton: true);
        alert.Show(-1, alertType, () =>
        {
            DestroyAlert(alert.gameObject.GetInstanceID());
        });
        return true;
    }

    private void DestroyAlert(int id)
    {
        // Unity's overloaded null check also catches objects already destroyed elsewhere; the
        // entry is removed either way, so a repeat call with the same ID changes nothing.
        if (alertMenuControllers != null && alertMenuControllers.ContainsKey(id) && alertMenuControllers[id] != null && alertMenuControllers[id].gameObject != null)
        {
            Destroy(alertMenuControllers[id].gameObject);
        }
        alertMenuControllers.Remove(id);
    }

    private void DestroyAlert()
    {
        if (alertMenuControllers == null || alertMenuControllers.Count == 0) return;
        foreach (AlertMenuController alert in alertMenuControllers.Values)
        {
            if (alert != null && alert.gameObject != null)
            {
                Destroy(alert.gameObject);
            }
        }
        // Clearing happens after the loop, so the dictionary is not changed while it is being
        // iterated.
        alertMenuControllers.Clear();

    }
}
