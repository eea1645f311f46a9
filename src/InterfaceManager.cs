/*
 * Runs the in-game HUD and windows. Each frame it recomputes the run distance, publishes it for
 * GameManager, raises the best distance, and refreshes both the HUD and game-over texts. UI
 * buttons call Buttons with a name string. Pausing and the game-over windows set
 * GameManager.Pause; closing, restart and menu go through a coroutine that waits for animations
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class InterfaceManager : MonoBehaviour {

	public Text CoinTitle,HealthTitle,DistanceTitle,BestDistanceTitle;

	[Space(10)]

	public Text RoundCoinGameOver,DistanceGameOver,BestDistanceGameOver;

	[Space(10)]

	public GameObject[]Windows;

	PlayerController pController;

	public Blur blur;

	[Space(10)]

	public Animator BlackPanel;

	public int RoundCoin;


	Admob_Runner ads;

	[Space(10)]
	public Image SoundImage;
	public Sprite[] _sSprite;

	public float publicDist;

	bool isRewarded;

	// Use this for initialization
	void Start () {
		
		Initialize();

		
	}

	// Update is called once per frame
	void Update () {
		
		TextManager();

	}


	void Initialize(){

		BlackPanel.Play("BlackPanelClose");

		pController = FindObjectOfType<PlayerController>();

		ads = FindObjectOfType<Admob_Runner>();

	}


	void TextManager(){

		// The point sits at x -10 on the player's own y, so this is purely horizontal: player x
		// 240 gives 250.
		float dist = Vector2.Distance(new Vector2(-10, pController.transform.position.y),pController.transform.position);
		publicDist = dist;
		CoinTitle.text = RoundCoin.ToString();
		HealthTitle.text = pController.Health.ToString();
		DistanceTitle.text = dist.ToString("00") + " m";
		BestDistanceTitle.text = "best: "+ GlobalData.BestDistance.ToString("00")+ " m";

		// The best distance rises live during the run, so the game-over text already shows the new
		// record.
		if(dist >= GlobalData.BestDistance){
			GlobalData.BestDistance = dist;
		}

		RoundCoinGameOver.text = RoundCoin.ToString();
		DistanceGameOver.text = dist.ToString("00")+ " m";
		BestDistanceGameOver.text = GlobalData.BestDistance.ToString("00")+ " m";

	}


	public void Buttons(string _name){
		switch (_name)
		{
		case "Pause":
			GameManager.Pause = true;
			// Windows holds pause at 0, game over at 1 and the watch-video offer at 2.
			Windows[0].SetActive(true);
			Windows[0].GetComponent<Animator>().Play("PauseOpen");
			blur.enabled = true;
			break;

		case "ClosePause":
			StartCoroutine(AllCorontine("ClosePause"));
			break;

		case "GameOver":
			ads.ShowInterstitial();

			// ShowVideoCount runs 0, 1, 2, then wraps in OpenGameOver, so the video offer replaces
			// the plain game-over screen on every third game over.
			if(GlobalData.ShowVideoCount==0){
				OpenWatchVideo();
			}else{
				OpenGameOver();
			}
			break;

		case "Restart":
			StartCoroutine(AllCorontine("Restart"));
			break;

		case "MainMenu":
			StartCoroutine(AllCorontine("MainMenu"));
			break;

		case "Sound":
			if(GlobalData.MusicOn){
				GlobalData.MusicOn=false;
				// Sprite 1 shows sound off and sprite 0 shows sound on; GameManager applies
				// MusicOn to its sources each frame.
				SoundImage.sprite = _sSprite[1];
		}else{
				GlobalData.MusicOn=true;
				SoundImage.sprite = _sSprite[0];
		}
			break;
		}
	}


	void OpenWatchVideo(){
		GameManager.Pause = true;
		Windows[2].SetActive(true);
		Windows[2].GetComponent<Animator>().Play("GameOverOpen");
		blur.enabled = true;
	}
	
	// Open GameOver
	public void OpenGameOver(){

		if(Windows[2].activeInHierarchy){
			Windows[2].SetActive(false);
		}


		GameManager.Pause = true;
		Windows[1].SetActive(true);
		Windows[1].GetComponent<Animator>().Play("GameOverOpen");
		blur.enabled = true;
		// The count only advances here, so a video offer that never reaches OpenGameOver leaves it
		// at 0.
		GlobalData.ShowVideoCount++;
		// The round's coins are added to the stored balance.
		GlobalData.Coin += RoundCoin;
		if(GlobalData.ShowVideoCount>=3){
			GlobalData.ShowVideoCount=0;
		}
		SaveData();

	}

	public void RewardedVideo(){
			if(!isRewarded){
			// Doubling happens before OpenGameOver adds RoundCoin to the balance. isRewarded
			// limits this to once per scene.
			RoundCoin = RoundCoin *2;
			OpenGameOver();
			isRewarded = true;
		}
	}

	void SaveData(){

		// The distance is stored cast to int, so the fraction is dropped.
		PlayerPrefs.SetInt("BestDistance",(int)GlobalData.BestDistance);
		PlayerPrefs.SetInt("Coin",GlobalData.Coin);

	}

	IEnumerator AllCorontine(string _name){

		switch (_name)
		{
		case "ClosePause":
			blur.enabled = false;
			Windows[0].GetComponent<Animator>().Play("PauseClose");
			
			// Waits for the close animation before hiding the window and unpausing.
			yield return new WaitForSeconds(0.25f);
			
			Windows[0].SetActive(false);

			GameManager.Pause = false;
			break;
		case "Restart":
			BlackPanel.Play("BlackPanelOpen");
			yield return new WaitForSeconds(0.25f);
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			break;
		case "MainMenu":
			BlackPanel.Play("BlackPanelOpen");
			yield return new WaitForSeconds(0.25f);
			SceneManager.LoadScene("Main");
			break;

		}
		
	}

}
