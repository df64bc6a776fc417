using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject locked;
	public GameObject nextbutton; 
	public Sprite[] levelimages;
	public Image Levelimg;
	void Start () {

		// totalLevels counts unlocked levels and defaults to 1, and passes the level count once the
		// last level is beaten, so the highest unlocked index is val-1 within the levels there are.
		int val = Mathf.Min(PlayerPrefs.GetInt("totalLevels", 1), levelimages.Length);
		PlayerPrefs.SetInt("CurrentLeve1",val-1);
		// Set initial Image 
		Levelimg.sprite = levelimages[val-1];
	}
	
	public void LevelButtonClicked(int level){
		GameObject.Find("buttonclick").audio.Play();
		
		PlayerPrefs.SetInt("CurrentLeve1",level);
		
		Levelimg.sprite = levelimages[level];

		// Level indices are zero-based, so level k is unlocked only when k+1 is at most
		// totalLevels.
		if(level+1>PlayerPrefs.GetInt("totalLevels", 1)){
			locked.SetActive(true);
			nextbutton.SetActive(false);
		} else {
			locked.SetActive(false);
			nextbutton.SetActive(true);
		}
	}


	void Update () {
	
	}

	public void BackButtonClicked(){
		GameObject.Find("buttonclick").audio.Play();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("MainMenu");
	}

	public void NextButtonClicked(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		GameObject.Find("Loading").GetComponent<Image>().enabled = true;
		// Scene names are one-based: index 0 loads "Gameplay1".
		Application.LoadLevel("Gameplay"+(PlayerPrefs.GetInt("CurrentLeve1")+1));
	}
}
