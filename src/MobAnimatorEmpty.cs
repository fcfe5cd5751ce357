using UnityEngine;

/// <summary>
/// Listener of a MobAnimator; the base ignores every event.
/// </summary>
public class MobAnimatorEmpty : MonoBehaviour
{
    /// <summary>
    /// The animator that calls this listener, set by its ManualStart.
    /// </summary>
    public MobAnimator parent;

    public virtual void Casting(SpellKind spell, bool on)
    {
    }

    public virtual void WalkType(SpellKind spell)
    {
    }
}
