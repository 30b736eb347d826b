/*
 * Tests dialog-style UI against a scene built by hand. InfoPanelController spawns
 * AlertMenuController alerts from the prefab built by AlertPrefab, and FeedbackController runs a
 * two-step rating prompt from the same prefab. SocialManager configures Google Play Games and
 * signs in, and WindFXController drives its particle systems and plays its sound through a
 * SoundManager. Shown finds the active alert and Answer clicks a button and returns the next one,
 * so tests can walk through dialogs step by step. The rating tests read GameAnalytics design
 * events and PlayerPrefs keys to check what the prompt recorded and when it may show again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue 11: the alert dialogs (InfoPanelController, AlertMenuController), the rating prompt
/// (FeedbackController), Google Play Games sign-in (SocialManager) and the wind effect.
/// </summary>
public class DialogTests : GameTest
{
    // The alert prefab as the scene holds it: the controller on the root, a menu group with the
    // title and message labels and two labelled buttons; the feedback menu also has a close "X".
    static GameObject AlertPrefab(bool closeButton)
    {
        GameObject root = Engine.NewPrefab("AlertMenu");
        AlertMenuController alert = root.AddComponent<AlertMenuController>();
        GameObject menu = MatchScene.Child(root, "MenuGroup");
        MatchScene.Set(alert, "titleLabel", MatchScene.Label(menu, "Title"));
        MatchScene.Set(alert, "msgLabel", MatchScene.Label(menu, "Message"));
        Button[] buttons = new Button[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject button = MatchScene.Child(menu, "Button" + i);
            button.transform.localPosition = new Vector3(i == 0 ? -150f : 150f, -200f, 0f);
            buttons[i] = button.AddComponent<Button>();
            MatchScene.Label(button, "Label").text = "Button";
        }
        if (closeButton)
        {
            MatchScene.Child(menu, "CloseX").AddComponent<Button>();
        }
        MatchScene.Set(alert, "buttons", buttons);
        MatchScene.Set(alert, "menuGroup", menu);
        return root;
    }

    static InfoPanelController InfoPanel()
    {
        // SceneObject builds the controller, and InfoPanelController.instance points at it once it
        // is set up.
        return SceneObject<InfoPanelController>(c => MatchScene.Set(c, "alertMenuPrefab", AlertPrefab(false)));
    }

    // The alert on screen now (only active objects are found).
    static AlertMenuController Shown()
    {
        return UnityEngine.Object.FindObjectOfType<AlertMenuController>();
    }

    static string ButtonText(AlertMenuController alert, int index)
    {
        // Passing true includes inactive buttons, so indexes 0 and 1 always match the two buttons
        // even when one is hidden; a close "X" comes after them.
        return alert.GetComponentsInChildren<Button>(true)[index].GetComponentInChildren<TextMeshProUGUI>(true).text;
    }

    static bool ButtonShown(AlertMenuController alert, int index)
    {
        // activeSelf reads the button's own switch, which the alert turns off for buttons it does
        // not use.
        return alert.GetComponentsInChildren<Button>(true)[index].gameObject.activeSelf;
    }

    [Fact]
    public void ShowInfoHidesAfterItsTimeIsDestroyedAndThenRunsTheCallback()
    {
        InfoPanel();
        int calls = 0;

        // ShowInfo returns true when the alert is shown; an info alert shows neither button.
        Assert.True(InfoPanelController.instance.ShowInfo("Saved", "Your deck is saved", AlertType.Info, 2f, () => calls++));

        AlertMenuController alert = Shown();
        Assert.Equal("Saved", Label(alert, "Title").text);
        Assert.Equal("Your deck is saved", Label(alert, "Message").text);
        Assert.False(ButtonShown(alert, 0));
        Assert.False(ButtonShown(alert, 1));
        // At 2.3 s the alert is still active and the callback has not run; by 2.8 s the alert is
        // destroyed and the callback has run once, so the callback follows the destroy.
        Run(2.3f);
        Assert.Equal(0, calls);
        Assert.True(alert != null && alert.gameObject.activeSelf);
        Run(0.5f);
        Assert.Equal(1, calls);
        // Unity's overloaded == reports a destroyed object as null, which is how these tests check
        // that an alert is gone.
        Assert.True(alert == null);
    }

    [Fact]
    public void DialogButtonsAreLabelledAndAClickRunsItsActionHidesAndDestroys()
    {
        InfoPanel();
        List<string> clicked = new List<string>();

        InfoPanelController.instance.ShowOneButtonDialog("Offline", "No connection", AlertType.Info, "OK", () => clicked.Add("ok"));
        AlertMenuController one = Shown();
        Assert.Equal("OK", ButtonText(one, 0));
        // With one button, button 0 moves from x -150 to the centre, x 0, and button 1 is hidden.
        Assert.Equal(0f, one.GetComponentsInChildren<Button>()[0].transform.localPosition.x);
        Assert.False(ButtonShown(one, 1));
        Run(0.5f);
        one.OnButtonClick(0);
        Run(0.3f);
        Assert.Equal(new[] { "ok" }, clicked);
        Assert.True(one == null);

        InfoPanelController.instance.ShowTwoButtonDialog("Quit?", "Leave the match", AlertType.Info,
            "Stay", () => clicked.Add("stay"), "Leave", () => clicked.Add("leave"));
        AlertMenuController two = Shown();
        Assert.Equal("Stay", ButtonText(two, 0));
        Assert.Equal("Leave", ButtonText(two, 1));
        Assert.True(ButtonShown(two, 0) && ButtonShown(two, 1));
        Run(0.5f);
        two.OnButtonClick(1);
        // Hide returns false straight after the click, because the click has already begun hiding
        // the alert.
        Assert.False(two.Hide());
        Run(0.3f);
        Assert.Equal(new[] { "ok", "leave" }, clicked);
        Assert.True(two == null);
    }

    [Fact]
    public void AlertRefusesOverlappingShowAndBadOrDisabledButtonsAndKeepsLabelsForThree()
    {
        InfoPanel();
        int clicks = 0;
        InfoPanelController.instance.ShowOneButtonDialog("Offline", "No connection", AlertType.Info, "OK", () => clicks++);
        AlertMenuController alert = Shown();
        Run(0.5f);

        // While an alert is up, a second Show is refused. Clicks on indexes -1 and 2, and on the
        // hidden button 1, do nothing.
        Assert.False(alert.Show(-1, AlertType.Info, null));
        alert.OnButtonClick(-1);
        alert.OnButtonClick(2);
        alert.OnButtonClick(1);
        // Three labels are more than the two buttons, so Initialize sets the title but leaves both
        // button labels as they were: "OK" and the prefab's "Button".
        alert.Initialize("Three", "buttons", new[] { "A", "B", "C" }, new Action[3], true);
        Run(0.5f);

        Assert.Equal(0, clicks);
        Assert.True(alert.gameObject.activeSelf);
        Assert.Equal("Three", Label(alert, "Title").text);
        Assert.Equal("OK", ButtonText(alert, 0));
        Assert.Equal("Button", ButtonText(alert, 1));

        // An alert set not to close on a click runs the button's action and stays.
        alert.Initialize("Stay", "open", new[] { "A", "B" }, new Action[] { () => clicks++, null }, false);
        // With closing on click turned off, the action runs once and the alert stays active.
        alert.OnButtonClick(0);
        Run(0.5f);
        Assert.Equal(1, clicks);
        Assert.True(alert.gameObject.activeSelf);
    }

    // The rating prompt's world: the meta-game client's player who won the last match, analytics and
    // the feedback controller with its menu.
    static void BuildFeedback(int numMatches, MatchWinner winner)
    {
        // MetaGameClient holds the match count the prompt counts from and the last match's winner;
        // AnalyticsManager must exist for the prompt's reports.
        SceneObject<AnalyticsManager>();
        SceneObject<MetaGameClient>(c =>
        {
            c.playerData = new PlayerData { numMatches = numMatches };
            c.matchResult = new MatchResultData { winner = winner };
        });
        SceneObject<FeedbackController>(c => MatchScene.Set(c, "menuPrefab", AlertPrefab(true)));
    }

    // Seven matches into this version: a first check stores the start count, seven matches later.
    static void PlaySevenMatchesInThisVersion()
    {
        FeedbackController.instance.StartShowingFeedbackFlowIfApplicable();
        // The first check shows nothing and only records the current match count.
        Assert.True(Shown() == null);
        MetaGameClient.Instance.playerData.numMatches += 7;
        FeedbackController.instance.StartShowingFeedbackFlowIfApplicable();
    }

    /// <summary>
    /// It waits 0.5 s before the click and 0.8 s after, so the clicked dialog can go and any next
    /// one can appear; it returns null when none follows.
    /// </summary>
    static AlertMenuController Answer(AlertMenuController dialog, int button)
    {
        Run(0.5f);
        dialog.OnButtonClick(button);
        Run(0.8f);
        return Shown();
    }

    static string[] Reports()
    {
        // The keys of the recorded GameAnalytics design events, in the order they were sent.
        return GameAnalytics.designEvents.Select(e => e.Key).ToArray();
    }

    [Fact]
    public void RatingPromptAfterSevenMatchesLeadsToTheStorePage()
    {
        BuildFeedback(20, MatchWinner.Me);

        PlaySevenMatchesInThisVersion();

        AlertMenuController ask = Shown();
        Assert.Equal("HOW ARE WE DOING?", Label(ask, "Title").text);
        Assert.Equal("YOU ROCK!", ButtonText(ask, 0));
        Assert.Equal("Needs Work", ButtonText(ask, 1));
        // Showing the prompt stores the app version under ratingDisplayVersion, which later blocks
        // it for the rest of this version.
        Assert.Equal(Application.version, PlayerPrefs.GetString("ratingDisplayVersion", ""));
        AlertMenuController rate = Answer(ask, 0);
        Assert.True(ask == null);
        Assert.Equal("YOU ROCK TOO!!!", Label(rate, "Title").text);
        Assert.Equal("RATE US!", ButtonText(rate, 0));
        // "RATE US!" opens the app's store page and shows no further dialog.
        Assert.Null(Answer(rate, 0));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.studio.example", Application.openedURL);
        Assert.Equal(new[] { "Rating:Shown", "Rating:Response1:love", "Rating:Response2:rate" }, Reports());
    }

    [Fact]
    public void RatingPromptThreeDaysIntoTheVersionLeadsToTheFeedbackEmail()
    {
        // What an earlier session of this version stored: its first login, three days ago.
        PlayerPrefs.SetString("lastStoredLoginVersion", Application.version);
        // A first login 3 × 24 × 3600 = 259,200 s plus 60 s before now is just over three days
        // old, so even with only 3 matches one check shows the prompt.
        PlayerPrefs.SetInt("firstLogin", TimeUtil.GetCurrentUTCTime() - 3 * 24 * 3600 - 60);
        BuildFeedback(3, MatchWinner.Me);

        FeedbackController.instance.StartShowingFeedbackFlowIfApplicable();

        // Answering "Needs Work" (button 1) leads to the email dialog instead of the rating one.
        AlertMenuController email = Answer(Shown(), 1);
        Assert.Equal("WHAT CAN WE DO BETTER?", Label(email, "Title").text);
        Assert.Equal("Email Feedback", ButtonText(email, 0));
        Assert.Null(Answer(email, 0));
        string url = Application.openedURL;
        Assert.StartsWith("mailto:", url);
        // %09 is a URL-encoded tab, so the mailto body lists the platform, device model and app
        // version as labelled lines.
        Assert.Contains("Platform:%09" + SystemInfo.operatingSystem, url);
        Assert.Contains("Device model:%09" + SystemInfo.deviceModel, url);
        Assert.Contains("App version:%09" + Application.version, url);
        Assert.Equal(new[] { "Rating:Shown", "Rating:Response1:hate", "Rating:Response2:email" }, Reports());
    }

    [Fact]
    public void RatingPromptsCloseButtonDestroysTheDialog()
    {
        BuildFeedback(20, MatchWinner.Me);
        PlaySevenMatchesInThisVersion();
        AlertMenuController ask = Shown();

        // The close button is found by its "X" name; closing sends no response event beyond the
        // first "Rating:Shown".
        ask.GetComponentsInChildren<Button>().First(b => b.name.Contains("X")).onClick.Invoke();
        Run(0.1f);

        Assert.True(ask == null);
        Assert.Equal(new[] { "Rating:Shown" }, Reports());
    }

    /// <summary>
    /// Each row breaks exactly one condition: the opponent won, there is no match result, only 6
    /// matches passed, or the prompt already showed in this version. None of them shows a dialog or
    /// sends an event.
    /// </summary>
    [Theory]
    [InlineData(MatchWinner.Opponent, 7, false)]
    [InlineData(null, 7, false)]
    [InlineData(MatchWinner.Me, 6, false)]
    [InlineData(MatchWinner.Me, 7, true)]
    public void RatingPromptNeedsAWinSevenMatchesAndNoPromptYetInThisVersion(MatchWinner? winner, int matches, bool askedBefore)
    {
        // InlineData cannot hold a null MatchWinner value, so that row builds with Me and then
        // clears matchResult.
        BuildFeedback(20, winner ?? MatchWinner.Me);
        if (winner == null)
        {
            MetaGameClient.Instance.matchResult = null;
        }
        if (askedBefore)
        {
            PlayerPrefs.SetString("ratingDisplayVersion", Application.version);
        }

        FeedbackController.instance.StartShowingFeedbackFlowIfApplicable();
        MetaGameClient.Instance.playerData.numMatches += matches;
        FeedbackController.instance.StartShowingFeedbackFlowIfApplicable();
        Run(1f);

        Assert.True(Shown() == null);
        Assert.Empty(GameAnalytics.designEvents);
    }

    [Fact]
    public void SocialManagerSetsUpGooglePlayGamesOnceAndSignsIn()
    {
        SocialManager first = SceneObject<SocialManager>();
        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        SocialManager second = SceneObject<SocialManager>();

        // The second SocialManager removes itself, so the first stays the instance and
        // PlayGamesPlatform is set up only once.
        Assert.True(second == null);
        Assert.Same(first, SocialManager.instance);
        Assert.Same(platform, PlayGamesPlatform.Instance);
        Assert.Same(platform, Social.Active);
        Assert.Equal(new[] { "profile" }, platform.configuration.scopes);
        Assert.True(platform.configuration.requestServerAuthCode);

        List<string> codes = new List<string>();
        int failures = 0;
        // On success the login callback receives the platform's server auth code, which must not
        // be empty.
        SocialManager.instance.Login(codes.Add, () => failures++);
        Assert.Equal(new[] { platform.GetServerAuthCode() }, codes);
        Assert.False(string.IsNullOrEmpty(codes[0]));

        // With sign-in refused, only the failure callback runs, once, and no code is added.
        PlayGamesPlatform.refusesSignIn = true;
        SocialManager.instance.Login(codes.Add, () => failures++);
        Assert.Single(codes);
        Assert.Equal(1, failures);
    }

    // The wind effect with two particle systems (the first one is the one shown) and its sound,
    // beside the SoundManager that plays it.
    WindFXController Wind(out ParticleSystem[] systems, out AudioSource efx)
    {
        AudioSource sfx = null;
        // The SoundManager gets music and effect sources; the effect source is returned so tests
        // can check the wind's clip.
        SceneObject<SoundManager>(s =>
        {
            MatchScene.Set(s, "musicSource", MatchScene.Child(s.gameObject, "Music").AddComponent<AudioSource>());
            sfx = MatchScene.Child(s.gameObject, "Efx").AddComponent<AudioSource>();
            MatchScene.Set(s, "efxSource", sfx);
        });
        efx = sfx;
        ParticleSystem[] parts = null;
        WindFXController wind = SceneObject<WindFXController>(w =>
        {
            parts = new[] { MatchScene.Child(w.gameObject, "Gust").AddComponent<ParticleSystem>(), MatchScene.Child(w.gameObject, "Dust").AddComponent<ParticleSystem>() };
            w.systems = parts;
            MatchScene.Set(w, "sfxClip", new AudioClip("Wind"));
        });
        // The first particle system starts hidden, so the tests can see the wind show it and hide
        // it again.
        parts[0].gameObject.SetActive(false);
        systems = parts;
        return wind;
    }

    [Fact]
    public void WindPlayStandaloneRampsOnTheLaneSideAndHidesWhenDone()
    {
        WindFXController wind = Wind(out ParticleSystem[] systems, out AudioSource efx);
        // A leg is a time unit for these tests, taken from the first system's duration.
        float leg = systems[0].duration / 1.8f;

        wind.PlayStandalone(true, 2);

        // x is 0.221 for one side and -0.265 for the other, y is the chosen lane's offset and z is
        // -2; only the z rotation differs between sides (180 or 0).
        Assert.Equal(new Vector3(0.221f, GameConstants.LANE_Y_OFFSETS[2], -2f), wind.transform.localPosition);
        Assert.Equal(Quaternion.Euler(new Vector3(-90f, 0f, 180f)), wind.transform.localRotation);
        Assert.True(systems[0].isPlaying && systems[0].gameObject.activeSelf);
        Run(leg * 0.9f);
        Assert.All(systems, s => Assert.True(s.main.simulationSpeed > 1.2f));

        // A second call restarts the run: the first one's end no longer hides it.
        wind.PlayStandalone(false, 0);
        Assert.Equal(new Vector3(-0.265f, GameConstants.LANE_Y_OFFSETS[0], -2f), wind.transform.localPosition);
        Assert.Equal(Quaternion.Euler(new Vector3(-90f, 0f, 0f)), wind.transform.localRotation);
        // At 1.5 legs after the restart, 2.4 legs after the first call, the wind is still shown;
        // one leg later it is hidden.
        Run(leg * 1.5f);
        Assert.True(systems[0].gameObject.activeSelf);
        Run(leg);
        Assert.False(systems[0].gameObject.activeSelf);
        // When the run ends, the simulation speed settles at 0.1 and no clip is set, since
        // PlayStandalone plays no sound.
        Assert.All(systems, s => Assert.Equal(0.1f, s.main.simulationSpeed, 3));
        Assert.Null(efx.clip);
    }

    [Fact]
    public void WindPlayRestartsWithItsSoundAndStaysShown()
    {
        WindFXController wind = Wind(out ParticleSystem[] systems, out AudioSource efx);
        systems[0].gameObject.SetActive(true);
        float leg = systems[0].duration / 1.8f;

        wind.Play();
        Run(leg * 0.9f);
        // A second Play part-way through restarts the run and plays the "Wind" clip at volume 0.4.
        wind.Play();

        Assert.Equal("Wind", efx.clip.name);
        Assert.Equal(0.4f, efx.volume);
        Assert.True(efx.isPlaying && systems[0].isPlaying);
        Run(leg * 0.2f);
        Assert.All(systems, s => Assert.InRange(s.main.simulationSpeed, 0.2f, 1f));
        // Two legs later the speed has settled at 0.1 but the first system stays shown: Play does
        // not hide it.
        Run(leg * 2f);
        Assert.True(systems[0].gameObject.activeSelf);
        Assert.All(systems, s => Assert.Equal(0.1f, s.main.simulationSpeed, 3));
    }
}
