/*
 * Spins the object about its Y axis at speed degrees per second.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {

	public int speed ;

	void Start () {
	
	}
	
	void Update () {
		this.transform.Rotate(new Vector3(0,speed,0)*Time.deltaTime); 		
			
	}
}
