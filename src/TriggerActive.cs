/*
 * Plays the coin sound of the first LocalSounds found in the scene each time this object is
 * enabled.
 */
using UnityEngine;

public class TriggerActive : MonoBehaviour {

	public TriggerActive ()
	{
		
	}

	private void OnEnable() {
		LocalSounds localSounds = FindObjectOfType<LocalSounds>();
		localSounds.MakeLocalCoinSound();
	}

}
