/*
 * When enabled, shows only the clothing icons whose unlock level equals the current level, plus
 * the new-item text if any of them match. Disabling hides them all.
 */
using UnityEngine;

[System.Serializable]
public class Clothing
{
	public GameObject IconClothing;
	public int OpenLevel;
}

[System.Serializable]
public class UnlockClothing : MonoBehaviour 
{
	public GameObject newElementText;
	public Clothing[] AllClothing;
	private void OnEnable() 
	{
		foreach(var CurrentClothing in AllClothing)
		{
		    // The test is equality, not <=, so items unlocked at earlier levels stay hidden.
		    if(CurrentClothing.OpenLevel == ParameterManager.Level) 
			{
				CurrentClothing.IconClothing.SetActive(true);
				newElementText.SetActive(true);
			}
			else
			{
				CurrentClothing.IconClothing.SetActive(false);
			}
		}
	}

	private void OnDisable() 
	{
		foreach(var CurrentClothing in AllClothing)
		{
			CurrentClothing.IconClothing.SetActive(false);
		}
		newElementText.SetActive(false);
	}
}
