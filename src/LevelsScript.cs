/*
 * Drives the level-select screen. PlayerPrefs "Level" holds the highest unlocked level and
 * "levelConditions" the chosen one, both defaulting to 1. rightCounter is the zero-based index of
 * the shown entry in Levels. The left and right buttons step it through eight entries and disable
 * themselves at the ends. btnLevel loads the gameplay scene only for an unlocked entry and fills a
 * clipped bar with the load's progress.
 */
using UnityEngine;
using KGFUtils.Settings;
using UnityEngine.UI;
public class LevelsScript : MonoBehaviour 
{
	
	public AsyncOperation bar;
	
	public GameObject loadingMenu;
	public GameObject filling;
	public GameObject[] Levels;
	public GameObject[] locks;
	static int Level = 1;
	static int levelConditions = 1;
	bool btnPress;
	bool btnLCheck;
	bool btnRCheck;
	int rightCounter;
	bool isLoading;
	void Start () 
	{	
		if(PlayerPrefs.GetInt("Level") == 0)
		{
		PlayerPrefs.SetInt("Level",1);
		}	
		if(PlayerPrefs.GetInt("levelConditions") == 0)
		{		
		PlayerPrefs.SetInt("levelConditions",1);
		}
		if(PlayerPrefs.GetInt("levelConditions") >= 1 && PlayerPrefs.GetInt("levelConditions") <= 8)
		{
			// levelConditions 3 gives rightCounter 2, so Levels[2] is shown.
			rightCounter = PlayerPrefs.GetInt("levelConditions") - 1;
			print("first"+rightCounter);
			Levels[rightCounter].SetActive(true);
			if(PlayerPrefs.GetInt("levelConditions") > 1)
			{
				Levels[rightCounter - 1].SetActive(false);
			}
			if(PlayerPrefs.GetInt("levelConditions") == 8)
			{
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled = false;
				btnRCheck = true;
				print("third");
			}
			else if(PlayerPrefs.GetInt("levelConditions") == 1 )
			{
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled = false;
				btnLCheck = true;
				print("sec");
			}
		}
		
		btnPress = false;
		Level = 1;	
		print(PlayerPrefs.GetInt("Level"));
		// Hides one lock per unlocked level: Level 3 hides locks[0] to locks[2].
		for(int i=0 ; i < PlayerPrefs.GetInt("Level") ; i++)
		{
		locks[i].SetActive(false);

		}
	}
	
	void Update ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("0_MainMenu");
		}
		
		if(isLoading)
		{
			// Widens the bar's clip rect with the load progress, and fills it fully once the load
			// is done.
			if (bar.isDone) {
				filling.GetComponent <tk2dClippedSprite> ().ClipRect = new Rect (0f, 0f, 1f, 1f);
			} else {
				filling.GetComponent <tk2dClippedSprite> ().ClipRect = new Rect (0f, 0f, bar.progress, 1f);
			}
		}
	}
	
	void btnLevel()
	{
		
		if(!btnPress)
		{
			// Entry index 2 is playable only when Level is at least 3; btnPress blocks a second
			// load.
			if(rightCounter < PlayerPrefs.GetInt("Level"))
			{
				btnPress = true;
				TsAdsManager.ShowAdmobInterstitial();
				
				PlayerPrefs.SetInt("levelConditions", rightCounter + 1);

				loadingMenu.SetActive(true);
				bar = Application.LoadLevelAsync("2_GamePlay");
				isLoading = true;
			}
		}
		
	}
	
	void leftBtnFunc()
	{
		
		if(rightCounter >= 0 && !btnLCheck)
		{
			rightCounter = rightCounter - 1;
			Levels[rightCounter].SetActive(true);
			Levels[rightCounter + 1].SetActive(false);
			// Reaching the first entry disables the left arrow and sets its check flag; the right
			// arrow is re-enabled whenever the index is below 7.
			if(rightCounter == 0)
			{
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled = false;
				btnLCheck = true;
			}
			if(rightCounter < 7)
			{
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled = true;
				btnRCheck = false;
			}
		}
	}
	
	void rightBtnFunc()
	{
		if(rightCounter < 8 && !btnRCheck)
		{
			rightCounter = rightCounter + 1;
			Levels[rightCounter].SetActive(true);
			Levels[rightCounter - 1].SetActive(false);
			if(rightCounter == 7)
			{
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled = false;
				btnRCheck = true;
			}
			if(rightCounter > 0)
			{
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled = true;
				btnLCheck = false;
			}
		}
	}
}
