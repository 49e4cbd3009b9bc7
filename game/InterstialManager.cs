// Where the match asks for an interstitial ad: created before its first show, only where Banners shows one (the lite
// edition, ads not removed).
public class InterstialManager {

	public enum KeyPoint { RESUME, PLAY, EXIT }

	public static void showInterstitial(KeyPoint point){
		if(mobileIntegration.isLite && !mobileIntegration.adsRemoved && !Banners.isInterstitialReady()) Banners.setupInterstitial(point.ToString());
		Banners.showInterstitial(point.ToString());
	}
}
