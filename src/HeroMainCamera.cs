/*
 * Switches the fly game to Started, which activates the current hero.
 */
using UnityEngine;

public class HeroMainCamera : MonoBehaviour 
{
    public void AnimationComplete()
    {
        The.gameLogicFly.State = GameState.Started;
    }
}
