/*
 * Holds session coins and scores plus per-minigame records as static fields read by other scripts.
 * The first instance survives scene loads. Later copies destroy themselves and return before
 * reading anything.
 */
using UnityEngine;

public class ScoresObserver : MonoBehaviour {

	public static int coins;
	public static int scores;

	public static int recordFruit;
	public static int recordColor;
	public static int recordSwing;
	public static int recordSHopper;
	public static int recordZigZag;
	public static int recordPipesAnimals;

	private static ScoresObserver scoresObserverInstance;

	public ScoresObserver ()
	{
		
	}

	private void Start() {
		if(scoresObserverInstance == null)
        {
            scoresObserverInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
		// A missing PlayerPrefs key reads as 0, so a game with no saved record starts at 0.
		recordFruit = PlayerPrefs.GetInt("fruitRecord");
		recordColor = PlayerPrefs.GetInt("colorRecord");
		recordSwing = PlayerPrefs.GetInt("swingRecord");
		recordSHopper = PlayerPrefs.GetInt("sHopperRecord");
		recordZigZag = PlayerPrefs.GetInt("zigZagRecord");
		recordPipesAnimals = PlayerPrefs.GetInt("pipesAnimalsRecord");
	}

}
