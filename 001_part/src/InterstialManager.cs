// Where the match asks for an interstitial ad (created before its first show); Banners shows it only in the lite edition.
public class InterstialManager {

	public enum KeyPoint { RESUME, PLAY, EXIT }

	public static void showInterstitial(KeyPoint point){
		if(!Banners.isInterstitialReady()) Banners.setupInterstitial(point.ToString());
		Banners.showInterstitial(point.ToString());
	}
}
