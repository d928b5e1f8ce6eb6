/*
 * Switches the room view through an Animator and remembers the current room in the "lastRoom"
 * preference, keeping it in the range 1 to 5 with wrap-around. NextRoom and BackRoom step the
 * room, ChangeRoom jumps to one, and Update blocks both steps while a step transition is pending.
 * The screen is locked to portrait, and the sleep state is passed to MainSoundManager on start and
 * on enable.
 */
using UnityEngine;

public class NavigationRoom : MonoBehaviour
{
    public Animator roomAnimator;
    private int lastRoom;
    private bool Trigger;

    private void Awake()
    {
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.Portrait;
        // With no saved value the view opens on room 3.
        lastRoom = PlayerPrefs.GetInt("lastRoom", 3);
    }
    private void Start()
    {
        MainSoundManager.sleepSoudActive = ParameterManager.Sleep;
    }

    private void Update()
    {
        // Reading a trigger with GetBool returns true from SetTrigger until the animator consumes
        // it, so Trigger stays false for the whole of a pending step and repeated taps cannot
        // stack steps.
        if(!roomAnimator.GetBool("NextRoom") && !roomAnimator.GetBool("BackRoom"))
        {
            Trigger = true;
        }
        else
        {
            Trigger = false;
        }
    }

    public void NextRoom()
    {
        if (gameObject.activeInHierarchy && Trigger)
        {
            roomAnimator.SetTrigger("NextRoom");
            lastRoom++;
            // Stepping forward from 5 gives 6, which wraps to 1.
            if (lastRoom >= 6)
            {
                lastRoom = 1;
            }
            PlayerPrefs.SetInt("lastRoom", lastRoom);
            MainSoundManager.MakeArrowSound();
        }

    }

    public void BackRoom()
    {
        if (gameObject.activeInHierarchy && Trigger)
        {
            roomAnimator.SetTrigger("BackRoom");
            lastRoom--;
            // Stepping back from 1 gives 0, which wraps to 5.
            if (lastRoom <= 0)
            {
                lastRoom = 5;
            }
            PlayerPrefs.SetInt("lastRoom", lastRoom);
            MainSoundManager.MakeArrowSound();
        }

    }

    private void OnEnable()
    {
        // Pushes the saved room to the animator each time the object becomes active, so the view
        // matches the preference.
        roomAnimator.SetInteger("NumberRoom", lastRoom);
        MainSoundManager.MakeSleepingSound(ParameterManager.Sleep);
    }

    public void ChangeRoom(int room)
    {
        if (gameObject.activeInHierarchy)
        {
            // Choosing the room already shown plays no transition and saves nothing, but the touch
            // sound still plays.
            if (room != lastRoom)
            {
                lastRoom = room;
                roomAnimator.SetInteger("NumberRoom", lastRoom);
                roomAnimator.SetTrigger("ChangeRoom");
                PlayerPrefs.SetInt("lastRoom", lastRoom);
            }
            MainSoundManager.MakeIconTouchSound();
        }

    }


    public void SleepClick(bool sleep)
    {
        ParameterManager.Sleep = sleep;
        MainSoundManager.MakeSleepingSound(sleep);
    }
}
