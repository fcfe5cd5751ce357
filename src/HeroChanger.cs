/*
 * Keeps a jetpack, a copter and a zeppelin hero in the scene with one of them active. Start hides
 * all three and shows the jetpack. Each switch moves the new hero to the old one's position and
 * points the camera and game logic at it. Number keys 1 to 5 switch heroes, add ammo or grant
 * immunity.
 */
using System.Collections.Generic;
using Achievements;
using UnityEngine;

public class HeroChanger : MonoBehaviour
{
    public HeroCamera heroCamera;

    public Hero jetpack;
    public Hero copter;
    public Hero zeppelin;

    public HeroType heroType;
    private Dictionary<HeroType, Hero> heroMap;
    private Hero current;

    void Start()
    {
        The.heroChanger = this;
        heroMap = new Dictionary<HeroType, Hero>
            {
                { HeroType.JetPack, jetpack },
                { HeroType.Copter, copter },
                { HeroType.Zeppelin, zeppelin },
            };

        foreach (var heroPair in heroMap)
        {
            heroPair.Value.gameObject.SetActive(false);
        }

        SetCurrentHero(HeroType.JetPack);
    }

    /// <summary>
    /// Установка текущего героя
    /// </summary>
    /// <param name="type">Тип героя</param>
    public void SetCurrentHero(HeroType type)
    {
        heroType = type;
        // The type and statistics are updated even when the hero does not change.
        Statistics.SetHeroType(type);
        Hero hero = heroMap[type];

        if (hero == current)
        {
            return;
        }
        if (current != null)
        {
            current.gameObject.SetActive(false);
            // Copied before Reset, so the new hero continues from where the old one was.
            hero.transform.position = current.transform.position;
        }
        hero.gameObject.SetActive(true);
        current = hero;
        heroCamera.target = hero.transform;
        The.gameLogicFly.currentHero = hero;
        hero.Reset();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetCurrentHero(HeroType.JetPack);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetCurrentHero(HeroType.Copter);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetCurrentHero(HeroType.Zeppelin);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            AddAmmo(10);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            current.SetImmunity(2);
        }
    }

    /// <summary>
    /// Увеличиваем количество патронов
    /// </summary>
    /// <param name="amount">кол-во</param>
    public void AddAmmo(int amount)
    {
        // Ammo always goes to the jetpack, whichever hero is current.
        jetpack.GetComponent<JetPack>().AddShootingShells(amount);
    }
}
