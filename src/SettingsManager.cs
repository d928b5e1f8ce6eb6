/*
 * Stores the sound, music and notification toggles in PlayerPrefs as 1 for on and 0 for off. Each
 * toggle is mirrored into MiniGameManager, the soundtrack volume or the push subscription, and its
 * icon is greyed out when off. Awake seeds any missing key with 1, so a first launch starts with
 * everything on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

	public Image soundIcon;
	public Image musicIcon;
	public Image notificationIcon;

	/// <summary>
	/// The toggle methods only ever flip between 1 and 0; ChangeColorButton greys an icon only for
	/// exactly 0.
	/// </summary>
	public int enableSound;
	public int enableMusic;
	public int enableNotification;

	private void Awake() {
		if(!PlayerPrefs.HasKey("enableSound")) {
			PlayerPrefs.SetInt("enableSound",1);
		}

		if(!PlayerPrefs.HasKey("enableMusic")) {
			PlayerPrefs.SetInt("enableMusic",1);
		}

		if(!PlayerPrefs.HasKey("enableNotification")) {
			PlayerPrefs.SetInt("enableNotification",1);
		}

		enableSound = PlayerPrefs.GetInt("enableSound",1);
		enableMusic = PlayerPrefs.GetInt("enableMusic",1);
		enableNotification = PlayerPrefs.GetInt("enableNotification",1);

		MiniGameManager.enableSound = enableSound;
		MiniGameManager.enableMusic = enableMusic;

		// The music flag doubles as a volume multiplier: 1 gives the soundtrack's normal level and
		// 0 silences it.
		SoundtrackScript.ChangeVolume(enableMusic);

		ChangeColorButton();
	}

	public void EnableSounds() {
		if(enableSound == 1) {
			enableSound = 0;
		} else {
			enableSound = 1;
		} 
		ChangeColorButton();
		PlayerPrefs.SetInt("enableSound", enableSound);
		MiniGameManager.enableSound = enableSound;	
	}

	public void EnableMusic() {
    	if(enableMusic == 1)
        {
			enableMusic = 0;
        }else {
			enableMusic = 1;
		}
        ChangeColorButton();
		PlayerPrefs.SetInt("enableMusic", enableMusic);
		MiniGameManager.enableMusic = enableMusic;
		SoundtrackScript.ChangeVolume(enableMusic);
	}

	public void EnableNotification() {
		if(enableNotification == 1)
		{
			enableNotification = 0;

			// Turning notifications off also cancels any pending local notifications; turning them
			// on schedules nothing here.
			NotifyController.CancelAllNotifications();

		}else {
			enableNotification = 1;
		}
		ChangeColorButton();
		PlayerPrefs.SetInt("enableNotification", enableNotification);
		// The OneSignal push subscription is switched to match the new flag.
		OneSignal.SetSubscription(enableNotification == 1);
	}

	public void ChangeColorButton() {
		if(enableSound == 0) {
			soundIcon.color = Color.grey;
		} else {
			soundIcon.color = Color.white;
		}

		if(enableMusic == 0) {
			musicIcon.color = Color.grey;
		} else {
			musicIcon.color = Color.white;
		}

		if(enableNotification == 0) {
			notificationIcon.color = Color.grey;
		} else {
			notificationIcon.color = Color.white;
		}
	}
}
