/*
 * Plays a wind particle effect whose systems share one simulation speed, which a DOTween tween
 * eases up and back down. PlayStandalone places the effect on a lane and side and hides it when
 * done; Play replays it in place with a sound effect. Both stop and replace any earlier tween
 * first.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class WindFXController : MonoBehaviour
{
    private Tween tween;

    private ParticleSystem system;

    [SerializeField]
    private float startSpeed;

    [SerializeField]
    private AudioClip sfxClip;

    public ParticleSystem[] systems = new ParticleSystem[0];

    [SerializeField]
    private float durationDampener = 1.8f;

    /// <summary>
    /// Caches the first entry, so systems must hold at least one system before Awake runs.
    /// </summary>
    private void Awake()
    {
        system = systems[0];
    }

    public void PlayStandalone(bool opponent, int laneID)
    {
        // The opponent side mirrors the player side: rotated 180 degrees about Z and offset to the
        // opposite X.
        if (!opponent)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
            transform.localPosition = new Vector3(-0.265f, GameConstants.LANE_Y_OFFSETS[laneID], -2f);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 180));
            transform.localPosition = new Vector3(0.221f, GameConstants.LANE_Y_OFFSETS[laneID], -2);
        }

        // Killing the old tween skips its OnComplete, so the system is stopped and hidden here
        // instead.
        if(tween != null)
        {
            tween.Kill();
            system.Stop();
            system.gameObject.SetActive(false);
        }

        system.gameObject.SetActive(true);
        system.Play();

        // Speed rises from 0.1 to 1.65 and yoyos back; with duration 3.6 and dampener 1.8, each
        // leg takes 2 seconds, 4 in total.
        tween = DOVirtual.Float(0.1f, 1.65f, system.duration / durationDampener,
                value =>
                {
                    for (int i = 0; i < systems.Length; ++i)
                    {
                        var mainModule = systems[i].main;
                        mainModule.simulationSpeed = value;
                    }
                })
            .SetLoops(2, LoopType.Yoyo)
            .OnComplete(() => { system.gameObject.SetActive(false); });
    }

    /// <summary>
    /// Unlike PlayStandalone, this keeps the current transform and never deactivates the system.
    /// </summary>
    public void Play()
    {
        if (tween != null)
        {
            tween.Kill();
            system.Stop();
        }

        system.Play();
        tween = DOVirtual.Float(0.1f, 1.65f, system.duration / durationDampener,
                value =>
                {
                    for (int i = 0; i < systems.Length; ++i)
                    {
                        var mainModule = systems[i].main;
                        mainModule.simulationSpeed = value;
                    }
                })
            .SetLoops(2, LoopType.Yoyo);

        SoundManager.instance.PlaySingle(sfxClip, 0.4f);
    }
}
