/*
 * Runs the main menu: a level carousel over levels indexed by i, lock overlays cleared from saved
 * progress, an Escape quit prompt, and buttons that load scenes, show ads, share or open a store
 * page. Progress is read once in Start, and Update reapplies it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Xml.Serialization;

public class MainMenu:MonoBehaviour
{
	public GameObject vehicleselection;
	public GameObject levelselection;
	public GameObject[] locked;
	public GameObject[] levels;

	public bool l1,l2,l3;
	public int i;
	public GameObject Main_Panel;
	public GameObject mainPanel;
	public GameObject Quit_Panel;

	public int store = 2;
	public bool Check_Quit;

	public ShowAds ads;



	void Start ()
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// A missing "level1" key gives 0, replacing the initializer of 2, so no lock is cleared.
		store = PlayerPrefs.GetInt("level1");
		levels[i].SetActive(true);
		Check_Quit = true;

		Main_Panel.SetActive(true);
		mainPanel.SetActive(false);
		Quit_Panel.SetActive(false);
	}

	void Update ()
	{      
		if(Input.GetKeyDown(KeyCode.Escape) && Check_Quit)
		{
			// Cleared so repeated Escape presses do nothing until OnNoClick sets it back.
			Check_Quit = false;
			Main_Panel.SetActive(false);
			mainPanel.SetActive(false);
			Quit_Panel.SetActive(true);

			ads.ShowInterstitial();
		
		}
	
		if(store == 1){
			print("value of level1 \t" + store);
			locked[0].SetActive(false);

		}

		// Progress 2 unlocks the first two entries, and other values leave them locked.
		if(store == 2)
		{
			locked[0].SetActive(false);
			locked[1].SetActive(false);
			
		}
		
	}

	public void LoadScene()
	{
		// Scenes are offset by one, so level index 0 loads build scene 1.
		Application.LoadLevel(i+1);

	}
	public void selectLevel(){
		vehicleselection.SetActive (false);
		levelselection.SetActive (true);
		ads.ShowInterstitial();
	}
	public void nextLevel(){
		// Keeps i inside levels, then shows the new entry and hides the previous one.
		if (i < levels.Length-1) {
			i++;
			levels[i].SetActive(true);
			levels[i-1].SetActive(false);
		}
	}
	public void prevLevel(){
		if (i > 0) {
			i--;
			levels[i].SetActive(true);
			levels[i+1].SetActive(false);
		}
	}

	public void MoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");

	}
	public void OnYesClick(){
		Application.Quit();	
	}
	public void OnNoClick(){
		Check_Quit = true;
		Main_Panel.SetActive(true);
		mainPanel.SetActive(false);
		Quit_Panel.SetActive(false);
	}
	public void OnShareClick(){
		SocialNetworks.ShareURL ("Lets Drive", "https://play.google.com/store/apps/details?id=com.examplestudio.transport.truck.driving&hl=en");
		
	}
}
