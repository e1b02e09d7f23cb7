/*
 * Blends two Unity quaternions linearly or along their arc, using helpers that scale and add all
 * four components. With shortWay set, a negative dot product makes either blend negate p first,
 * since p and -p give the same rotation, so the result takes the shorter arc.
 */
using UnityEngine;

public static class QuaternionExtension
{
    public static Quaternion Lerp(Quaternion p, Quaternion q, float t, bool shortWay)
    {
        if (shortWay)
        {
            float dot = Quaternion.Dot(p, q);
            if (dot < 0.0f)
            {
                // The negated p has a positive dot product with q, so this recursion stops after
                // one step.
                return Lerp(ScalarMultiply(p, -1.0f), q, t, true);
            }
        }

        Quaternion tq = Quaternion.identity;
        // This is a plain weighted sum that is not renormalized; t = 0.25 gives 0.75 of p plus
        // 0.25 of q.
        tq.x = p.x * (1.0f - t) + q.x * t;
        tq.y = p.y * (1.0f - t) + q.y * t;
        tq.z = p.z * (1.0f - t) + q.z * t;
        tq.w = p.w * (1.0f - t) + q.w * t;

        return tq;
    }

    public static Quaternion Slerp(Quaternion p, Quaternion q, float t, bool shortWay)
    {
        float dot = Quaternion.Dot(p, q);
        if (shortWay && dot < 0.0f)
        {
            return Slerp(ScalarMultiply(p, -1.0f), q, t, true);
        }

        // Dot must stay within -1 to 1 for Acos; when p equals q, theta would be zero and the scale
        // would divide by zero, so equal rotations are blended directly.
        if (dot >= 1.0f)
        {
            return Lerp(p, q, t, false);
        }

        float theta = Mathf.Acos(dot);
        Quaternion first = ScalarMultiply(p, Mathf.Sin((1.0f - t) * theta));
        Quaternion second = ScalarMultiply(q, Mathf.Sin(t * theta));
        // Example: dot 0 gives theta of half pi and scale 1, so t = 0.5 weights p and q each by
        // about 0.707.
        float scale = 1.0f / Mathf.Sin(theta);

        return ScalarMultiply(Add(first, second), scale);
    }

    public static Quaternion ScalarMultiply(Quaternion input, float scalar)
    {
        return new Quaternion(input.x * scalar, input.y * scalar, input.z * scalar, input.w * scalar);
    }

    public static Quaternion Add(Quaternion p, Quaternion q)
    {
        return new Quaternion(p.x + q.x, p.y + q.y, p.z + q.z, p.w + q.w);
    }
}
