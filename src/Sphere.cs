using UnityEngine;

/// <summary>
/// The ball. owner is the player object holding it, or null while it is loose.
/// </summary>
public class Sphere : MonoBehaviour {

	public GameObject owner;
}
