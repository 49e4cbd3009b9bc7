// Where the match asks for an interstitial ad: Banners shows it only in the lite edition.
public class InterstialManager {

	public enum KeyPoint { RESUME, PLAY, EXIT }

	public static void showInterstitial(KeyPoint point){
		Banners.showInterstitial(point.ToString());
	}
}
