/*
 * Drives the main menu: on start it initializes Unity Ads, asks the "AdMob" object for a banner
 * and interstitial, hides the loading panel, springs the first bus into place and shows a Unity ad
 * once one is ready. UI buttons pass a name string to btnClickFunction, which swaps panels, opens
 * web pages or starts the Play sequence ending in the "Geraaj" scene. ButtonIndexPlayerPrefs saves
 * the current bus choice under "SelectedBus".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class UIMenuManager : MonoBehaviour
{
	public GameObject mainMenuPanel;
	public GameObject settingPanel;
	public GameObject loadingPanel;
	int index;
	public AudioSource button_Click_Sound;

	//Car_Selection
	public int btn_RightLeft_Index = 0;
	public GameObject[] Bus_Selection;
	public RectTransform center;

	bool isReady = false;

	void Awake()
	{

	}
	void Start()
	{
		isReady = false;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();
		GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		btn_RightLeft_Index = 0;


		loadingPanel.SetActive(false);

		//Car_Selection
		iTween.MoveTo(Bus_Selection[btn_RightLeft_Index].gameObject, iTween.Hash("position", new Vector3(5f, 5f, 0), "islocal", true, "time", 1, "easeType", iTween.EaseType.spring, "loopType", "once"));



		//ShowAdWhenReady
		StartCoroutine(ShowAdWhenReady());
	

	}

	/// <summary>
	/// Polls once per frame with no timeout until Unity Ads reports an ad ready, then shows it
	/// once.
	/// </summary>
	private IEnumerator ShowAdWhenReady()
	{
		while (!Advertisement.IsReady())
		{
			yield return null;
		}

		Advertisement.Show();

	}


	void Update()
	{
	}


	/// <summary>
	/// Names are matched exactly and case-sensitively; only unlisted names reach the final branch,
	/// which plays the click sound when the "sound" pref is 1.
	/// </summary>
	public void btnClickFunction(string name)  //Button Click Functions 
	{

		if (name == "Play")
		{
			StartCoroutine(PlayAds());
		}

		else if (name == "Setting")
		{
			mainMenuPanel.SetActive(false);
			settingPanel.SetActive(true);
		}
		else if (name == "Back_From_Level")
		{
			SceneManager.LoadScene("Geraaj");
		}

		else if (name == "Cross")
		{
			mainMenuPanel.SetActive(true);
			settingPanel.SetActive(false);
		}

		else if (name == "More") //url opening for other apps
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

		}

		else if (name == "Rate") //rate us
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.modern.city.bus.driving.simulator");
		}
		else if (name == "privacy") ////privacy
		{
			Application.OpenURL("http://examplestudio.example/privacy.html");
		}
		else
		{
			if (PlayerPrefs.GetInt("sound") == 1)
			{
				button_Click_Sound.Play();
			}

		}
	}


	/// <summary>
	/// The loading panel shows for 1.5 seconds before the interstitial, so the scene loads 2.5
	/// seconds after Play.
	/// </summary>
	IEnumerator PlayAds()
	{
		loadingPanel.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
		yield return new WaitForSeconds(1f);

		SceneManager.LoadScene("Geraaj");
	}


	/// <summary>
	/// Index 0–3 saves 1–4 (index 2 saves 3); any other index leaves "SelectedBus" unchanged.
	/// </summary>
	public void ButtonIndexPlayerPrefs()
	{

		if (btn_RightLeft_Index == 0)
		{
			PlayerPrefs.SetInt("SelectedBus", 1);
		}
		else if (btn_RightLeft_Index == 1)
		{
			PlayerPrefs.SetInt("SelectedBus", 2);
		}
		else if (btn_RightLeft_Index == 2)
		{
			PlayerPrefs.SetInt("SelectedBus", 3);
		}
		else if (btn_RightLeft_Index == 3)
		{
			PlayerPrefs.SetInt("SelectedBus", 4);
		}

	}




}
