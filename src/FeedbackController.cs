/*
 * Runs a ratings prompt at most once per app version, as a singleton that persists across scenes.
 * StartShowingFeedbackFlowIfApplicable checks the conditions and stores the version in
 * PlayerPrefs. It then opens a first dialog whose two answers each open, after a short delay,
 * either a store-rating dialog or an email-feedback dialog. Every dialog is an instantiated alert
 * prefab registered by instance ID in alertMenuControllers, and it is destroyed when it finishes
 * hiding or its X button is pressed. The condition checks also record per-version baselines (first
 * login time, match count) in PlayerPrefs the first time they run in a new version.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;

public class FeedbackController: MonoBehaviour {
    const string LAST_VERSION_WHICH_SHOWED_RATING_key = "ratingDisplayVersion";
    const string LAST_STORED_LOGGEDIN_VERSION = "lastStoredLoginVersion";
    const string FIRST_LOGIN_IN_CURRENT_VERSION = "firstLogin";
    const string LAST_STORED_MATCH_COUNT_VERSION = "lastStoredMatchCountVersion";
    const string MATCH_COUNT_IN_CURRENT_VERSION_START = "matchesPlayedCount";
    const float DELAY_BETWEEN_DIALOGS = 0.5f;

    public static FeedbackController instance;

    [SerializeField] GameObject menuPrefab;
    Dictionary<int, AlertMenuController> alertMenuControllers;

    void Awake() {
        // A second instance destroys itself before the dictionary is created, so its OnDestroy
        // finds the dictionary null and returns early.
        if (instance != null) {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        alertMenuControllers = new Dictionary<int, AlertMenuController>();
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy() {
        DestroyDialog();
    }

    public void StartShowingFeedbackFlowIfApplicable() {
        PlayerData playerData = MetaGameClient.Instance.playerData;

        if (CanShowRatingDialog(playerData)) {
            NorsavoLogger.Log("** Show Rating Dialogue");
			AnalyticsManager.instance.ShowRatingPopup();
            // The version is stored before the dialog appears, so closing it without answering
            // still counts as shown for this version.
            PlayerPrefs.SetString(LAST_VERSION_WHICH_SHOWED_RATING_key, Application.version);
            // Ask if they love us
            ShowFeedbackDialog(
                "HOW ARE WE DOING?",
                "Whether you love us or or feel we could be better, we want to know!",
                "YOU ROCK!",
                () => {
                    // The first dialog closes on any button, and the delay lets its 0.2 s hide
                    // finish before the next dialog opens.
                    DOVirtual.DelayedCall(DELAY_BETWEEN_DIALOGS, () => {
                        ShowRatingDialog();
                    });
                },
                "Needs Work",
                () => {
                    DOVirtual.DelayedCall(DELAY_BETWEEN_DIALOGS, () => {
                        ShowEmailDialog();
                    });
                });
        }
    }

    static bool CanShowRatingDialog(PlayerData playerData) {
        // Short-circuiting matters here. The match-count check, with its baseline write, runs only
        // when the three-day check fails, and the version check runs only after a win.
        return (AtLeast3DaysIntoCurrentVersion(playerData)
            || PlayedAtLeast7MatchesInCurrentVersion(playerData))
            && WonLastMatchInThisSession()
            && IsRatingNotShownInThisVersion();
    }

    static bool IsRatingNotShownInThisVersion() {
        // Double-check that we've haven't already shown it.
        var IsRatingNotShownInThisVersion = PlayerPrefs.GetString(LAST_VERSION_WHICH_SHOWED_RATING_key, string.Empty) != Application.version;
        NorsavoLogger.Log("** IsRatingNotShownInThisVersion: " + IsRatingNotShownInThisVersion);
        return IsRatingNotShownInThisVersion;
    }

    static bool WonLastMatchInThisSession() {
        var WonLastMatchInSession = MetaGameClient.Instance.matchResult != null
                && MetaGameClient.Instance.matchResult.winner == MatchWinner.Me;

        NorsavoLogger.Log("** WonLastMatchInSession: " + WonLastMatchInSession);
        return WonLastMatchInSession;
    }

    static bool PlayedAtLeast7MatchesInCurrentVersion(PlayerData playerData) {
        // On the first check in a new version, the current match total becomes the baseline. For
        // example, a baseline of 40 and numMatches of 47 gives 7, which returns true.
        if (PlayerPrefs.GetString(LAST_STORED_MATCH_COUNT_VERSION, string.Empty) != Application.version) {
            PlayerPrefs.SetString(LAST_STORED_MATCH_COUNT_VERSION, Application.version);
            PlayerPrefs.SetInt(MATCH_COUNT_IN_CURRENT_VERSION_START, playerData.numMatches);
        }
        var numMatchesInAppVersion = PlayerPrefs.GetInt(MATCH_COUNT_IN_CURRENT_VERSION_START, playerData.numMatches);
        var matchesPlayed = playerData.numMatches - numMatchesInAppVersion;
        return matchesPlayed >=7;
    }

    static bool AtLeast3DaysIntoCurrentVersion(PlayerData playerData) {
        // Make sure that they didn't already receive the feedback prompt and then updated to a new version, 
		// in which case, we assume we have not asked them for feedback in the current version yet
        string LastVersionWhichReceivedRatingDialog = PlayerPrefs.GetString(LAST_VERSION_WHICH_SHOWED_RATING_key, string.Empty);
        string lastVersionLoginStored = PlayerPrefs.GetString(LAST_STORED_LOGGEDIN_VERSION, string.Empty);

        // The first-login time is stamped once per version, unless the rating was already shown in
        // this version.
        if (LastVersionWhichReceivedRatingDialog != Application.version &&
            lastVersionLoginStored != Application.version) {
            PlayerPrefs.SetString(LAST_STORED_LOGGEDIN_VERSION, Application.version);
            var timeOfFirstInVersion = TimeUtil.GetCurrentUTCTime();
            PlayerPrefs.SetInt(FIRST_LOGIN_IN_CURRENT_VERSION, timeOfFirstInVersion);
        }

        // Make sure at least 3 days has passed since the first login in this version
        var firstLoginInVersion = PlayerPrefs.GetInt(FIRST_LOGIN_IN_CURRENT_VERSION, playerData.firstLogin);
        var nmumSecondsSinceLogin =  TimeUtil.GetCurrentUTCTime() - firstLoginInVersion;
        bool atLeast3DaysInto = firstLoginInVersion > 0 && nmumSecondsSinceLogin >= TimeSpan.FromDays(3).TotalSeconds;
        return atLeast3DaysInto;
    }

    void ShowRatingDialog() {
		// This is logged when the follow-up opens, not when one of its buttons is pressed.
		AnalyticsManager.instance.RatingPopupResponse1("love");
        ShowFeedbackDialog(
            "YOU ROCK TOO!!!",
            "Please take a moment to give us five stars and help other amazing people find us too!",
            "RATE US!",
            () => {
                AnalyticsManager.instance.RatingPopupResponse2("rate");
                InitialSceneController.OpenStore();
            },
            "No Thanks",
            () => {
                AnalyticsManager.instance.RatingPopupResponse2("nothanks");
            });
    }

    void ShowEmailDialog() {
        AnalyticsManager.instance.RatingPopupResponse1("hate");
        ShowFeedbackDialog(
            "WHAT CAN WE DO BETTER?",
            "Have suggestions? BIG ideas? Annoyances? We want to hear it all!",
            "Email Feedback",
            SendFeedbackEmail,
            "No Thanks",
            () => {
                AnalyticsManager.instance.RatingPopupResponse2("nothanks");
            });
    }

    void SendFeedbackEmail() {
        AnalyticsManager.instance.RatingPopupResponse2("email");
        var emailBody = CreateEmailBody();
        // The body is appended as is, so it must already be URL-encoded.
        Application.OpenURL("mailto:feedback@studio.example?subject=Feedback&body=" + emailBody);
    }

    string CreateEmailBody() {
        var bodyBuilder = new StringBuilder();

        // Lines after this will be cut off when email opens
        bodyBuilder.Append("%0a%0a----------%0a");

        bodyBuilder.AppendFormat(
            "Platform:%09{0}%0a",
            SystemInfo.operatingSystem);

        bodyBuilder.AppendFormat(
            "Device model:%09{0}%0a",
            SystemInfo.deviceModel);

        bodyBuilder.AppendFormat(
            "App version:%09{0}%0a",
            Application.version);

        return bodyBuilder.ToString();
    }

    bool ShowFeedbackDialog(
        string title,
        string message,
        string button1Text,
        Action button1Action,
        string button2Text,
        Action button2Action) {
        string[] buttonLabels = { button1Text, button2Text };
        Action[] onButtonClicks = { button1Action, button2Action };
        // The prefab needs an AlertMenuController and a Button whose name contains "X". First
        // throws InvalidOperationException when no such button exists. That button destroys the
        // dialog at once, without the hide animation.
        GameObject feedbackMenuGameObject = Instantiate(menuPrefab);
        (from x in feedbackMenuGameObject.transform.GetComponentsInChildren<Button>()
        where x.name.Contains("X")
        select x).First().onClick.AddListener(() => DestroyDialog(feedbackMenuGameObject.GetInstanceID()));
        var alert = feedbackMenuGameObject.GetComponent<AlertMenuController>();
        // The dialog is registered before Show, so either close path can find it by instance ID.
        alertMenuControllers.Add(feedbackMenuGameObject.GetInstanceID(), alert);
        alert.Initialize(title, message, buttonLabels, onButtonClicks, true);
        // A value of -1 disables auto-hide, so the dialog stays until a button closes it;
        // onHideComplete then destroys and unregisters it.
        alert.Show(-1, AlertType.Info, () => { DestroyDialog(alert.gameObject.GetInstanceID()); });
        return true;
    }

    private void DestroyDialog(int id) {
        // Unity's overloaded != also treats destroyed objects as null. Destroy is deferred to the
        // end of the frame, and Remove on a missing key does nothing.
        if (alertMenuControllers != null && alertMenuControllers.ContainsKey(id) && alertMenuControllers[id] != null && alertMenuControllers[id].gameObject != null) {
            Destroy(alertMenuControllers[id].gameObject);
        }
        alertMenuControllers.Remove(id);
    }

    private void DestroyDialog() {
        if (alertMenuControllers == null || alertMenuControllers.Count == 0) {
            return;
        }
        // Called from OnDestroy to tear down every dialog still registered.
        foreach (AlertMenuController alertMenuController in alertMenuControllers.Values) {
            if (alertMenuController != null && alertMenuController.gameObject != null) {
                Destroy(alertMenuController.gameObject);
            }
        }
        alertMenuControllers.Clear();
    }
}
