using UnityEngine;

public class OnHurdleHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
    }
	/// <summary>
	/// Any collision at all ends the level, not only ones with particular tags.
	/// </summary>
	void OnCollisionEnter(Collision other){
		FindObjectOfType<GamePlayScript>().ShowGameOver();
	}
}
