/*
 * Runs the level countdown and switches between the driving, pause, game-over and level-complete
 * screens. Update lowers timeLeft each frame and calls _GameOver once it drops below zero. The end
 * and pause handlers all freeze time, mute the music, swap carGui for a panel and show an
 * interstitial ad. OnResume undoes the pause.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameOver : MonoBehaviour
{
public GameObject carGui;
public GameObject gameOverGui;
public GameObject levelComplete;
public GameObject PauseGui;
public Text text;
public Text time;
public AudioClip horn;
public AudioSource hornsource;
public AudioSource music;
public GUISkin myskin;
 EVP.RigidbodyPause rigidbodypause;
  public float timeLeft = 300;
 public bool levelfinished;
 public ShowAds ads;
void Start () {
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
 void Update()
    {
	    if(Input.GetKeyDown(KeyCode.Escape))
        {

        Application.LoadLevel (0);

              }
        // Time.deltaTime follows Time.timeScale, so the countdown stops while the game is frozen.
        timeLeft -= Time.deltaTime;
        time.text = "Time Left " + Mathf.Round(timeLeft);
        if(timeLeft < 0 )
        {
            _GameOver("Time Over");
        }
    
     }
public void _GameOver(string messtext)
{

Time.timeScale = 0;
    music.volume = 0; 
    // Raising timeLeft to 500 keeps the below-zero check in Update false, so _GameOver is not
    // called again every frame.
    timeLeft = 500;
   text.text = string.Empty + messtext;
   carGui.SetActive (false);
	gameOverGui.SetActive (true);
    ads.ShowInterstitial();
}

public void LevelComplete(string cmessage)
{
music.volume = 0; 

Time.timeScale = 0;
    
     timeLeft = 500;
     levelfinished = true;

   text.text = string.Empty + cmessage;
   carGui.SetActive (false);
	levelComplete.SetActive (true);
    ads.ShowInterstitial();

}
public void onHornPress()
{
	horn.LoadAudioData();
		hornsource.Play();
}
public void MainMenu()
{

Application.LoadLevel (0);
ads.ShowInterstitial();
}
public void Reload()
{
   Application.LoadLevel(Application.loadedLevel);
 
}
public void RateUs()
{
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckdriving");
}

public void next()
{

// Loads the scene whose build index follows the current one.
Application.LoadLevel (Application.loadedLevel+1);
}

public void OnPause()
{

Time.timeScale = 0;
    music.volume = 0; 
   text.text="Pause";
   carGui.SetActive (false);
	PauseGui.SetActive (true);
    ads.ShowInterstitial();

}
public void OnResume()
{
    Time.timeScale = 1;
    music.volume = 1;
    text.text = string.Empty;
    carGui.SetActive(true);
	 PauseGui.SetActive (false);
}


void OnGUI()
{
}

}
