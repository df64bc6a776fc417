using UnityEngine;

public class OnObjectDrop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision other){
		// Only contact with objects tagged Ground ends the level.
		if(other.collider.tag.Equals("Ground")){
			FindObjectOfType<GamePlayScript>().ShowGameOver();
		}
		
	}
}
