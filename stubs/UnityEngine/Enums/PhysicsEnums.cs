// Part of the Unity engine stand-in: physics enums (UnityEngine.PhysicMaterialCombine, RigidbodyConstraints, ForceMode).
using System;

namespace UnityEngine
{
    public enum PhysicMaterialCombine
    {
        Average = 0, Minimum = 2, Multiply = 1, Maximum = 3,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
    }

    public enum ForceMode
    {
        Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2,
    }
}
