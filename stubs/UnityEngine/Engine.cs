// Stand-in for the Unity engine's player loop. The host drives it: Step runs one frame, Reset clears the
// world between runs, NewPrefab makes a prefab asset (a GameObject outside the scene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // Raised by Reset so other stand-ins clear their static state.
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static double fixedTime;
        internal static float deltaTime;
        internal static int frameCount;
        internal static bool inFixedUpdate;

        // A prefab asset: no Awake, Start or Update runs on it, FindObjectOfType skips it, a scene load
        // keeps it; Instantiate makes live copies. Children parented to it become part of the asset.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name, false);
            assets.Add(go);
            return go;
        }

        internal static void MoveToAssets(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MoveToAssets(child.gameObject);
        }

        // One frame of the given length: time advances, then Start for behaviours not yet started,
        // FixedUpdate (once per fixed step that fits), Update, coroutines, tweens, pending destroys.
        public static void Step(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            time += seconds;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) mb.RunStart();
            inFixedUpdate = true;
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            inFixedUpdate = false;
            Send("Update");
            foreach (Coroutine co in coroutines.ToArray()) co.Advance();
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(seconds);
            while (pendingDestroy.Count > 0)
            {
                Object[] dying = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in dying) Object.DestroyImmediate(o);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) MonoBehaviour.Send(mb, message);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) all.Add(mb);
            return all;
        }

        // Destroys every object now and clears time, PlayerPrefs, the scene name, Application's
        // remembered calls, coroutines and tweens; then raises Resetting.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            foreach (GameObject go in assets.ToArray()) go.DestroyNow();
            objects.Clear();
            assets.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            DG.Tweening.DOTween.Clear();
            time = fixedTime = 0;
            deltaTime = 0;
            frameCount = 0;
            Time.fixedDeltaTime = 0.02f;
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.Clear();
            Application.Clear();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Random.InitState(0);
            Resetting?.Invoke();
        }
    }
}
