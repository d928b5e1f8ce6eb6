/*
 * Reacts to the fox being touched. A press clears animation tracks 1 and 2 and loops the touching
 * animation on track 2, and release queues the idle loop. Holding and dragging raises mood through
 * MiniGameManager once per accumulated second. A trigger tagged washing entering or leaving plays
 * the same touching and idle animations.
 */
using Spine.Unity;
using UnityEngine;

public class ClickFox : MonoBehaviour
{
    public SkeletonAnimation foksAnimation;

    private float timer;

    private void OnMouseDown()
    {
        // Both tracks are cleared first, so the touching loop starts at once instead of waiting
        // behind earlier queued entries.
        foksAnimation.state.ClearTrack(1);
        foksAnimation.state.ClearTrack(2);

        foksAnimation.state.AddAnimation(2, "animation_fox_touching", true, 0);

        // The fox sound plays only while the fox is not asleep.
        if (!ParameterManager.Sleep)
        {
            MainSoundManager.MakeFoksSound(3);
        }
    }

    private void OnMouseUp()
    {
        foksAnimation.state.AddAnimation(2, "animation_fox_idle", true, 0);
    }

    private void OnMouseDrag()
    {
        // The timer is never reset on release, so partial seconds from one drag count toward the
        // next.
        timer += Time.deltaTime;
        if(timer >= 1)
        {
            timer = 0;

            MiniGameManager.CaressPetChangeMood(1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "washing")
        {
            foksAnimation.state.ClearTrack(1);
            foksAnimation.state.ClearTrack(2);

            foksAnimation.state.AddAnimation(2, "animation_fox_touching", true, 0);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "washing")
        {
            foksAnimation.state.AddAnimation(2, "animation_fox_idle", true, 0);
        }
    }
}
