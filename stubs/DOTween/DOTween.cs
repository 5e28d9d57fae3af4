// Stands in for DOTween, the tween engine: the members that UISpecialPage calls, moved by the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tweener> Running = new List<Tweener>();

        public static void Update(float seconds)
        {
            foreach (var tween in Running.ToList())
            {
                if (tween.Advance(seconds))
                {
                    Running.Remove(tween);
                }
            }
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            var tween = new Tweener { Target = target, StartValue = target.localPosition.x, EndValue = endValue, Duration = duration };
            Running.Add(tween);
            return tween;
        }
    }

    public class Tweener
    {
        internal Transform Target;
        internal float StartValue;
        internal float EndValue;
        internal float Duration;
        private float _elapsed;
        private Action _onComplete;

        public Tweener SetDelay(float delay)
        {
            _elapsed = -delay;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        internal bool Advance(float seconds)
        {
            _elapsed += seconds;
            if (_elapsed < 0)
            {
                return false;
            }
            // Progress is linear in this stub, unlike DOTween, whose default ease is OutQuad.
            var done = Math.Min(1, _elapsed / Duration);
            Target.localPosition.x = StartValue + (EndValue - StartValue) * done;
            if (done < 1)
            {
                return false;
            }
            _onComplete?.Invoke();
            return true;
        }
    }
}
