/*
 * Picks a random food or potion reward each time the object is enabled. It shows the reward's icon
 * and count, adds the count to the saved amount for that item, and passes the item name to the
 * matching observer's static fields. Food candidates are filtered by their unlock level; potions
 * are not filtered.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;

[Serializable]
public class Rewards
{
    public Sprite rewardIcon;
    public string rewardName;
}
public class RandomReward : MonoBehaviour {

	public Image rewardIcon;
	public Rewards[] foodRewards;
	public Rewards[] potionRewards;

	private List<Rewards> rewardList;

	public RewardTypes rewardType;
	public Text countText;
	private int index;

	private string rewardName;

	private void OnEnable() {
		if(rewardType == RewardTypes.food) {
			// Integer Random.Range excludes the upper bound, so count is 1 or 2.
			int count = UnityEngine.Random.Range(1,3); 
			SetRewardItem(foodRewards, count);
			FoodObserver.wasBuyed = true;
			FoodObserver.nameBuyedFood = rewardName;

		} if(rewardType == RewardTypes.potion) {
			SetRewardItem(potionRewards, 1);
			PotionObserver.wasBuyed = true;
			PotionObserver.nameBuyedPotion = rewardName;
		}
		
	}

	private void SetRewardItem(Rewards[] rewardsArray, int count) {
		rewardList = new List<Rewards>();
		for (int i = 0; i < rewardsArray.Length; i++)
		{
			if(rewardType == RewardTypes.food) {
				if(ParameterManager.HasFoodToInt(rewardsArray[i].rewardName, "levelopen") <= ParameterManager.Level) {
					rewardList.Add(rewardsArray[i]);
				}
			} else {
				rewardList.Add(rewardsArray[i]);
			}
		}
		// Range(0, Count) yields 0 to Count-1, so every candidate that passed the filter is
		// equally likely.
		index = UnityEngine.Random.Range(0,rewardList.Count);

		rewardIcon.sprite = rewardList[index].rewardIcon;
		countText.text = count.ToString();
		// Adds to the stored amount rather than overwriting it, then persists all saved data.
		DataSaver.Save(rewardList[index].rewardName, DataSaver.GetValueToInt(rewardList[index].rewardName) + count);
		DataSaver.SaveAll();
		rewardName = rewardList[index].rewardName;
		
	}
}
