/*
 * Debug actions for buttons. They lower a pet parameter and clamp it to 0..100, cancel and send
 * local Android notifications, reset clothing prefs, force a crash and show ads. Each notification
 * ID is a base plus NotifyController.languageID: 100 mood, 200 energy with sleep true, 300 energy
 * with sleep false, 400 hygiene, 500 satiety. Each base pairs with one index (0 to 4) in the
 * localized title and text lists. The Test methods track pending notifications with static flags,
 * while the Notification methods use PlayerPrefs keys; neither set updates the other.
 */
using UnityEngine;
using Fabric.Crashlytics;

public class TestingMethods : MonoBehaviour {

	/// <summary>
	/// Static flags start false on each launch; when one is true, the matching Test method cancels
	/// that notification and clears the flag.
	/// </summary>
	public static bool haveMoodNotif = false;
	public static bool haveEnergySleepNotif = false;
	public static bool haveEnergyNoSleepNotif = false;
	public static bool haveHygieneNotif = false;
	public static bool haveSatietyNotif = false;

	public void TestMood(int decrease) {
		// Unlike the other Test methods, mood first cancels every pending notification.
		AndroidNotification.CancelAllNotifications();
		if(haveMoodNotif) {
			AndroidNotification.CancelNotification(100 + NotifyController.languageID);
			haveMoodNotif = false;
		}
		ParameterManager.Mood -= decrease;

		// Example: mood 10 with decrease 25 gives -15, clamped to 0. A negative decrease raises
		// the value, so 95 with -10 gives 105, clamped to 100.
		if(ParameterManager.Mood < 0) {
			ParameterManager.Mood = 0;
		}
		if(ParameterManager.Mood > 100) {
			ParameterManager.Mood = 100;
		}
	}
	
	/// <summary>
	/// Same clamp rule as mood, but only the hygiene notification is cancelled.
	/// </summary>
	public void TestHygiene(int decrease) {
		if(haveHygieneNotif) {
			AndroidNotification.CancelNotification(400 + NotifyController.languageID);
			haveHygieneNotif = false;
		}
		ParameterManager.Hygiene -= decrease;

		if(ParameterManager.Hygiene < 0) {
			ParameterManager.Hygiene = 0;
		}
		if(ParameterManager.Hygiene > 100) {
			ParameterManager.Hygiene = 100;
		}
	}
	
	/// <summary>
	/// Energy has two notifications, one per sleep state, and both are cancelled if flagged.
	/// </summary>
	public void TestEnergy(int decrease) {
		if(haveEnergySleepNotif) {
			AndroidNotification.CancelNotification(200 + NotifyController.languageID);
			haveEnergySleepNotif = false;
		}
		if(haveEnergyNoSleepNotif) {
			AndroidNotification.CancelNotification(300 + NotifyController.languageID);
			haveEnergyNoSleepNotif = false;
		}
		ParameterManager.Energy -= decrease;

		if(ParameterManager.Energy < 0) {
			ParameterManager.Energy = 0;
		}
		if(ParameterManager.Energy > 100) {
			ParameterManager.Energy = 100;
		}
	}

	public void TestSatiety(int decrease) {
		if(haveSatietyNotif) {
			AndroidNotification.CancelNotification(500 + NotifyController.languageID);
			haveSatietyNotif = false;
		}
		ParameterManager.Satiety -= decrease;
		
		if(ParameterManager.Satiety < 0) {
			ParameterManager.Satiety = 0;
		}
		if(ParameterManager.Satiety > 100) {
			ParameterManager.Satiety = 100;
		}
	}
	
	/// <summary>
	/// Health has no notification of its own; it cancels each of the five parameter notifications
	/// whose flag is set.
	/// </summary>
	public void TestHealth(int decrease) {
		if(haveMoodNotif) {
			AndroidNotification.CancelNotification(100 + NotifyController.languageID);
			haveMoodNotif = false;
		}
		if(haveEnergySleepNotif) {
			AndroidNotification.CancelNotification(200 + NotifyController.languageID);
			haveEnergySleepNotif = false;
		}
		if(haveEnergyNoSleepNotif) {
			AndroidNotification.CancelNotification(300 + NotifyController.languageID);
			haveEnergyNoSleepNotif = false;
		}
		if(haveHygieneNotif) {
			AndroidNotification.CancelNotification(400 + NotifyController.languageID);
			haveHygieneNotif = false;
		}
		if(haveSatietyNotif) {
			AndroidNotification.CancelNotification(500 + NotifyController.languageID);
			haveSatietyNotif = false;
		}
		ParameterManager.Health -= decrease;
		
		if(ParameterManager.Health < 0) {
			ParameterManager.Health = 0;
		}
		if(ParameterManager.Health > 100) {
			ParameterManager.Health = 100;
		}
	}
	
	/// <summary>
	/// Sets each of the four slots (glasses, scarf, ears, paws) to "none" and stores 3 for items 1
	/// through 6 of each slot.
	/// </summary>
	public void ResetAllClothes() {
		PlayerPrefs.SetString("glasses","none");
		PlayerPrefs.SetString("scarf","none");
		PlayerPrefs.SetString("ears","none");
		PlayerPrefs.SetString("paws","none");
		
		PlayerPrefs.SetInt("glasses_1",3);
		PlayerPrefs.SetInt("glasses_2",3);
		PlayerPrefs.SetInt("glasses_3",3);
		PlayerPrefs.SetInt("glasses_4",3);
		PlayerPrefs.SetInt("glasses_5",3);
		PlayerPrefs.SetInt("glasses_6",3);
		PlayerPrefs.SetInt("scarf_1",3);
		PlayerPrefs.SetInt("scarf_2",3);
		PlayerPrefs.SetInt("scarf_3",3);
		PlayerPrefs.SetInt("scarf_4",3);
		PlayerPrefs.SetInt("scarf_5",3);
		PlayerPrefs.SetInt("scarf_6",3);
		PlayerPrefs.SetInt("ears_1",3);
		PlayerPrefs.SetInt("ears_2",3);
		PlayerPrefs.SetInt("ears_3",3);
		PlayerPrefs.SetInt("ears_4",3);
		PlayerPrefs.SetInt("ears_5",3);
		PlayerPrefs.SetInt("ears_6",3);
		PlayerPrefs.SetInt("paws_1",3);
		PlayerPrefs.SetInt("paws_2",3);
		PlayerPrefs.SetInt("paws_3",3);
		PlayerPrefs.SetInt("paws_4",3);
		PlayerPrefs.SetInt("paws_5",3);
		PlayerPrefs.SetInt("paws_6",3);
	}

	/// <summary>
	/// Cancels the previous mood notification if the PlayerPrefs flag says one is pending, then
	/// sends a new one with title and text 0 and sets the flag. If the title list is empty, nothing
	/// is sent and the flag stays 0.
	/// </summary>
	public void MoodNotification() {
		if(PlayerPrefs.GetInt("haveMoodNotif") == 1) {
			AndroidNotification.CancelNotification(100 + NotifyController.languageID);
			PlayerPrefs.SetInt("haveMoodNotif", 0);
		}
		// Only the titles list is checked, so the texts list must have an entry at the same index.
		if(LanguageManager.textContainer.localNotificationTitles.Count > 0) {
			AndroidNotification.SendNotification(100 + NotifyController.languageID, 10, LanguageManager.textContainer.localNotificationTitles[0], LanguageManager.textContainer.localNotificationTexts[0],string.Empty, Color.clear);
			PlayerPrefs.SetInt("haveMoodNotif", 1);
		}
	}

	/// <summary>
	/// Cancels both energy notifications, then sends at most one: base 200 with index 1 when sleep
	/// is true, or base 300 with index 2 when false. Example: with languageID 3 and sleep false,
	/// the ID is 303.
	/// </summary>
	public void EnergyNotification(bool sleep) {
		if(PlayerPrefs.GetInt("haveEnergySleepNotif") == 1) {
			AndroidNotification.CancelNotification(200 + NotifyController.languageID);
			PlayerPrefs.SetInt("haveEnergySleepNotif", 0);
		}
		if(PlayerPrefs.GetInt("haveEnergyNoSleepNotif") == 1) {
			AndroidNotification.CancelNotification(300 + NotifyController.languageID);
			PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 0);
		}

		if(sleep == true && LanguageManager.textContainer.localNotificationTitles.Count > 1) {
			AndroidNotification.SendNotification(200 + NotifyController.languageID, 10, LanguageManager.textContainer.localNotificationTitles[1], LanguageManager.textContainer.localNotificationTexts[1],string.Empty, Color.clear);
			PlayerPrefs.SetInt("haveEnergySleepNotif", 1);
		} else if (sleep == false && LanguageManager.textContainer.localNotificationTitles.Count > 2){
			AndroidNotification.SendNotification(300 + NotifyController.languageID, 10, LanguageManager.textContainer.localNotificationTitles[2], LanguageManager.textContainer.localNotificationTexts[2],string.Empty, Color.clear);
			PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 1);
		}
	}

	/// <summary>
	/// Hygiene uses base 400 and index 3, so it needs at least four titles.
	/// </summary>
	public void HygieneNotification() {
		if(PlayerPrefs.GetInt("haveHygieneNotif") == 1) {
			AndroidNotification.CancelNotification(400 + NotifyController.languageID);
			PlayerPrefs.SetInt("haveHygieneNotif", 0);
		}
		if(LanguageManager.textContainer.localNotificationTitles.Count > 3) {
			AndroidNotification.SendNotification(400 + NotifyController.languageID, 10, LanguageManager.textContainer.localNotificationTitles[3], LanguageManager.textContainer.localNotificationTexts[3],string.Empty, Color.clear);
			PlayerPrefs.SetInt("haveHygieneNotif", 1);
		}
	}

	/// <summary>
	/// Satiety uses base 500 and index 4, so it needs at least five titles.
	/// </summary>
	public void SatietyNotification() {
		if(PlayerPrefs.GetInt("haveSatietyNotif") == 1) {
			AndroidNotification.CancelNotification(500 + NotifyController.languageID);
			PlayerPrefs.SetInt("haveSatietyNotif", 0);
		}
		if(LanguageManager.textContainer.localNotificationTitles.Count > 4) {
			AndroidNotification.SendNotification(500 + NotifyController.languageID, 10, LanguageManager.textContainer.localNotificationTitles[4], LanguageManager.textContainer.localNotificationTexts[4],string.Empty, Color.clear);
			PlayerPrefs.SetInt("haveSatietyNotif", 1);
		}
	}

	/// <summary>
	/// Deliberately crashes the app through Crashlytics.
	/// </summary>
	public void CrashMessage() {
		Crashlytics.Crash();
	}

	/// <summary>
	/// Forwards straight to AdvertisingCaller; ShowRewVideo below does the same for a rewarded
	/// video.
	/// </summary>
	public void ShowInterst() {
		AdvertisingCaller.ShowInterstitial();
	}

	public void ShowRewVideo() {
		AdvertisingCaller.ShowRewardedVideo();
	}
}
