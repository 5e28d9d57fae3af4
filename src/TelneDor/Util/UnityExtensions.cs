/*
 * Transform and GameObject helpers: ResetLocal zeroes the local position, and SetActiveFast calls
 * SetActive only when activeSelf differs from the wanted value.
 */
using UnityEngine;

namespace TelneDor.Util
{
    public static class UnityExtensions
    {
        public static void ResetLocal(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
        }

        public static void SetActiveFast(this GameObject gameObject, bool value)
        {
            if (gameObject.activeSelf != value)
            {
                gameObject.SetActive(value);
            }
        }
    }
}
