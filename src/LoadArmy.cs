/*
 * At start, picks one slide of 25 units at speed 3 for this object. The choice comes from the
 * stored levelConditions preference and, under condition 7, from the shared Counter.
 */
using UnityEngine;

public class LoadArmy : MonoBehaviour 
{

	void Start () {

		// Conditions other than 3, 4 and 7 move toward lower z. Conditions 3 and 4 reach the final
		// branch and move toward higher z.
		if (PlayerPrefs.GetInt("levelConditions") != 3 && PlayerPrefs.GetInt ("levelConditions") != 4 && PlayerPrefs.GetInt ("levelConditions") != 7)
		{
			iTween.MoveTo(this.gameObject,iTween.Hash("z", this.gameObject.transform.position.z - 25f, "speed",3f,"easetype",iTween.EaseType.linear));
		}
		else if(PlayerPrefs.GetInt ("levelConditions") == 7  )
		{
				// Under condition 7, only Counter values 1 and 2 start a move. Any other value
				// leaves the object still.
				if (GameManager.Instance.Counter == 1) {

					iTween.MoveTo (this.gameObject, iTween.Hash ("x", this.gameObject.transform.position.x - 25f, "speed", 3f, "easetype", iTween.EaseType.linear));
				} else if (GameManager.Instance.Counter == 2) {

					iTween.MoveTo (this.gameObject, iTween.Hash ("z", this.gameObject.transform.position.z - 25f, "speed", 3f, "easetype", iTween.EaseType.linear));
				}

		}
		else
		{
			iTween.MoveTo(this.gameObject,iTween.Hash("z", this.gameObject.transform.position.z + 25f, "speed",3f,"easetype",iTween.EaseType.linear));
		}
	}

}
