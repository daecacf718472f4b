using UnityEngine;

namespace Assets.Code.Utils
{
    public static class MathOutThere
    {
        /// <summary>
        /// 1 - 2^(-10 t), set to exactly 1 at t = 1 so an animation ends on its target.
        /// </summary>
        public static float EaseOutExpo(float t)
        {
            if (t == 1)
            {
                return 1;
            }
            return 1 - Mathf.Pow(2, -10 * t);
        }
    }
}
