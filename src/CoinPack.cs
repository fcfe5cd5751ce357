/*
 * Uses DynamicObject's off-screen removal and explosion behavior unchanged.
 */
using UnityEngine;

public class CoinPack : DynamicObject
{
}
