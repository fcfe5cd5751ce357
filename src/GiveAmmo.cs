/*
 * A pickup that, when it touches an object tagged Player, adds its amount of ammo through the hero
 * changer, removes itself and shows an optional flash attached to the camera.
 */
using UnityEngine;
using Achievements;

public class GiveAmmo : DynamicObject
{
    public int amount;
    public GameObject flashPrefab;

    void OnTriggerEnter2D(Collider2D edge)
    {
        if (edge.tag != "Player")
        {
            return;
        }

        The.heroChanger.AddAmmo(amount);
        Destroy(gameObject);

        if (flashPrefab != null)
        {
            // приклеиваем вспышку к камере
            var emitter = Instantiate(flashPrefab) as GameObject;
            emitter.transform.parent = Camera.main.transform;
            // Half a unit in front of the camera, so the flash moves with the view.
            emitter.transform.localPosition = Vector3.forward * .5f;
            emitter.transform.localScale = Vector3.one;
            emitter.transform.rotation = Quaternion.identity;
        }
    }
}
