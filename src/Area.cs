using UnityEngine;

/// <summary>
/// Trigger zone that sets Player.inArea on entry and exit. Other colliders are ignored.
/// </summary>
public class Area : MonoBehaviour {
	
	public Sphere sphere;
	
	//Called when an object inters in a zone
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.GetComponent<Player>()) {
			other.gameObject.GetComponent<Player>().inArea = true;
		}
	}
	
	//Called when an object exits a zone
	void OnTriggerExit (Collider other) {
		if (other.gameObject.GetComponent<Player>()) {
			other.gameObject.GetComponent<Player>().inArea = false;
		}
	}
}
