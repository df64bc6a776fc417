/*
 * Drives the main menu: it initializes Unity Ads, may show a rate dialog on load, and swaps the
 * button panel with the rate or exit dialog so only one is visible. Escape or Quit opens the exit
 * dialog, whose Yes quits the app. The navigation buttons call ShowInterstitial on a
 * GoogleMobileAdsDemoScript and load another scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {
	
	public GameObject MainMenuButtons;
	public GameObject RateUsDialog;
	public GameObject ExitDialog;

	// Use this for initialization
	void Start () {

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

		RateUsDialog.SetActive(false);
		ExitDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
		// The counter starts at 1 and is incremented on every menu load, so the rate prompt shows
		// on the 3rd, 6th, 9th load and so on, until rated.
		int i = PlayerPrefs.GetInt("ShowRateDialog",1);
		// GetInt defaults to 0 here, so the prompt stays eligible until LikeButtonClicked stores
		// 1.
		int alreadyrated = PlayerPrefs.GetInt("AlreadyRated");
		if(alreadyrated == 0  && i%3 == 0){
			ShowRateDialog();
		}
		i++;
		PlayerPrefs.SetInt("ShowRateDialog",i);
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ShowExitDialog();
		}
	}
	
	public void ShowRateDialog(){
		RateUsDialog.SetActive(true);
		MainMenuButtons.SetActive(false);
	}

	/// <summary>
	/// Only this path sets AlreadyRated, so Later lets the prompt return on the next multiple of
	/// three.
	/// </summary>
	public void LikeButtonClicked(){
		PlayerPrefs.SetInt("AlreadyRated",1);
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public void LaterButtonClicked(){
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
	}

	public void ShowExitDialog(){
		MainMenuButtons.SetActive(false);
		ExitDialog.SetActive(true);
	}

	public void YesButtonClicked(){
		Application.Quit();
	}

	public void NoButtonClicked(){
		MainMenuButtons.SetActive(true);
		ExitDialog.SetActive(false);
	}

	public void QuitButtonClicked(){
		ShowExitDialog();
	}

	public void ShowRoomButtonClicked(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("BusSelection");
	}

	public void DrivebuttonClicked(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("LevelSelection");
	}
}
