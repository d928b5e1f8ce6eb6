/*
 * On each enable, grants a level-up reward: a random potion or food item shown through
 * randomRewards, plus coins scaled by level, which are added, displayed and saved at once.
 */
using UnityEngine;

public class LevelUpReward : MonoBehaviour
{
    public UnityEngine.UI.Text coinsCoint;
    public RandomReward randomRewards;
    private int coinsForLevel;

    void OnEnable()
    {
        int x = UnityEngine.Random.Range(0, 100);

        // Range(0, 100) yields 0 to 99, so values 0 to 30 give a potion 31% of the time.
        if (x <= 30)
        {
            randomRewards.rewardType = RewardTypes.potion;
            randomRewards.gameObject.SetActive(true);
        }
        else
        {
            randomRewards.rewardType = RewardTypes.food;
            randomRewards.gameObject.SetActive(true);
        }

        // Level 10 gives 50 coins, 15 gives 100, 25 gives 200 and 31 gives 300.
        if (ParameterManager.Level <= 10)
        {
            coinsForLevel = 50;
        }
        else if (ParameterManager.Level > 10 && ParameterManager.Level <= 20)
        {
            coinsForLevel = 100;
        }
        else if (ParameterManager.Level > 20 && ParameterManager.Level <= 30)
        {
            coinsForLevel = 200;
        }
        else if (ParameterManager.Level > 30)
        {
            coinsForLevel = 300;
        }

        coinsCoint.text = coinsForLevel.ToString();
        ParameterManager.Coins = ParameterManager.Coins + coinsForLevel;
        DataSaver.Save("Coins", ParameterManager.Coins);
        DataSaver.SaveAll();
    }
}
