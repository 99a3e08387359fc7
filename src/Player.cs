using UnityEngine;

/// <summary>
/// A player. inArea is set by Area while the player stands in the shooting zone.
/// </summary>
public class Player : MonoBehaviour {

	public bool inArea;
}
