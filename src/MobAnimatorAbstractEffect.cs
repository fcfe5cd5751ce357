using UnityEngine;

/// <summary>
/// An effect that an AnimationEvent on the same object plays and stops.
/// </summary>
public abstract class MobAnimatorAbstractEffect : MonoBehaviour
{
    public abstract void Play(MobAnimator parent, MobAnimator target);

    public abstract void Stop(MobAnimator parent, MobAnimator target);
}
