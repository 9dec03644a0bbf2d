/*
 * Static math helpers for a boss: sine and cosine of degree angles, and a test for whether two 2D
 * segments cross. The private constructor blocks creating instances.
 */
using UnityEngine;

namespace TheEnd.Boss
{
    public class BridgeUtil
    {
        private BridgeUtil()
        {
        }

        public static float CosDeg(float val)
        {
            // 0.017453292 is π/180, which turns degrees into radians.
            return Mathf.Cos(val * 0.017453292f);
        }

        public static float SinDeg(float val)
        {
            return Mathf.Sin(val * 0.017453292f);
        }

        public static bool ChackColSegments(float x1s, float y1s, float x1e, float y1e, float x2s, float y2s, float x2e, float y2e)
        {
            // Each segment becomes a start point and a direction vector from start to end.
            return ChackColSegments(new Vector2(x1s, y1s), new Vector2(x1e - x1s, y1e - y1s), new Vector2(x2s, y2s), new Vector2(x2e - x2s, y2e - y2s));
        }

        public static bool ChackColSegments(Vector2 s1, Vector2 v1, Vector2 s2, Vector2 v2)
        {
            Vector2 startDiff = s2 - s1;
            float crossV1V2 = Vec2Cross(v1, v2);
            // Parallel segments, collinear ones and zero-length ones give a zero cross product, so
            // they count as no hit even when they overlap.
            if (crossV1V2 == 0f)
            {
                return false;
            }
            float crossDiffV1 = Vec2Cross(startDiff, v1);
            float crossDiffV2 = Vec2Cross(startDiff, v2);
            // ratio1 and ratio2 are the fractions along each segment where the lines meet.
            // Example: (0,0)-(2,0) against (1,-1)-(1,1) gives a cross of 4, with 2/4 = 0.5 on each
            // segment, so they hit.
            float ratio1 = crossDiffV2 / crossV1V2;
            float ratio2 = crossDiffV1 / crossV1V2;
            // The 1e-5 margin lets segments that only touch at an endpoint count as a hit.
            if (ratio1 + 1e-05f < 0f || ratio1 - 1e-05f > 1f || ratio2 + 1e-05f < 0f || ratio2 - 1e-05f > 1f)
            {
                return false;
            }
            return true;
        }

        public static float Vec2Cross(Vector2 v1, Vector2 v2)
        {
            return v1.x * v2.y - v1.y * v2.x;
        }
    }
}
