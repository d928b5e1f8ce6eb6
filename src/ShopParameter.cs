/*
 * Hides a set of parameter icons while the shop, mini-games menu or settings menu is open. It also
 * fires an "Increase" animator trigger for each parameter that rose since the previous physics
 * step. While sleeping, the energy animator is also triggered every three seconds, whether or not
 * energy changed. Start takes the first snapshot of each value, and every FixedUpdate compares
 * against it and then refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopParameter : MonoBehaviour {

	public GameObject Shop;
	public GameObject miniGamesMenu;
	public GameObject settingsMenu;

	public Image[] Icons;

	public Animator moodAnimator;
	public Animator healthAnimator;
	public Animator energyAnimator;
	public Animator satietyAnimator;
	public Animator hygieneAnimator;

	private float currentMood;
	private float currentHealth;
	private float currentEnergy;
	private float currentSatiety;
	private float currentHygiene;

	private float timer;

	private void Start() {
		currentMood = ParameterManager.Mood;
		currentHealth = ParameterManager.Health;
		currentEnergy = ParameterManager.Energy;
		currentSatiety = ParameterManager.Satiety;
		currentHygiene = ParameterManager.Hygiene;
	}

	private void FixedUpdate () {
		// ShopIn and ShopOut run on every step, so the icon alpha is reapplied continuously rather
		// than only when a menu opens or closes.
		if(Shop.activeSelf || miniGamesMenu.activeSelf || settingsMenu.activeSelf) {
			ShopIn();
		} else {
			ShopOut();
		}

		AnimateIncreasing(moodAnimator, currentMood, ParameterManager.Mood, 1.0f);
		AnimateIncreasing(healthAnimator, currentHealth, ParameterManager.Health, 1.0f);
		AnimateIncreasing(energyAnimator, currentEnergy, ParameterManager.Energy, 1.0f);
		AnimateIncreasing(satietyAnimator, currentSatiety, ParameterManager.Satiety, 1.0f);
		// Hygiene uses a smaller threshold. Example: a rise from 40 to 40.5 triggers the hygiene
		// animator, but the same rise in mood triggers nothing, since the others need 1.0.
		AnimateIncreasing(hygieneAnimator, currentHygiene, ParameterManager.Hygiene, 0.5f);

		// Snapshots are refreshed every step, so a rise spread over several steps, each below the
		// threshold, never triggers.
		currentMood = ParameterManager.Mood;
		currentHealth = ParameterManager.Health;
		currentEnergy = ParameterManager.Energy;
		currentSatiety = ParameterManager.Satiety;
		currentHygiene = ParameterManager.Hygiene;

		timer += Time.deltaTime;

		if(ParameterManager.Sleep && timer >= 3) {
			energyAnimator.SetTrigger("Increase");
			timer = 0;
		}
	}

	public void ShopIn() {
		foreach(Image image in Icons) {
			// Only alpha changes and RGB is kept; alpha 0 makes each icon fully transparent.
			image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
		}
	}

	public void ShopOut() {
		foreach(Image image in Icons) {
			image.color = new Color(image.color.r, image.color.g, image.color.b, 255);
		}
	}

	public void AnimateIncreasing(Animator anim, float currentParam, float increaseParam, float increaseDelta) {

		// Triggers only when the new value is at least increaseDelta above the snapshot; decreases
		// and smaller rises are ignored. A null animator still produces the log lines but no
		// trigger.
		if(increaseParam >= currentParam + increaseDelta ) {

			Debug.Log("increaseParam: " + increaseParam.ToString());
			Debug.Log("currentParam: " + currentParam.ToString());

			if(anim != null) {
				anim.SetTrigger("Increase");
			}
		}
	}
}
