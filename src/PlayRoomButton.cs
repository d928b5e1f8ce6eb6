/*
 * Handles the play-room button. Tired or neglected pets refuse to play and flash the indicator
 * that needs attention, and otherwise the main room is swapped for the mini-game menu.
 */
using UnityEngine;
using Spine.Unity;

public class PlayRoomButton : MonoBehaviour
{
    public Animator moodAnimator;
    public Animator healthAnimator;
    public Animator energyAnimator;
    public Animator satietyAnimator;
    public Animator hygieneAnimator;
    public SkeletonAnimation foksAnimation;
    public GameObject mainRoom;
    public GameObject miniGameMenu;
    public GameObject settingsButton;
    public ActiveOff activeOffObj;
    /// <summary>
    /// Counts refusals for low stats. On the third tap the menu opens anyway.
    /// </summary>
    int refuseCounter = 0;

    public void ClickPlayRoomButton()
    {
        // Low energy always refuses and does not touch refuseCounter.
        if (ParameterManager.Energy < 10)
        {
            // Clears tracks 1 and 2, then queues a single refuse animation on track 2 followed by
            // a looping idle.
            foksAnimation.state.ClearTrack(1);
            foksAnimation.state.ClearTrack(2);
            foksAnimation.state.AddAnimation(2, "animation_fox_refuse", false, 0);
            foksAnimation.state.AddAnimation(2, "animation_fox_idle", true, 0);
            energyAnimator.SetTrigger("Indicate");
        }

        else
        if (ParameterManager.Health < 10 && ParameterManager.Satiety < 10 ||
            ParameterManager.Health < 10 && ParameterManager.Hygiene < 10 ||
            ParameterManager.Satiety < 10 && ParameterManager.Hygiene < 10)
        {
            if (refuseCounter >= 2)
            {
                refuseCounter = 0;
                mainRoom.SetActive(false);
                settingsButton.SetActive(false);
                miniGameMenu.SetActive(true);
                activeOffObj.OffAll();
            }
            else
            {
                foksAnimation.state.ClearTrack(1);
                foksAnimation.state.ClearTrack(2);
                foksAnimation.state.AddAnimation(2, "animation_fox_refuse", false, 0);
                foksAnimation.state.AddAnimation(2, "animation_fox_idle", true, 0);
                // Flashes the lowest of the three stats. On a tie, health beats hygiene and
                // satiety, and hygiene beats satiety. Example: health 5, hygiene 5, satiety 8
                // flags health.
                if (ParameterManager.Health < 10 && ParameterManager.Health <= ParameterManager.Satiety && ParameterManager.Health <= ParameterManager.Hygiene)
                {
                    healthAnimator.SetTrigger("Indicate");
                }

                else
                if (ParameterManager.Hygiene < 10 && ParameterManager.Hygiene < ParameterManager.Health && ParameterManager.Hygiene <= ParameterManager.Satiety)
                {
                    hygieneAnimator.SetTrigger("Indicate");
                }

                else
                if (ParameterManager.Satiety < 10 && ParameterManager.Satiety < ParameterManager.Health && ParameterManager.Satiety < ParameterManager.Hygiene)
                {
                    satietyAnimator.SetTrigger("Indicate");
                }
                refuseCounter += 1;
            }
        }

        else
        {
            // Opening normally also resets refuseCounter, so the next run of low-stat taps starts
            // from zero.
            mainRoom.SetActive(false);
            settingsButton.SetActive(false);
            miniGameMenu.SetActive(true);
            activeOffObj.OffAll();
            refuseCounter = 0;
        }
    }
}
