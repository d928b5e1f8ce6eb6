/*
 * Zeros the shared session coins and scores whenever this object is disabled.
 */
using UnityEngine;

public class ScoresRestarter : MonoBehaviour {

	public ScoresRestarter ()
	{
		
	}
	
	private void OnDisable() {
		ScoresObserver.coins = 0;
		ScoresObserver.scores = 0;
	}
}
