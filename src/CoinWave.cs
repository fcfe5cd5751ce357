/*
 * Holds fixed sequences of y values and hands one out at random.
 */
using System;
using UnityEngine;

class CoinWave
{
    private static CoinWave[] waves = new[]
    {
        new CoinWave(new[] { 1f, 1f, 1f, 2f, 3f, 4f, 5f, 5f, 5f }),
        new CoinWave(new[] { 1f, 1f, 1f, 5f, 5f, 5f, 3f, 3f, 3f }),
        new CoinWave(new[] { 3f, 3f, 3f, 3f, 3f, 3f, 3f, 3f, 3f })
    };

    public float[] ys;

    public CoinWave(params float[] ys)
    {
        this.ys = ys;
    }

    public static CoinWave GetRandomWave()
    {
        // The integer Range leaves out its upper bound, so i runs from 0 to Length - 1. The same
        // shared instance is returned each time.
        int i = UnityEngine.Random.Range(0, waves.Length);
        return waves[i];
    }
}
