/*
 * A damageable object that turns on more damage visuals as it takes hits. When killed, it spawns
 * an optional explosion and also destroys a given parent object.
 */
using System;
using UnityEngine;

public class Claw : ObjectWithHp
{
    public GameObject parentToDestroy;
    public GameObject[] damageObjects;
    public GameObject explosionPrefab;

    void Start()
    {
        foreach (var d in damageObjects)
        {
            if (d != null)
            {
                d.SetActive(false);
            }
        }
    }

    public override void Damage(int amount)
    {
        base.Damage(amount);

        if (damageObjects == null)
        {
            return;
        }

        // The share of hp already lost decides how many damage objects show, capped at Length - 1
        // so the last one never turns on. E.g. 4 objects with damage 5 of hp 10 give min(3, 2) =
        // 2.
        float damageShare = (float)damage / (float)hp;
        int len = Math.Min(damageObjects.Length - 1, (int)(damageObjects.Length * damageShare));
        for (int i = 0; i < len; i++)
        {
            var d = damageObjects[i];
            if (d != null)
            {
                d.SetActive(true);
            }
        }
    }

    public override void Kill()
    {
        if (explosionPrefab != null)
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        }

        base.Kill();
        if (parentToDestroy != null)
        {
            Destroy(parentToDestroy);
        }
    }
}
