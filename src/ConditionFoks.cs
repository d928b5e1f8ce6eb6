/*
 * Serializable description of one named fox condition. It gives an inclusive 0–100 range for each
 * of health, energy, satiety, mood and hygiene, and compares those ranges with ParameterManager's
 * current values. CheckAllParameters requires every value to lie inside its range, while
 * CheckSingleParameters accepts when any one does.
 */
using UnityEngine;

[System.Serializable]
public class ConditionFoks
{
    public string name;

    public Condition condition;

    /// <summary>
    /// Range only limits the inspector slider; nothing here checks that min is at most max. A min
    /// above its max makes that parameter match nothing.
    /// </summary>
    [Range(0, 100)]
    public int minHealth;

    [Range(0, 100)]
    public int maxHealth;

    [Range(0, 100)]
    public int minEnergy;

    [Range(0, 100)]
    public int maxEnergy;

    [Range(0, 100)]
    public int minSatiety;

    [Range(0, 100)]
    public int maxSatiety;

    [Range(0, 100)]
    public int minMood;

    [Range(0, 100)]
    public int maxMood;

    [Range(0, 100)]
    public int minHygiene;

    [Range(0, 100)]
    public int maxHygiene;

    public bool CheckAllParameters() //Проверка на соответствие из предоставленных границ
    {
        // Bounds are inclusive: min 20 and max 50 accept a health of 20 or 50, but not 51.
        return (minHealth <= ParameterManager.Health && ParameterManager.Health <= maxHealth) &&
               (minEnergy <= ParameterManager.Energy && ParameterManager.Energy <= maxEnergy) &&
               (minSatiety <= ParameterManager.Satiety && ParameterManager.Satiety <= maxSatiety) &&
               (minMood <= ParameterManager.Mood && ParameterManager.Mood <= maxMood) &&
               (minHygiene <= ParameterManager.Hygiene && ParameterManager.Hygiene <= maxHygiene);
    }

    public bool CheckSingleParameters() //Проверка на попадание по одному из параметров
    {
        // One match is enough, so a parameter left at 0–100 makes this true whenever its value
        // lies in 0–100. Every parameter that should not trigger the condition needs a range its
        // value cannot reach.
        if ((minHealth <= ParameterManager.Health && ParameterManager.Health <= maxHealth) ||
           (minEnergy <= ParameterManager.Energy && ParameterManager.Energy <= maxEnergy) ||
           (minSatiety <= ParameterManager.Satiety && ParameterManager.Satiety <= maxSatiety) ||
           (minMood <= ParameterManager.Mood && ParameterManager.Mood <= maxMood) ||
           (minHygiene <= ParameterManager.Hygiene && ParameterManager.Hygiene <= maxHygiene))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
