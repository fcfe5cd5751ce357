using UnityEngine;

/// <summary>
/// Объект, который убивает столкнувшегося с ним героя
/// </summary>
public class KillsHero : MonoBehaviour
{
    /// <summary>
    /// Найден герой
    /// </summary>
    /// <param name="edge">найденный объект</param>
    private void OnTriggerEnter2D(Collider2D edge)
    {
        if (edge.tag != "Player")
        {
            return;
        }

        // сначала попытаемся получить героя из самого объекта
        // если его нету, то попытаемся получить его из родителя
        Hero hero = edge.GetComponent<Hero>() ?? edge.GetComponentInParent<Hero>();
        if (hero != null)
        {
            hero.Crashed();
        }

        // Lets the obstacle explode if it has an Explode handler; the message is sent even when no
        // hero was found.
        SendMessage("Explode", SendMessageOptions.DontRequireReceiver);
    }
}
