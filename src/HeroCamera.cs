using UnityEngine;

/// <summary>
/// Follows the target's x, keeping the x-offset it had when the target was first seen.
/// </summary>
public class HeroCamera : MonoBehaviour
{
    public Transform target;

    private bool hasOffset;
    private float offsetX;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (!hasOffset)
        {
            offsetX = transform.position.x - target.position.x;
            hasOffset = true;
        }
        transform.position = new Vector3(target.position.x + offsetX, transform.position.y, transform.position.z);
    }
}
