using UnityEngine;

// The menu music: one object kept across scenes; a copy brought in by a scene load removes itself.
// Sound on/off is AudioListener's (MainMenu), so this only starts and stops the music.
public class MyUnitySingleton : MonoBehaviour {

	private static MyUnitySingleton instance;

	void Awake(){
		if(instance != null && instance != this){
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		playMusic();
	}

	static AudioSource music(){
		return instance != null ? instance.GetComponent<AudioSource>() : null;
	}

	public static void pauseMusic(){
		AudioSource a = music();
		if(a != null) a.Pause();
	}

	public static void playMusic(){
		AudioSource a = music();
		if(a != null && !a.isPlaying) a.Play();
	}
}
