/*
 * Whenever enabled, mirrors MiniGameManager.doubleGame onto every icon's active state.
 */
using UnityEngine;

public class DoubleGame : MonoBehaviour
{
	public GameObject[] doubleGameIcons;

	private void OnEnable()
	{
		for (int i = 0; i < doubleGameIcons.Length; i++)
		{
			doubleGameIcons[i].SetActive(MiniGameManager.doubleGame);
		}
	}
}
