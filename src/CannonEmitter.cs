/*
 * Holds a Transform reference named control for other code to read and has no behavior of its own.
 */
using UnityEngine;

public class CannonEmitter : MonoBehaviour
{
    public Transform control;
}
