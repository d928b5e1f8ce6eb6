/*
 * Uses one potion named by gameObject.name when stock is left: growth potions add a share of the
 * current level's experience span, then the potion's stat values are added, experience rises,
 * stock drops by one and a sound plays.
 */
using UnityEngine;

public class NumberPotion : MonoBehaviour
{
    public void Buy()
    {
        if (DataSaver.GetValueToInt(gameObject.name) != 0)
        {
            if (gameObject.name == "GrowthBig")
            {
                // Example: MinExperience 100 and MaxExperience 300 give a span of 200, so
                // GrowthBig adds 180, GrowthMedium 100 and GrowthSmall 60.
                ParameterManager.Experience += ((ParameterManager.MaxExperience - ParameterManager.MinExperience) * 90) / 100;
            }
            if (gameObject.name == "GrowthMedium")
            {
                ParameterManager.Experience += ((ParameterManager.MaxExperience - ParameterManager.MinExperience) * 50) / 100;
            }
            if (gameObject.name == "GrowthSmall")
            {
                ParameterManager.Experience += ((ParameterManager.MaxExperience - ParameterManager.MinExperience) * 30) / 100;
            }
            ParameterManager.Satiety += ParameterManager.HasPotion(gameObject.name, "satiety");
            ParameterManager.Health += ParameterManager.HasPotion(gameObject.name, "health");
            ParameterManager.Energy += ParameterManager.HasPotion(gameObject.name, "energy");
            ParameterManager.Mood += ParameterManager.HasPotion(gameObject.name, "mood");
            ParameterManager.Hygiene += ParameterManager.HasPotion(gameObject.name, "hygiene");
            ParameterManager.IncreaseExperience();
            DataSaver.Save(gameObject.name, DataSaver.GetValueToInt(gameObject.name) - 1);
            MainSoundManager.MakePotionSound();
        }
    }
}
