using UnityEngine;

public class PizzaDelieverSound : MonoBehaviour {
	
	public GameObject[] VoiceSounds;
	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayVoice(){
		// The upper bound is exclusive, so VoiceSounds needs at least five entries.
		int i = Random.Range(0,5);
		VoiceSounds[i].audio.Play();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
