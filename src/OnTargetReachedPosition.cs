using UnityEngine;

public class OnTargetReachedPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider entering the trigger completes the level.
	/// </summary>
	void OnTriggerEnter(Collider other){
		FindObjectOfType<GamePlayScript>().ShowGameComplete();
	}
}
