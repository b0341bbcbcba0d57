/*
 * Watches this object's position every frame and, once it passes a threshold chosen by scene name,
 * stores a progress flag in PlayerPrefs and schedules the level-complete screen 0.8 seconds later.
 * Most scenes test z, scene3 tests x and scene8 needs both z and y. gmecmp freezes time, pauses
 * audio, shows the completion panel, hides steering and pause controls and requests an ad. The
 * nextN buttons undo the freeze and audio pause before loading the following scene.
 */
using UnityEngine;

public class finishScript : MonoBehaviour {
	/// <summary>
	/// Read once in Start, so each frame compares strings instead of querying the scene again.
	/// </summary>
	string levelname;
	public GameObject gamecomp;
	public GameObject steerr;
	public GameObject pausebtn;
	// Use this for initialization
	void Start () {
		levelname = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
		if (levelname == "scene1") {
			if(transform.position.z>-409)
			{
				// Each branch sets a key numbered one above the current scene, so scene1 sets
				// sahne2.
				PlayerPrefs.SetInt("sahne2",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene2") {
			if(transform.position.z>=-242)
			{
				PlayerPrefs.SetInt("sahne3",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene4") {
			if(transform.position.z>19)
			{
				PlayerPrefs.SetInt("sahne5",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene5") {
			if(transform.position.z>-820)
			{
				PlayerPrefs.SetInt("sahne6",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene6") {
			if(transform.position.z>200)
			{
				PlayerPrefs.SetInt("sahne7",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene7") {
			if(transform.position.z>1040)
			{
				PlayerPrefs.SetInt("sahne8",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene8") {
			// Scene8 needs the height check too, so passing the z mark at a lower level does not
			// finish the level.
			if(transform.position.z>440&&transform.position.y>228)
			{
				PlayerPrefs.SetInt("sahne9",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		if (levelname == "scene10") {
			// The last scene stores no flag; it only shows the completion screen.
			if(transform.position.z>4998)
			{
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if (levelname == "scene3") {
			// Scene3 finishes by moving toward negative x, not along z.
			if(transform.position.x<-220)
			{
				PlayerPrefs.SetInt("sahne4",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}
		
		if(levelname=="scene9"){
			if(transform.position.z>2655.299)
			{
				PlayerPrefs.SetInt("sahne10",1);
				PlayerPrefs.Save();
				Invoke("gmecmp", 0.8f);
			}
		}

	}


	public void gmecmp()
	{
		gamecomp.SetActive (true);
		// Time.timeScale is global and stays at 0 across scene loads until something sets it back.
		Time.timeScale = 0;
		AudioListener.pause = true;
		steerr.SetActive (false);
		pausebtn.SetActive (false);
		AdsManager.Instance.ShowInterstitial(); 
	}

	public void next2(){
		// Restores time and audio first, since gmecmp left both stopped.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene2");
		}
	public void next3(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene3");
		}
	public void next4(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene4");
		}
	public void next5(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene5");
		}
	public void next6(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene6");
		}
	public void next7(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene7");
		}
	public void next8(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene8");
		}
	public void next9(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene9");
		}
	public void next10(){
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("scene10");
		}
		
}
