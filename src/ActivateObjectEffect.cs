using UnityEngine;

/// <summary>
/// Shows an object while the effect plays, e.g. the jetpack's flame, and hides it on Stop.
/// </summary>
public class ActivateObjectEffect : MobAnimatorAbstractEffect
{
    /// <summary>
    /// The object to show.
    /// </summary>
    public GameObject target;

    public override void Play(MobAnimator parent, MobAnimator target)
    {
        this.target.SetActive(true);
    }

    public override void Stop(MobAnimator parent, MobAnimator target)
    {
        this.target.SetActive(false);
    }
}
