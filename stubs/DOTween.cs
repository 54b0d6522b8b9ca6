// Stand-in for the DOTween library (DG.Tweening): each tween finishes at once at its end value.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>A punch ends where it started.</summary>
        public static void DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
        }

        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            target.localPosition = endValue;
        }
    }
}
