using UnityEngine;

public class olta : MonoBehaviour {
	public GameObject gmeover;
	public GameObject steerr;
	public GameObject pausebtn;
	int flipped;
	// Use this for initialization
	void Start () {
	flipped = 0;
	}
	
	// Update is called once per frame
	void Update () {
	// The car counts as flipped when its up axis points below the horizon. flipped makes the ad
	// and the game over run only once.
	if(Vector3.Dot(transform.up,Vector3.up)<0 && flipped==0){
	flipped=1;
		AdsManager.Instance.ShowInterstitial();
			Invoke("gameover",0.5f);
	}
	}

	void gameover()
	{
		gmeover.SetActive(true);
		Time.timeScale=0;
		// This mutes through AudioListener.pause, which restart and menu release.
		AudioListener.pause=true;
		steerr.SetActive(false);
		pausebtn.SetActive (false);
	}
}
