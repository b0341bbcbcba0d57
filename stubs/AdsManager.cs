// Stand-in for the ads service: shows no ad, only counts the interstitials asked for.
public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();
	public int interstitials;

	public void ShowInterstitial ()
	{
		interstitials++;
	}
}
