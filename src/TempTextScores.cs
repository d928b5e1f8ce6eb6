/*
 * Each frame writes either the coin total or the mood value into a label, depending on the
 * parameter type; any other type leaves the label unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempTextScores : MonoBehaviour {

	public Text text;
	public ParameterTypes parameterType;

	public TempTextScores ()
	{
		
	}

	private void Update () {
		if(parameterType == ParameterTypes.Score)
			text.text = "Total score: " + ParameterManager.Coins.ToString();
		if(parameterType == ParameterTypes.Mood)
			text.text = "Total mood: " + ParameterManager.Mood.ToString();
		
	}
}
