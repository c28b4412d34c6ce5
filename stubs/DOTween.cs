// A small working replacement for DOTween (DG.Tweening): tweens of a transform's position and a
// UI text's colour that advance by Time.deltaTime each frame, restartable, with OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal readonly object target;
        private readonly float duration;
        private readonly Action<float> apply;
        private float elapsed;
        private bool playing = true;
        private bool autoKill = true;
        private TweenCallback onComplete;

        // apply sets the target's value for a share of the way, from 0 (start) to 1 (end).
        internal Tweener(object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Restart()
        {
            elapsed = 0;
            playing = true;
            apply(0);
        }

        internal void Step(float deltaTime)
        {
            if (!playing)
            {
                return;
            }
            elapsed += deltaTime;
            apply(Math.Min(1, elapsed / duration));
            if (elapsed >= duration)
            {
                playing = false;
                if (autoKill)
                {
                    DOTween.tweens.Remove(this);
                }
                onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        // Restarts every tween whose target is the given object; returns how many.
        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            List<Tweener> restarted = tweens.FindAll(t => t.target == targetOrId);
            restarted.ForEach(t => t.Restart());
            return restarted.Count;
        }

        // Called by the frame; tweens of destroyed objects are dropped.
        internal static void Update(float deltaTime)
        {
            tweens.RemoveAll(t => t.target is UnityEngine.Object obj && !obj);
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.Step(deltaTime);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tweener(target, duration, t => target.position = start + (endValue - start) * t);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return new Tweener(target, duration, t => target.localPosition = start + (endValue - start) * t);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tweener(target, duration, t => target.color = Color.Lerp(start, endValue, t));
        }
    }

    // An animation set up in the scene: it moves its object to endValue over duration seconds,
    // playing from Start, and can be restarted.
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue;
        public float duration = 1;
        private Tweener tween;

        void Start()
        {
            tween = transform.DOLocalMove(endValue, duration).SetAutoKill(false);
        }

        public void DORestart(bool fromHere = false)
        {
            tween.Restart();
        }
    }
}
