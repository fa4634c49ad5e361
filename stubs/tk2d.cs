// Replaces the parts of the 2D Toolkit add-on that src/ uses: a text mesh, a clipped sprite and a
// button. Nothing is drawn; a press of an enabled button sends its message to its target.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dClippedSprite : MonoBehaviour
{
	public Rect ClipRect;
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	/// <summary>
	/// A press does nothing while the button is disabled.
	/// </summary>
	public void Press()
	{
		if (enabled)
		{
			targetObject.SendMessage(messageName);
		}
	}
}
