/*
 * Feeds the pet the food that this object represents, looked up by gameObject.name in the
 * DataSaver stock and in the ParameterManager food data. Buy chooses between eating and a refusal
 * animation with a stat indicator. EatFood applies the food's stat changes, awards experience,
 * plays the chew animation and sound, and uses up one unit of stock. thisFoodCounter counts
 * repeats of this food and is reset on the other foods through FoodObserver when this one is first
 * eaten.
 */
using UnityEngine;
using Spine.Unity;

public class NumberFood : MonoBehaviour
{
    public Animator moodAnimator;
    public Animator healthAnimator;
    public Animator energyAnimator;
    private FoodObserver foodObserver;
    /// <summary>
    /// Static, so the count is shared by all foods.
    /// </summary>
    private static int counter = 1;// 吃了几个一摸一样的食物
    public int thisFoodCounter;
    /// <summary>
    /// Kept per food object, so refusals of different foods are counted separately.
    /// </summary>
    private int refuseCounter;

    public void Buy()
    {
        // Eats only while this food has been eaten fewer than 4 times in a row and Mood is above
        // 20, Health above 10 and Energy above 10.
        if (thisFoodCounter < 4 && ParameterManager.Mood > 20 && ParameterManager.Health > 10 && ParameterManager.Energy > 10)
        {
            EatFood();
        }
        else if (refuseCounter < 2)
        {
            // The first two refused attempts play the refusal animation; the third attempt eats
            // anyway and resets the count.
            SkeletonAnimation skeletonAnimationRefuse = GameObject.FindWithTag("foksAnimation").GetComponent<SkeletonAnimation>();
            skeletonAnimationRefuse.state.ClearTrack(1);
            skeletonAnimationRefuse.state.ClearTrack(2);
            skeletonAnimationRefuse.state.AddAnimation(2, "animation_fox_refuse", false, 0);
            skeletonAnimationRefuse.state.AddAnimation(2, "animation_fox_idle", true, 0f);
            refuseCounter++;
            // Shows one indicator, trying Health, then Energy, then Mood. Example: Health 5,
            // Energy 8, Mood 30 flashes Health.
            if (ParameterManager.Health <=10 && ParameterManager.Health <= ParameterManager.Energy && ParameterManager.Health <= ParameterManager.Mood)
            {
                healthAnimator.SetTrigger("Indicate");
            }
            else if (ParameterManager.Energy <= 10 && ParameterManager.Energy < ParameterManager.Health && ParameterManager.Energy <= ParameterManager.Mood)
            {
                energyAnimator.SetTrigger("Indicate");
            }
            else if (ParameterManager.Mood <= 20)
            {
                moodAnimator.SetTrigger("Indicate");
            }
            
        }
        else
        {
            // refuseCounter is reset even when EatFood finds no stock and eats nothing.
            EatFood();
            refuseCounter = 0;
        }

    }

    private void EatFood()
    {
        // With zero stock nothing changes.
        if (DataSaver.GetValueToInt(gameObject.name) != 0)
        {
            // Captured before the stats change, so the check below uses the pre-meal satiety.
            float satietyBefore = ParameterManager.Satiety;
            ParameterManager.Satiety += ParameterManager.HasFoodToInt(gameObject.name, "satiety");
            ParameterManager.Health += ParameterManager.HasFoodToInt(gameObject.name, "health");
            ParameterManager.Energy += ParameterManager.HasFoodToInt(gameObject.name, "energy");
            ParameterManager.Mood += ParameterManager.HasFoodToInt(gameObject.name, "mood");
            ParameterManager.Hygiene += ParameterManager.HasFoodToInt(gameObject.name, "hygiene");

           
            // Feeding once satiety is 99 or more before the meal gives experience scaled by counter,
            // and counter grows with each such meal. A normal meal resets counter to 1.
            if (satietyBefore >= 99)
            {
                ParameterManager.Experience += ParameterManager.ExperienceForAction(counter);
                counter++;
            }
            else
            {
                ParameterManager.IncreaseExperience();
                counter = 1;
            }

            //狐狸咀嚼动画
            SkeletonAnimation skeletonAnimation = GameObject.FindWithTag("foksAnimation").GetComponent<SkeletonAnimation>();
            skeletonAnimation.state.ClearTrack(1);
            skeletonAnimation.state.AddAnimation(1, "animation_fox_chew", false, 0);
            //食物声
            MainSoundManager.MakeFoksSound(2);

            

            thisFoodCounter++;
            // Only the first eat in a run resets the other foods, so a switch to a new food starts
            // their counts over.
            if (thisFoodCounter == 1)
            {
                foodObserver =  GetComponentInParent<FoodObserver>();
                ReturnDefaultValue(foodObserver.breakfastFoods);
                ReturnDefaultValue(foodObserver.dinnerFoods);
                ReturnDefaultValue(foodObserver.drinksFoods);
                ReturnDefaultValue(foodObserver.fruitFoods);
                ReturnDefaultValue(foodObserver.snackFoods);
                ReturnDefaultValue(foodObserver.sweetsFoods);
            }
            // Stock drops by one after every successful meal.
            DataSaver.Save(gameObject.name, DataSaver.GetValueToInt(gameObject.name) - 1);


        }
    }



    private void ReturnDefaultValue(GameObject[] foodObjects)
    {
        for (int i = 0; i < foodObjects.Length; i++)
        {
            // Skips this food by name so that its own count is kept.
            if (foodObjects[i].name!=gameObject.name)
            {
                foodObjects[i].GetComponent<NumberFood>().thisFoodCounter = 0;
            }
        }
    }
}
