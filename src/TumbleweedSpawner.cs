/*
 * Spawns the prefab here on the first frame, then again after random delays of 0 to 5 seconds.
 */
using UnityEngine;

public class TumbleweedSpawner : MonoBehaviour
{
    public GameObject tumbleweedPrefab;

    float timer;

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = Random.value * 5;
            Instantiate(tumbleweedPrefab, transform.position, Quaternion.identity);
        }
    }
}
