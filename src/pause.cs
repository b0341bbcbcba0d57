using UnityEngine;

public class pause : MonoBehaviour {
	public GameObject pausepanel, pauseButton,steeringg ;  bool isPause;
	// Use this for initialization
	void Start () {isPause=false;
		pauseButton.SetActive (true);}
	
	// Update is called once per frame
	void Update () {
		// Escape toggles the pause. The two blocks test opposite values, so exactly one of them
		// runs per press.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			isPause=!isPause;	
			if(isPause)
			{
				Time.timeScale=0;
				AudioListener.pause = true;
				pausepanel.SetActive(true);
				pauseButton.SetActive (false);
				steeringg.SetActive (false);
					AdsManager.Instance.ShowInterstitial(); 
			}
			if(!isPause)
			{
				AudioListener.pause = false;
				Time.timeScale=1;
				pausepanel.SetActive(false);
				pauseButton.SetActive (true);
				steeringg.SetActive (true);}
		}
	}
	/// <summary>
	/// The on-screen pause button does the same as an Escape pause.
	/// </summary>
	public void showPasuepanel(){
		isPause=true;
		steeringg.SetActive (false);
		Time.timeScale=0;
		AudioListener.pause = true;
		pauseButton.SetActive (false);
		pausepanel.SetActive(true);
		print ("Game pause ads");
		AdsManager.Instance.ShowInterstitial(); 
	}
	//this the restart button fuction
	public void restartButton()
	{
		// Time is restored before the reload so the scene does not start frozen.
		Time.timeScale=1;
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	//this the resume buuton fcuntion
	public void resumeButton()
	{
		isPause=false;
		Time.timeScale=1;
		steeringg.SetActive (true);
		AudioListener.pause = false;
		pausepanel.SetActive(false);
		pauseButton.SetActive (true);
	}
	
	//this goes back to the main menu
	public void manuButton()
	{
		AudioListener.pause = false;
		Application.LoadLevel("mainmenu");
	}
}
