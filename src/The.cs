using UnityEngine;

/// <summary>
/// Static slots through which components reach the live instances of the main game objects;
/// GameLogic fills gameLogic in Awake.
/// </summary>
public class The
{
	public static GameLogic gameLogic;
	public static GameLogicFly gameLogicFly;
	public static Gui ui;
	public static GuiFly uiFly;
	public static HeroChanger heroChanger;
}
