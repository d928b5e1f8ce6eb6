/*
 * Toggles two groups of objects in opposite directions: activeObjects follow the flag,
 * unactiveObjects its inverse.
 */
using UnityEngine;

public class SleepManager : MonoBehaviour {
	public GameObject[] activeObjects; 
	public GameObject[] unactiveObjects; 


	public void AssignSleepValues(bool isActive) {
		if(isActive == true) {
			MainSoundManager.MakeSleepingSound(ParameterManager.Sleep);
		}
		foreach(GameObject obj in activeObjects) {
			obj.SetActive(isActive);
		}

		foreach(GameObject obj in unactiveObjects) {
			obj.SetActive(!isActive);
		}
	}

}
