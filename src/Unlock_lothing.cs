using UnityEngine;

[System.Serializable]
public class Сlothing
{
	public GameObject IconClothing;
	public int OpenLevel;
}

[System.Serializable]
public class UnlockСlothing : MonoBehaviour 
{
	public GameObject newElementText;
	public Сlothing[] AllClothing;
	private void OnEnable() 
	{
		// Only items unlocked at exactly the current level are shown; items from earlier levels
		// stay hidden.
		foreach(var CurrentСlothing in AllClothing)
		{
		    if(CurrentСlothing.OpenLevel == ParameterManager.Level) 
			{
				CurrentСlothing.IconClothing.SetActive(true);
				// The "new" label is turned on if at least one item matches and is never cleared
				// here.
				newElementText.SetActive(true);
			}
			else
			{
				CurrentСlothing.IconClothing.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every icon and the label so the next enable starts clean.
	/// </summary>
	private void OnDisable() 
	{
		foreach(var CurrentСlothing in AllClothing)
		{
			CurrentСlothing.IconClothing.SetActive(false);
		}
		newElementText.SetActive(false);
	}
}
