/*
 * When a Player-tagged collider touches it, and that collider's JetPack is not dead, reports the
 * coin to The.gameLogicFly. It then turns off its collider so it cannot count twice, plays the
 * Collect animation and removes itself after one second.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D edge)
    {
        if (edge.tag != "Player")
        {
            return;
        }
        var jetpack = edge.GetComponent<JetPack>();
        if (jetpack != null && jetpack.dead)
        {
            return;
        }

        The.gameLogicFly.CoinCollected();

        collider2D.enabled = false;
        Destroy(gameObject, 1.0f);
        GetComponent<Animation>().Play("Collect");
    }
}
