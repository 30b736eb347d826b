/*
 * Runs a pop-up alert with a title, a message and up to two buttons. Initialize sets the text and
 * the per-button callbacks, Show scales the panel in and may schedule a Hide, and Hide scales it
 * out, deactivates the object and runs the callback passed to Show. The isHiding flag lets Show
 * work only while the alert is hidden and Hide only while it is shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;

public class AlertMenuController : MonoBehaviour {
    static Color defaultTitleColor = Color.white;

    [SerializeField] private TextMeshProUGUI titleLabel;
    [SerializeField] private TextMeshProUGUI msgLabel;
    [SerializeField] private Button[] buttons;
    [SerializeField] private GameObject menuGroup;

    bool isHiding;
    Action onHideComplete;
    Action[] onButtonClicks;

    bool shouldHideOnBtnClick;

    void Awake() {
        // Starting in the hidden state is what lets the first Show pass its guard.
        isHiding = true;
        gameObject.SetActive(false);
    }

    void OnDestroy() {
        onHideComplete = null;
    }

    public void Initialize(
        string title,
        string msg,
        string[] buttonLabels,
        Action[] _onbuttonClicks,
        bool closeOnButton) {
        titleLabel.text = title;
        msgLabel.text = msg;
        this.shouldHideOnBtnClick = closeOnButton;
        this.onButtonClicks = _onbuttonClicks;
        // Buttons are only deactivated here, never reactivated. More than two labels logs an error
        // and leaves the label texts unchanged.
        if (buttonLabels == null || buttonLabels.Length == 0) {
            buttons[0].gameObject.SetActive(false);
            buttons[1].gameObject.SetActive(false);
        } else if (buttonLabels.Length == 1) {
            buttons[1].gameObject.SetActive(false);
            // A single button is moved to x = 0, keeping its y and z, so it sits centred.
            buttons[0].transform.localPosition = new Vector3(0f, buttons[0].transform.localPosition.y, buttons[0].transform.localPosition.z);
            buttons[0].GetComponentInChildren<TextMeshProUGUI>().text = buttonLabels[0];
        } else if (buttonLabels.Length == 2) {
            buttons[0].GetComponentInChildren<TextMeshProUGUI>().text = buttonLabels[0];
            buttons[1].GetComponentInChildren<TextMeshProUGUI>().text = buttonLabels[1];
        } else {
            NorsavoLogger.LogError("Too many buttons for Alert Menu: " + buttonLabels.Length);
        }
    }

    public bool Show(float timeDuration, AlertType alertType, Action _onHideComplete) {
        if (!isHiding)
            return false;
        isHiding = false;
        titleLabel.color = defaultTitleColor;

        gameObject.SetActive(true);
        onHideComplete = _onHideComplete;
        // Pops in from 10% scale to full size over 0.4 s, overshooting first (OutBack, 2.5).
        menuGroup.transform.localScale = new Vector3(.1f, .1f, 1f);
        menuGroup.transform.DOScale(1f, .4f)
            .SetEase(Ease.OutBack, 2.5f)
            .OnComplete(()=>
            {
                // The timer starts after the pop-in, so a timeDuration of 3 closes the alert about
                // 3.4 s after Show. Zero or less keeps it open until Hide is called.
                if (timeDuration > 0)
                    StartCoroutine(WaitAndExecuteAction(timeDuration));
            });
        return true;
    }

    IEnumerator WaitAndExecuteAction(float time) {
        yield return new WaitForSeconds(time);
        Hide();
    }

    public bool Hide() {
        if (isHiding) {
            return false;
        }
        // The flag flips at once rather than after the animation, so a second Hide during the 0.2
        // s shrink returns false.
        isHiding = true;
        menuGroup.transform.DOScale(.1f, .2f)
            .SetEase(Ease.InBack, 3f)
            .OnComplete(()=>
            {
                gameObject.SetActive(false);
                if (onHideComplete != null) {
                    onHideComplete();
                }
            });

        return true;
    }

    public void OnButtonClick(int btnIdx) {
        if (btnIdx < 0 || btnIdx >= buttons.Length) {
            NorsavoLogger.LogError("OnButtonClick invalid idx: " + btnIdx);
            return;
        }
        if (!buttons[btnIdx].isActiveAndEnabled) {
            NorsavoLogger.LogError("Button disabled idx: " + btnIdx);
            return;
        }

        // onButtonClicks must have an entry at btnIdx. The callback runs before the hide starts.
        if (onButtonClicks[btnIdx] != null) {
            onButtonClicks[btnIdx]();
        }
        if (shouldHideOnBtnClick) {
            Hide();
        }
    }
}
