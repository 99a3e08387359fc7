using UnityEngine;
using UnityEngine.UI;

public class Camera_Game : MonoBehaviour {


	/// <summary>
	/// Only z follows the ball or its owner. x and y keep the values from Start, because the update
	/// copies them back each frame.
	/// </summary>
	private Vector3 target;
	public Vector3 targetOffsetPos;
	private Vector3 oldPos;
	private Vector3 oldTarget;
	
	//Set the ball in inspector
	public Sphere sphere;
	
	void Start () {
		//The target   are eually the ball
		target = sphere.transform.position;
	}
	
	void Update () {
		oldPos = transform.position;
		Vector3 targetPos = Vector3.zero;
		
		// Follows the loose ball, or the player who holds it.
		if(!sphere.owner){
			//We calcolate the target update
			Vector3 t = sphere.transform.position;
			t.y = target.y;
			t.x = target.x;
			target = t;
		}
		else {
			//We calcolate the target update
			Vector3 t = sphere.owner.transform.position;
			t.y = target.y;
			t.x = target.x;
			target = t;
		} 
		
		targetPos = new Vector3(target.x + targetOffsetPos.x, 
			target.y + targetOffsetPos.y,
			target.z + targetOffsetPos.z);
		
		//calc the lerp ( Linear interpolation )
		Vector3 newTarget = Vector3.Lerp(oldTarget, target, 0.04f);
		//Always reach the targetPos with the target
		transform.position = Vector3.Lerp(oldPos, targetPos, 0.5f);
		transform.LookAt(newTarget);
		
		oldTarget = newTarget;
	}
	
	/// <summary>
	/// Variant that follows the ball or its owner on all three axes.
	/// </summary>
	void Original () {
		oldPos = transform.position;
		Vector3 targetPos = Vector3.zero;
		
		//if there is not an owner stay on the sphere position
		//otherwise get the ownerposition plus some offset
		if(!sphere.owner){
			targetPos = new Vector3(target.x + targetOffsetPos.x, 
				target.y + targetOffsetPos.y,
				target.z + targetOffsetPos.z);
			target = sphere.transform.position;
		}
		else {
			targetPos = new Vector3(sphere.owner.transform.position.x + targetOffsetPos.x, 
				sphere.owner.transform.position.y + targetOffsetPos.y,
				sphere.owner.transform.position.z + targetOffsetPos.z);
			target = sphere.owner.transform.position;
		}
		
		Vector3 newTarget = Vector3.Lerp(oldTarget, target, 0.04f);
		transform.position = Vector3.Lerp(oldPos, targetPos, 0.5f);
		transform.LookAt(newTarget);
		
		oldTarget = newTarget;
	}
}
