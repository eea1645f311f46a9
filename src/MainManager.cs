/*
 * Drives the main menu. Awake loads saved coins, best distance and unlocked characters into
 * GlobalData before any Start runs. Each frame the play button's sprite and the coin text follow
 * the scroller's selected character, and sound sources follow MusicOn. BuyAndPlay either buys a
 * locked character or starts the game scene with the selected one. The first start per app run
 * shows a five-second loading window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;


public class MainManager : MonoBehaviour {

	public Image PlayButtonImage;
	public Sprite[] SpritePlayButton;
	ScrollerCharaters scroller;
	Admob_Runner ads;

	public Animator BlackPanel;

	public GameObject CoinTitle;

	[Space(10)]

	public Blur blur;
	public GameObject VideoWindows;
	public GameObject LoadingWindows;

	bool isRewarded;

	public GameObject ButtonOpenADS;


	/// <summary>
	/// Price per character index; index 0 costs 0.
	/// </summary>
	int[] price ={0,1500,2500,4250};

	[Space(10)]

	public AudioListener listner;
	public AudioSource[] AllSound;

	// Use this for initialization
	void Awake () {

		LoadData();
		
	}

	void Start(){

		scroller = FindObjectOfType<ScrollerCharaters>();
		ads = FindObjectOfType<Admob_Runner>();
		InitializeLoading();
	}
	
	// Update is called once per frame
	void Update () {
		
		ButtonSpriteManager();

		TextTitle();

		if(Input.GetKeyDown(KeyCode.D)){
			PlayerPrefs.DeleteAll();
			print("Delete all data");
			
		}

		for(int c=0; c < AllSound.Length; c++){
			AllSound[c].enabled = GlobalData.MusicOn;
		}

	}

	void InitializeLoading(){


		if(GlobalData.IsFirstStart){
			StartCoroutine(AllCorontine("StartLoading"));
		}else{
			BlackPanel.Play("BlackPanelClose");
		}

	}

	void LoadData(){

		if(PlayerPrefs.HasKey("Coin")){
			GlobalData.Coin = PlayerPrefs.GetInt("Coin");
		}

		if(PlayerPrefs.HasKey("BestDistance")){
			GlobalData.BestDistance = PlayerPrefs.GetInt("BestDistance");
		}

		for(int c =0; c < GlobalData.OpenCharaters.Length; c++){
			// Keys are "OpenCharaters" plus the index, e.g. "OpenCharaters2"; a missing key keeps
			// the default.
			if(PlayerPrefs.HasKey("OpenCharaters"+c)){
				GlobalData.OpenCharaters[c] = PlayerPrefs.GetInt("OpenCharaters"+c);
			}
		}
	}

	void ButtonSpriteManager(){
		// The ternary maps a locked character (0) to case 1, which shows sprite 1, and an unlocked
		// one to case 0.
		switch (GlobalData.OpenCharaters[scroller.NumberSelectedCharater()] == 0 ? 1 : 0)
		{
		case 1:
			PlayButtonImage.sprite = SpritePlayButton[1];
			break;

		case 0:
			PlayButtonImage.sprite = SpritePlayButton[0];
			break;
		}
	}

	void TextTitle(){
		CoinTitle.transform.GetChild(0).GetComponent<Text>().text = GlobalData.Coin.ToString();
	}

	public void BuyAndPlay(){

		switch (GlobalData.OpenCharaters[scroller.NumberSelectedCharater()] == 0 ? 1 : 0)
		{
		case 1:
			// Example: 2000 coins buying index 1 leaves 500. The character is unlocked and both
			// values are saved at once; with too few coins only the coin title animation plays.
			if(GlobalData.Coin >= price[scroller.NumberSelectedCharater()]){
				GlobalData.Coin -= price[scroller.NumberSelectedCharater()];
				GlobalData.OpenCharaters[scroller.NumberSelectedCharater()] = 1;

				PlayerPrefs.SetInt("Coin",GlobalData.Coin);
				PlayerPrefs.SetInt("OpenCharaters"+scroller.NumberSelectedCharater(),GlobalData.OpenCharaters[scroller.NumberSelectedCharater()]);
			}else{
				CoinTitle.GetComponent<Animator>().Play("NoMoney");
			}
	
			break;

		case 0:
			StartCoroutine(AllCorontine("Play"));
			break;
		}
	}

	public void OtherButtons(string name){
		switch (name)
		{
		case "WatchVideo":
			blur.enabled = true;
			VideoWindows.SetActive(true);
			VideoWindows.GetComponent<Animator>().Play("PauseOpen");
			break;
		case "CloseVideoWindows":
			StartCoroutine(AllCorontine("CloseVideoWindows"));
			break;
		case "RewardedVideo":
			// isRewarded is an instance field, so the 500-coin bonus can be granted again only
			// after the menu scene reloads.
			if(!isRewarded){
				GlobalData.Coin += 500;
				PlayerPrefs.SetInt("Coin",GlobalData.Coin);
				isRewarded=true;
				ButtonOpenADS.SetActive(false);
				StartCoroutine(AllCorontine("CloseVideoWindows"));
			}
			break;
		}
	}

	IEnumerator AllCorontine(string name){

		switch (name)
		{
		case "Play":
			BlackPanel.Play("BlackPanelOpen");
			// The selected index is stored before the scene load, so the Game scene can read it
			// from CurrentPlayer.
			GlobalData.CurrentPlayer = scroller.NumberSelectedCharater();
			yield return new WaitForSeconds(0.5f);
			SceneManager.LoadScene("Game");
			break;

		case "CloseVideoWindows":
			VideoWindows.GetComponent<Animator>().Play("PauseClose");
			
			yield return new WaitForSeconds(0.25f);
			blur.enabled = false;
			VideoWindows.SetActive(false);
			break;

		case "StartLoading":
			LoadingWindows.SetActive(true);
			yield return new WaitForSeconds(5f);
			ads.ShowInterstitial();
			BlackPanel.Play("BlackPanelClose");
			LoadingWindows.SetActive(false);
			// Cleared only after the wait, so a later menu load skips straight to closing the
			// black panel.
			GlobalData.IsFirstStart = false;
			break;

		}

	}
}
