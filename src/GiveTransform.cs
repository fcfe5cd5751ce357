using UnityEngine;
using Achievements;

/// <summary>
/// Booster that turns the player into heroType when touched and removes the objects marked
/// DestroyedOnTransformation.
/// </summary>
public class GiveTransform : DynamicObject
{
    public HeroType heroType;

    void OnTriggerEnter2D(Collider2D edge)
    {
        if (edge.tag != "Player")
        {
            return;
        }
        // A dead jetpack keeps sliding; switching it off would drop its death coroutine.
        var jetpack = edge.GetComponent<JetPack>();
        if (jetpack != null && jetpack.dead)
        {
            return;
        }

        The.heroChanger.SetCurrentHero(heroType);
        Statistics.TransformCollected();

        foreach (DestroyedOnTransformation d in FindObjectsOfType<DestroyedOnTransformation>())
        {
            Destroy(d.gameObject);
        }
        Destroy(gameObject);
    }
}
