/*
 * Slides the Play and RateUs buttons in after a 1.5-second delay and forces landscape orientation
 * every frame. On Escape it slides in an exit dialog, whose Yes quits the application and whose No
 * hides it again.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour
{
	/// <summary>
	/// True while the exit dialog is out. While it is set, btnPlay and btnRateUs do nothing, and
	/// only btnNo clears it.
	/// </summary>
	private bool btnPress;
	void Start () 
	{
		iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("x",-2.6f, "y" ,-1.33f , "time",1f, "delay" ,1.5f , "islocal",true,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(GameObject.Find("RateUs"),iTween.Hash("x",-0.75f, "y" ,-1.33f , "time",1f, "delay" ,1.5f ,  "islocal",true,"easetype",iTween.EaseType.easeOutBack));
	}

	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKey(KeyCode.Escape))
		{	
			iTween.MoveTo(GameObject.Find("Dialog"),iTween.Hash("x",0f, "time",2f  , "islocal",true,"easetype",iTween.EaseType.easeOutBack));
			btnPress = true;
		}
	}

	private void btnPlay()
	{
		if (!btnPress)
		{
			Application.LoadLevel ("1_Levels");
		}
	
	}
	private void btnRateUs()
	{
		if (!btnPress)
		{
			TsAdsManager.RateUs();
		}
	}

    private void btnYes()
    {
        Application.Quit();
    }
    private void btnNo()
    {
        btnPress = false;
        iTween.MoveTo(GameObject.Find("Dialog"), iTween.Hash("x", -10f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

}
