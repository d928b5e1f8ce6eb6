/*
 * Emits the given number of bubble particles at once from the assigned particle system.
 */
using UnityEngine;

public class SoapingScript : MonoBehaviour {

	public ParticleSystem bubbles;

	public SoapingScript ()
	{
		
	}

	public void SoapingFox(int bubblesCount)
	{
		Debug.Log("bubble1");
		bubbles.Emit(bubblesCount);
	}
}
