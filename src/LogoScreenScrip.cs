/*
 * Handles the logo screen: the first Continue press shows the profile dialog and records in
 * PlayerPrefs that it was shown, and later presses load MainMenu directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoScreenScrip : MonoBehaviour {

	public GameObject ProfileDialog;
	public GameObject CountineButton;
	public GameObject TapToCountine;

	public InputField Name;
	public InputField Age;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CountinueButtonClicked(){
		int i = PlayerPrefs.GetInt("FirstTimeLogoScreen");
		if(i == 0){
			ProfileDialog.SetActive(true);
			CountineButton.SetActive(false);
			TapToCountine.SetActive(false);
			PlayerPrefs.SetInt("FirstTimeLogoScreen",1);
		}else{
			Application.LoadLevel("MainMenu");
		}
	}

	/// <summary>
	/// Blank fields are saved as defaults, "Player" for the name and "00" for the age, before
	/// MainMenu loads.
	/// </summary>
	public void OkButtonClicked(){
		string name = Name.text;
		string age = Age.text;
		if(name == string.Empty){
			PlayerPrefs.SetString("UserName","Player");
		}else{
			PlayerPrefs.SetString("UserName",name);
		}
		if(age == string.Empty){
			PlayerPrefs.SetString("UserAge","00");
		}else{
			PlayerPrefs.SetString("UserAge",age);
		}
		Application.LoadLevel("MainMenu");
	}
}
