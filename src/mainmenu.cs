/*
 * Runs the main menu. It applies the saved sound choice at start, toggles a quit dialog with
 * Escape, and loads the level menu or quits. The two sound buttons switch the volume between 0 and
 * 1 and save "on" or "off" under isVolume, so only the button for the current state stays visible.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour {
	public GameObject quitdialog;
	public GameObject strtbtn;
	public GameObject soundOn;
	public GameObject soundOff; 
	public GameObject morebtn;
	public AudioClip bubbleClick;
	
/// <summary>
/// True while the quit dialog is open; Escape and no both change it.
/// </summary>
bool isQuit;
// Use this for initialization
void Start () {
	isQuit=false;
	
Screen.sleepTimeout=SleepTimeout.NeverSleep;
// Time is reset here because a paused game can load this menu with time still frozen.
Time.timeScale=1;
		
	
		// If isVolume was never saved, neither branch runs, and the buttons and volume keep their
		// scene defaults.
		if(PlayerPrefs.GetString("isVolume")=="off")
		{
			soundOn.SetActive(false);
			soundOff.SetActive(true);
			AudioListener.volume = 0;
		}
		if(PlayerPrefs.GetString("isVolume")=="on")
		{
			soundOn.SetActive(true);
			soundOff.SetActive(false);
			AudioListener.volume = 1;
		}
}

// Update is called once per frame
void Update () {
	if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape toggles the quit dialog and hides the other menu buttons while it is open.
			// Closing it shows the sound button that matches the volume.
			isQuit=!isQuit;	
			if(isQuit)
			{
			 quitdialog.SetActive(true);
				strtbtn.gameObject.SetActive (false);
				soundOn.SetActive (false);
				soundOff.SetActive (false);
				morebtn.gameObject.SetActive (false);
			}
			else
			{
				quitdialog.SetActive(false);
				isQuit=false;
				strtbtn.gameObject.SetActive (true);
				// The sound button shown is chosen from the live volume, not from the saved
				// string.
				soundOn.SetActive (AudioListener.volume>0);
				soundOff.SetActive (AudioListener.volume==0);
				morebtn.gameObject.SetActive (true);
			}
		}
}
public void start()
{

Application.LoadLevel("levelMenu");
	GetComponent<AudioSource>().PlayOneShot (bubbleClick);
}
public void soundOnButtonMethod()
{



  // This button is visible while sound is on, so pressing it mutes and saves "off".
  PlayerPrefs.SetString("isVolume", "off");
	
	AudioListener.volume=0;
	soundOn.SetActive(false);
	soundOff.SetActive(true);
				GetComponent<AudioSource>().PlayOneShot (bubbleClick);
	
}
public void soundOffButtonMethod()
{

  	// The reverse of soundOnButtonMethod: it restores full volume and saves "on".
  	PlayerPrefs.SetString("isVolume", "on");
	
	AudioListener.volume =1;
GetComponent <AudioSource>().PlayOneShot (bubbleClick);
	soundOn.SetActive (true);
			soundOff.SetActive (false);
			}
public void moregames(){
	
	Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	GetComponent<AudioSource>().PlayOneShot (bubbleClick);
}
public void yes()
{
	Application.Quit();
	
}
public void no()
{
	quitdialog.SetActive(false);
	isQuit=false;
	
	strtbtn.gameObject.SetActive (true);
	soundOn.SetActive (AudioListener.volume>0);
	soundOff.SetActive (AudioListener.volume==0);
	morebtn.gameObject.SetActive (true);
}
}
