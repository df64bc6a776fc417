/*
 * Runs one timed delivery level: each frame it shows delivered-versus-needed counts, counts the
 * timer down once the static isGameStarted is set elsewhere, and ends through ShowGameComplete or
 * ShowGameOver. Both end methods set isGameComplete, which stops Update from calling either again,
 * and make the truck's rigidbody kinematic. Completing raises the saved totalLevels when the level
 * just played was the highest unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {

	public int NoOfCustomers;
	public static int pizzaDelieverd;
	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	private bool isGameComplete;
	public float TargetTime ;
	private float timer;
	public Text TimeText;
	public static bool isGameStarted;
	public GameObject PizzaTruck;
	public Text PizzaText;
	public GameObject clock;
	private bool isHurry ; 
	
	void Start () {
		isHurry = false;
		print ("Level is  : "+Application.loadedLevelName);
		isGameStarted   = false;
		isGameComplete = false;
		pizzaDelieverd = 0;
		timer = TargetTime;
	}
	

	void Update () {
		PizzaText.text = pizzaDelieverd+" / "+NoOfCustomers;
		// Checked before the timer, so if the last delivery and the time-out fall in one frame,
		// completion wins.
		if(NoOfCustomers == pizzaDelieverd && !isGameComplete){
			ShowGameComplete();

		}
		
		if (timer >= 0f&&isGameStarted) {
			timer -= Time.deltaTime;
			TimeText.text = ToMinutesSeconds (timer);
		}else if(!isGameComplete && isGameStarted){
			ShowGameOver();
		}

		// This check does not wait for isGameStarted, so a TargetTime of 30 or less rings the bell
		// on the first frame.
		if(!isHurry && timer <=30f)	{
			isHurry = true;
			//Find Bell Sound
			GameObject.Find("BellSound").audio.Play();
			// Activate & player clock ring sound
			clock.SetActive(true);
		}


	}
	
	public void ShowGameComplete(){
		GameObject.Find("ChatSound").audio.Play();
		// THIS IS GAMEPLAY MUSIC
		GameObject.Find("GPSound").audio.Stop(); 

		int currentLevel = PlayerPrefs.GetInt("CurrentLeve1");
		
		int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
		if(currentLevel+1 == totalLevels){
			totalLevels++;
			PlayerPrefs.SetInt("totalLevels",totalLevels);
		}
		
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		
		isGameComplete = true;
		PizzaTruck.rigidbody.isKinematic = true;
		GameCompleteDialog.SetActive(true);
	}
	
	public void ShowGameOver(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		isGameComplete = true;
		PizzaTruck.rigidbody.isKinematic = true;
		GameFailDialog.SetActive(true);
	}
	
	
	private string ToMinutesSeconds(float time){
		
		// For 75.6 seconds: 75 / 60 = 1 and 75 % 60 = 15, giving "01 : 15"; a last tick that ends
		// just below zero truncates to "00 : 00".
		int min = (int)time/60;
		
		int sec = (int)time%60;
		
		if(sec >= 10){
			return "0"+min+" : "+sec;
		}
		return "0"+min+" : 0"+sec;
	}

	

}
