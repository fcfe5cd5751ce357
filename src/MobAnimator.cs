using UnityEngine;

/// <summary>
/// Holds a hero's animation state and passes casting and walk type to the MobAnimatorEmpty
/// listeners among its children.
/// </summary>
public class MobAnimator : MonoBehaviour
{
    public bool Death;
    public bool Walking;
    public bool Idle;

    private MobAnimatorEmpty[] listeners = new MobAnimatorEmpty[0];
    private bool casting;

    /// <summary>
    /// Collects the listeners and becomes their parent; owner is not used (JetPack passes null).
    /// </summary>
    public void ManualStart(GameObject owner)
    {
        listeners = GetComponentsInChildren<MobAnimatorEmpty>();
        foreach (MobAnimatorEmpty listener in listeners)
        {
            listener.parent = this;
        }
    }

    public void Casting(SpellKind spell, bool on)
    {
        casting = on;
        foreach (MobAnimatorEmpty listener in listeners)
        {
            listener.Casting(spell, on);
        }
    }

    public bool IsCasting()
    {
        return casting;
    }

    public void WalkType(SpellKind spell)
    {
        foreach (MobAnimatorEmpty listener in listeners)
        {
            listener.WalkType(spell);
        }
    }
}
