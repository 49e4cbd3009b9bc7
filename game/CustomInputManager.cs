/*
 * Keeps one persistent input object that watches for a joystick being unplugged and then shows a
 * red warning label for four seconds. Its static helpers read per-joystick axes and buttons by
 * building input names from a prefix, the joystick number and a suffix.
 */
using UnityEngine;

public class CustomInputManager : MonoBehaviour {

	private static CustomInputManager instance;
	
	
	public static bool wasConnected = false;
	public static bool alert_showing = false;
	public static float alert_time = 0;

	
    public void Awake () {
		
        if (instance != null && instance != this){
			
            // A second copy destroys itself and returns early, so it does not reset the static
            // alert flags.
            Destroy(this.gameObject);
            return;
        }
		
        instance = this;
        DontDestroyOnLoad(this.gameObject);
		
		
		wasConnected = false;
		alert_showing = false;
	}
	
	
	// A joystick that was connected and is gone raises the alert.
	void Update () {
		// Empty names count as no device, so only a non-empty entry counts as connected.
		bool connected = System.Array.Exists(Input.GetJoystickNames(), n => n != string.Empty);
		if(wasConnected && !connected){
			alert_showing = true;
			alert_time = Time.time;
		}
		wasConnected = connected;
	}
	
	void OnGUI () {
		if(alert_showing){
			GuiStaticFunctions.default_color = Color.red;
			GuiStaticFunctions.showLabel(0, 0, Screen.width, Screen.height*0.7f, 30, LocaleManager.getLiteral("JOYSTICK DISCONNECTED"), true);
			if(Time.time - alert_time > 4){
				alert_showing = false;
			}
		}
	}
		
		
		
	public static float GetAxis (string ax, int joy) {
		
			// Sums three axes. For ax "X" and joy 1 it reads Joy1X, Joy1Xp and Horizontal; any
			// other ax uses Vertical. Each name must exist in the input settings, and the sum can
			// exceed 1 in magnitude.
			return Input.GetAxis("Joy"+joy+ax) + Input.GetAxis("Joy"+joy+ax+"p") + (Input.GetAxis(ax=="X" ? "Horizontal" : "Vertical"));
		
	}
	
	public static bool GetButton (string but, int joy) {
			
			return Input.GetButton("Joy"+joy+but);
	}
	
	
	
	

}
