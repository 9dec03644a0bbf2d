/*
 * Holds the animation state of one boss part: current, working and target values for position,
 * rotation and scale, per-axis move speeds, and six integer parameters. Init puts only the now,
 * work and target vectors back to zero. It leaves parentNo, animState, the speeds and the
 * parameters as they are.
 */
using UnityEngine;

namespace TheEnd.Boss
{
    public class BossParts
    {
        public int parentNo;

        public int animState;

        public Vector3 nowPos = new Vector3(0f, 0f, 0f);

        public Vector3 nowRotate = new Vector3(0f, 0f, 0f);

        public Vector3 nowScale = new Vector3(0f, 0f, 0f);

        public Vector3 workPos = new Vector3(0f, 0f, 0f);

        public Vector3 workRotate = new Vector3(0f, 0f, 0f);

        public Vector3 workScale = new Vector3(0f, 0f, 0f);

        public Vector3 targetPos = new Vector3(0f, 0f, 0f);

        public Vector3 targetRotate = new Vector3(0f, 0f, 0f);

        public Vector3 targetScale = new Vector3(0f, 0f, 0f);

        public Vector3 posMoveSpeed = new Vector3(0f, 0f, 0f);

        public Vector3 rotateMoveSpeed = new Vector3(0f, 0f, 0f);

        public Vector3 scaleMoveSpeed = new Vector3(0f, 0f, 0f);

        public const int PARAMETERS_NUM = 6;

        /// <summary>
        /// The array is sized with a literal 6 that matches PARAMETERS_NUM, so change both
        /// together.
        /// </summary>
        public int[] parameters = new int[6];

        public BossParts()
        {
        }

        public void Init()
        {
            // Vector3 is a struct, so each of the three fields gets its own copy of the zero
            // vector.
            nowPos = workPos = targetPos = new Vector3(0f, 0f, 0f);
            nowRotate = workRotate = targetRotate = new Vector3(0f, 0f, 0f);
            // Scale is reset to zero, not one.
            nowScale = workScale = targetScale = new Vector3(0f, 0f, 0f);
        }

        public void SetParts(int dw, int dh)
        {
        }
    }
}
