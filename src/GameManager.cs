/*
 * Creates one holder of game-state flags and a counter on first access to Instance and shares it
 * everywhere. The static field keeps it alive across scene loads.
 */
using UnityEngine;

public class GameManager
{

	private static GameManager instance;
	public bool gameover;
	public bool win;
	public bool timeover;
	public int Counter;
	public bool onetime = true;
	public bool man_active_Controls;
	public bool FadeProcess;
	public bool b_ExitDialogEnable;
	public bool tilt;
	public bool steering;
	public bool touch;
	private GameManager(){}
	public static GameManager Instance {
		get{
			if(instance == null){
				instance = new GameManager();
			}
			return instance;
		}

	}

}
