/*
 * While a collider stays in this trigger, spawns bubble prefabs at random offsets around
 * soapTransform and plays alternating soaping sounds. Spawning is paced by a timer that advances
 * only through IncreaseTimer. Entering the trigger switches fox animation track 2 to the touching
 * loop, and leaving it queues the idle loop. bubblesCounter is static and this class only
 * increments it. On disable, every active BubblesScript object is destroyed.
 */
using Spine.Unity;
using UnityEngine;


public class BubblesMaker : MonoBehaviour
{
    public float spawnTimer = 1;
    public int bubblesMaxCount = 30;
    public SkeletonAnimation foksAnimation;
    public Transform soapTransform;
    public Transform roomTransform;
    public GameObject bubblePref;
    public float randomXY;
    public static int bubblesCounter = 0;
    private float randomX;
    private float randomY;
    public float constantZ;
    private float timer;
    private int index;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Clears tracks 1 and 2 first, so the touching loop added next plays at once.
        foksAnimation.state.ClearTrack(1);
        foksAnimation.state.ClearTrack(2);
        foksAnimation.state.AddAnimation(2, "animation_fox_touching", true, 0);
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        foksAnimation.state.AddAnimation(2, "animation_fox_idle", true, 0);
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        // timer only grows through IncreaseTimer. At most bubblesMaxCount bubbles live at once.
        if (timer >= spawnTimer && bubblesCounter < bubblesMaxCount)
        {
            // The offsets fall between -randomXY and randomXY on each axis.
            randomX = Random.Range(-randomXY, randomXY);
            randomY = Random.Range(-randomXY, randomXY);
            Instantiate(bubblePref, new Vector3(soapTransform.position.x + randomX, soapTransform.position.y + randomY, constantZ), soapTransform.rotation,roomTransform);
            bubblesCounter++;
            // The timer is reset to zero rather than reduced by spawnTimer, so any extra time is
            // dropped.
            timer = 0;
            // index alternates 1, 0, 1, and so on, switching between two soaping sounds.
            index++;
            if (index > 1) index = 0;
            MainSoundManager.MakeSoapingSound(index);
        }
    }

    public void IncreaseTimer(float increase)
    {
        timer += increase;
    }

    private void OnDisable()
    {
        // FindObjectsOfType returns only active objects, including bubbles that other makers
        // spawned.
        foreach (var item in FindObjectsOfType<BubblesScript>())
        {
            Destroy(item.gameObject);
        }
    }
}
