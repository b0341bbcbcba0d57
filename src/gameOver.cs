/*
 * Ends the run when this object hits one named engel: it freezes time, pauses audio, hides
 * controls and requests an ad, and restrt and menu undo the freeze.
 */
using UnityEngine;

public class gameOver : MonoBehaviour {
public GameObject gameover;
public GameObject steerr;
public GameObject pausebtn;
void Start () {
	
}

void Update () {

}
void OnCollisionEnter(Collision col){
	if(col.gameObject.name=="engel")
	{
		gameover.SetActive(true);
		AudioListener.pause = true;
		pausebtn.SetActive(false);
		Time.timeScale=0;
		steerr.SetActive(false);
		AdsManager.Instance.ShowInterstitial(); 
	}
}
public void restrt()
{
	Time.timeScale=1;
		AudioListener.pause = false;
	Application.LoadLevel(Application.loadedLevel);
}
public void menu()
{
	Time.timeScale=1;
		AudioListener.pause = false;
	Application.LoadLevel("mainMenu");
}
}
