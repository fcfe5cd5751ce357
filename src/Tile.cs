using UnityEngine;

/// <summary>
/// A piece of ground in the fly scene; GameLogicFly moves it ahead of the hero once it falls
/// behind.
/// </summary>
public class Tile : MonoBehaviour
{
    /// <summary>
    /// Width of all its renderers together.
    /// </summary>
    public float GetWidth()
    {
        float left, right;
        GetEdges(out left, out right);
        return right - left;
    }

    /// <summary>
    /// Distance from its position to its left edge.
    /// </summary>
    public float GetLeftOffset()
    {
        float left, right;
        GetEdges(out left, out right);
        return transform.position.x - left;
    }

    /// <summary>
    /// Destroys the dynamic objects placed on it.
    /// </summary>
    public void ClearTile()
    {
        foreach (DynamicObject o in GetComponentsInChildren<DynamicObject>())
        {
            Destroy(o.gameObject);
        }
    }

    /// <summary>
    /// Left and right edges of its renderers together; with no renderers both are its position.
    /// </summary>
    private void GetEdges(out float left, out float right)
    {
        left = float.PositiveInfinity;
        right = float.NegativeInfinity;
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            left = Mathf.Min(left, r.bounds.min.x);
            right = Mathf.Max(right, r.bounds.max.x);
        }
        if (left > right)
        {
            left = right = transform.position.x;
        }
    }
}
