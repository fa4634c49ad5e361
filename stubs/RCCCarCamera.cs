// A plain stand-in for the car camera add-on: it keeps the car it follows and renders nothing.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
