// A plain stand-in for the minimap add-on: it keeps the object it follows and renders nothing.
using UnityEngine;

namespace KGFUtils.Settings
{
}

public class KGFMapSystem : MonoBehaviour
{
	internal GameObject target;

	public void SetTarget(GameObject target)
	{
		this.target = target;
	}
}
