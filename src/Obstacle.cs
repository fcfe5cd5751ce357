using UnityEngine;

/// <summary>
/// An obstacle spawned by GameLogicFly; as a DynamicObject it is removed once it falls behind.
/// </summary>
public class Obstacle : DynamicObject
{
    /// <summary>
    /// Puts the spawned obstacle at its place.
    /// </summary>
    public void ManualStart(Vector3 position)
    {
        transform.position = position;
    }
}
