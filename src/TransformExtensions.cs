using UnityEngine;

/// <summary>
/// Turns a transform about the z axis to face a target in the XY plane, offset by the sprite's
/// forward direction.
/// </summary>
public static class TransformExtensions
{
    public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
    {
        LookAt2D(self, target.position, forward);
    }

    public static void LookAt2D(this Transform self, Vector3 target, Vector2 forward)
    {
        float diff = GetForwardDiffPoint(forward);

        var toTarget = target - self.position;
        // For a target up and to the right by equal amounts, angleZ is 45; with forward up the
        // result is -45, which turns the up axis onto the target.
        float angleZ = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;

        self.rotation = Quaternion.AngleAxis(angleZ - diff, Vector3.forward);
    }

    /// <summary>
    /// 指定した向きからz軸回転がどのくらい異なるか取得する
    /// </summary>
    static float GetForwardDiffPoint(Vector2 forward)
    {
        // Only up gives a nonzero offset; right and any other vector use 0.
        if (Equals(forward, Vector2.up))
        {
            return 90.0f;
        }

        if (Equals(forward, Vector2.right))
        {
            return 0.0f;
        }
        return 0.0f;
    }
}
