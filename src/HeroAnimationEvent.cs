/*
 * Animation event handlers that play or stop all effect components on their object when a matching
 * spell event arrives; a filter of None accepts every spell. The cast variant forwards casting
 * start and stop. The walk-type variant starts effects for an accepted spell and stops the last
 * accepted one when another spell arrives.
 */
using UnityEngine;

public abstract class AnimationEvent : MobAnimatorEmpty
{
    private MobAnimatorAbstractEffect[] animationEffects = null;
    public SpellKind filter;

    public void Awake()
    {
        // Collected once, and SpellEffect does nothing until this has run.
        animationEffects = GetComponents<MobAnimatorAbstractEffect>();
    }

    protected void SpellEffect(SpellKind spell, bool active, MobAnimator target)
    {
        if (animationEffects == null)
        {
            return;
        }
        if (filter == SpellKind.None || filter == spell)
        {
            if (active)
            {
                foreach (MobAnimatorAbstractEffect e in animationEffects)
                {
                    // Effects whose parent is inactive in the hierarchy are skipped when starting,
                    // but every effect is told to stop.
                    if (e.transform.parent == null || e.transform.parent.gameObject.activeInHierarchy)
                    {
                        e.Play(parent, target);
                    }
                }
            }
            else
            {
                foreach (MobAnimatorAbstractEffect e in animationEffects)
                {
                    e.Stop(parent, target);
                }
            }
        }
    }
}

public class AnimationEventCast : AnimationEvent
{
    public override void Casting(SpellKind spell, bool isShooting)
    {
        SpellEffect(spell, isShooting, null);
    }
}

public class AnimationEventWalkType : AnimationEvent
{
    private SpellKind emittingSpell;

    public override void WalkType(SpellKind spell)
    {
        if (filter == SpellKind.None || filter == spell)
        {
            // Используем текущий эффект
            emittingSpell = spell;
            SpellEffect(spell, true, null);
        }
        else
        {
            // отключаем использованный эффект
            SpellEffect(emittingSpell, false, null);
        }
    }
}
