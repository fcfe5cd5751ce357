using Achievements;
using UnityEngine;

/// <summary>
/// An object that takes damage and is killed once the damage reaches its hp.
/// </summary>
public class ObjectWithHp : MonoBehaviour
{
    public int hp;

    /// <summary>
    /// Damage taken so far.
    /// </summary>
    protected int damage;

    private bool killed;

    public virtual void Damage(int amount)
    {
        damage += amount;
        // Kill runs once, even if more hits land before the object is gone.
        if (!killed && damage >= hp)
        {
            killed = true;
            Kill();
        }
    }

    /// <summary>
    /// Counts the object as destroyed and removes it.
    /// </summary>
    public virtual void Kill()
    {
        Statistics.ObjectDestroyed();
        Destroy(gameObject);
    }
}
