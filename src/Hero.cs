using System.Collections;
using UnityEngine;

/// <summary>
/// Base for all flyable heroes; adds a timed immunity that shows the shield while active.
/// </summary>
public abstract class Hero : MonoBehaviour
{
    /// <summary>
    /// индикатор неуязвимости 
    /// </summary>
    private bool immortal;

    public GameObject shield;

    /// <summary>
    /// Number of SetImmunity calls; tells the latest immunity timer from earlier ones.
    /// </summary>
    private int immunityCalls;

    /// <summary>
    /// скорость
    /// </summary>
    public abstract float Speed { get; set; }

    /// <summary>
    /// Реакция на столкновение
    /// </summary>
    public abstract void Crashed();

    #region public

    /// <summary>
    /// Обработка неязвимости
    /// </summary>
    public bool Immortal
    {
        get
        {
            return immortal;
        }
        set
        {
            immortal = value;
            if (shield != null)
            {
                shield.SetActive(value);
            }
        }
    }

    protected virtual void Start()
    {
        Immortal = false;
    }

    /// <summary>
    /// устанавливает время неуязвимости героя, при этом показывается индикатор защиты
    /// </summary>
    /// <param name="time">время защиты</param>
    public void SetImmunity(float time)
    {
        Immortal = true;
        // Overlapping calls each start a coroutine; only the latest call's one clears immunity.
        StartCoroutine(ImmunityExpired(time, ++immunityCalls));
    }

    private IEnumerator ImmunityExpired(float time, int call)
    {
        yield return new WaitForSeconds(time);
        if (call == immunityCalls)
        {
            Immortal = false;
        }
    }

    public virtual void Reset()
    {
    }

    public virtual void Stop()
    {
        
    }

    #endregion
}
