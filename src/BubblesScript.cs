/*
 * Drives one drifting bubble sprite. Start picks a random size, opacity and drift velocity, and
 * schedules destruction after 15 seconds. Update picks a new drift whenever the accumulated timer
 * passes a random interval, then moves the bubble. While it is in a trigger contact with another
 * 2D collider, it fades and raises ParameterManager.Hygiene. It destroys itself once fully
 * transparent, and on destruction it lowers the shared BubblesMaker.bubblesCounter.
 */
using UnityEngine;

public class BubblesScript : MonoBehaviour
{
    public SpriteRenderer bubbleSprite;

    private float bubblesUpSpeed;
    private float bubblesRightSpeed;

    public float timer;
    public float minTimer;
    public float maxTimer;

    public float minTransparence;
    public float maxTransparence;

    private float randomTime;

    public float maxScale = 100f;
    public float minScale = 50f;

    public float bubblesUpSpeedRandom = 0.01f;
    public float bubblesRightSpeedRandom = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        var scale = Random.Range(minScale, maxScale);

        gameObject.transform.localScale = new Vector3(scale, scale, scale);

        // Both speeds are symmetric around zero, so a bubble can drift down or left as well as up
        // or right. With the 0.01 default, each lies between -0.01 and 0.01 units per second.
        bubblesUpSpeed = Random.Range(-bubblesUpSpeedRandom, bubblesUpSpeedRandom);
        bubblesRightSpeed = Random.Range(-bubblesRightSpeedRandom, bubblesRightSpeedRandom);

        // The interval is picked once here, so every new drift chosen in Update waits this same
        // span.
        randomTime = Random.Range(minTimer, maxTimer);

        var bubblesTransparence = Random.Range(minTransparence, maxTransparence);

        bubbleSprite.color = new Color(
            bubbleSprite.color.r,
            bubbleSprite.color.g,
            bubbleSprite.color.b,
            bubblesTransparence);

        Destroy(gameObject, 15);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > randomTime)
        {
            bubblesUpSpeed = Random.Range(-bubblesUpSpeedRandom, bubblesUpSpeedRandom);
            bubblesRightSpeed = Random.Range(-bubblesRightSpeedRandom, bubblesRightSpeedRandom);

            timer = 0;
        }

        // Both components are scaled by deltaTime, so the drift speed does not depend on frame
        // rate.
        transform.Translate(transform.right * bubblesRightSpeed * Time.deltaTime + transform.up * bubblesUpSpeed * Time.deltaTime);

        // Alpha only falls in OnTriggerStay2D. Once it reaches zero or below, the bubble is
        // removed before its 15-second lifetime ends.
        if (bubbleSprite.color.a <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Each stay callback removes 0.03 alpha, so a bubble starting at alpha 0.6 vanishes after
        // 20 calls. Hygiene gains deltaTime times 1.5 per call, e.g. 0.03 for a 0.02 s step.
        bubbleSprite.color = new Color(
            bubbleSprite.color.r,
            bubbleSprite.color.g,
            bubbleSprite.color.b,
            bubbleSprite.color.a - 0.03f);

        ParameterManager.Hygiene += Time.deltaTime * 1.5f;
    }

    private void OnDestroy()
    {
        // This runs on both the timed and the faded destruction paths, so the counter drops once
        // per bubble.
        BubblesMaker.bubblesCounter--;
    }
}
