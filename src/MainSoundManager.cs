/*
 * Start copies the inspector clips into static lists and stores a play position and
 * foksAudioSource in statics, so any code can then play sounds through static methods without a
 * reference. One-shot effects play through AudioSource.PlayClipAtPoint at the stored position. The
 * washing and sleeping loops and the chew and caress clips share the single mainSource, so
 * starting one replaces whatever that source played. FixedUpdate times tired and sad sounds from
 * the foksSkeleton animation and runs sleep-sound requests deferred through sleepSoudActive.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainSoundManager : MonoBehaviour
{

    public AudioClip iconTouchSound0;
    public AudioClip arrowScrollingSound0;
    public AudioClip buyingSound0;
    public AudioClip collectCoinsSound0;
    public AudioClip newLevelSound0;
    public AudioClip potionSound0;
    public AudioClip ballSound0;
    public AudioClip soapingSound0;
    public AudioClip soapingSound1;
    public AudioClip washingSound0;
    public AudioClip foksTiredSound0;
    public AudioClip foksSadSound0;
    public AudioClip foksChewSound0;
    public AudioClip foksCaressSound0;
    public AudioClip putOnClothesSound0;
    public AudioClip sleepingSound0;

    public Spine.Unity.SkeletonAnimation foksSkeleton;
    /// <summary>
    /// Static so the static play methods can reach them; those methods read entries Start added, so
    /// Start must run first.
    /// </summary>
    private static List <AudioClip> iconsSounds = new List<AudioClip>();
    private static List <AudioClip> arrowsSounds = new List<AudioClip>();
    private static List <AudioClip> buyingSounds = new List<AudioClip>();
    private static List <AudioClip> collectCoinsSounds = new List<AudioClip>();
    private static List <AudioClip> newLevelSounds = new List<AudioClip>();
    private static List <AudioClip> potionSounds = new List<AudioClip>();
    private static List <AudioClip> ballSounds = new List<AudioClip>();
    private static List <AudioClip> soapingSounds = new List<AudioClip>();
    private static List <AudioClip> washingSounds = new List<AudioClip>();
    /// <summary>
    /// Filled in Start in a fixed order: 0 tired, 1 sad, 2 chew, 3 caress; MakeFoksSound relies on
    /// these positions.
    /// </summary>
    private static List <AudioClip> foksSounds = new List<AudioClip>();
    private static List <AudioClip> putOnSounds = new List<AudioClip>();
    private static List <AudioClip> sleepingSounds = new List<AudioClip>();

    /// <summary>
    /// Set elsewhere to defer a sleep-sound change to the next FixedUpdate, which calls
    /// MakeSleepingSound and so clears it.
    /// </summary>
    public static bool sleepSoudActive = false;

    /// <summary>
    /// Seconds into a tired animation cycle; the sound fires when the timer passes startTiredSuond,
    /// and the cycle restarts at endTiredSuond.
    /// </summary>
    public float timerTiredSkeleton;
    public float startTiredSuond;
    public float endTiredSuond;

    public float timerSadSkeleton;
    public float startSadSuond;
    public float endSadSuond;

    public AudioSource foksAudioSource;
    /// <summary>
    /// Shared by every looping sound and by the chew and caress clips; it stays null until Start
    /// runs, which the sleep paths check for.
    /// </summary>
    private static AudioSource mainSource;
    public Transform sourceTransform;
	/// <summary>
	/// Captured once in Start, so later movement of sourceTransform does not change where one-shots
	/// play.
	/// </summary>
	private static Vector3 sourcePosition;

	void Start () {
		
        iconsSounds.Add(iconTouchSound0);
        arrowsSounds.Add(arrowScrollingSound0);
        buyingSounds.Add(buyingSound0);
        collectCoinsSounds.Add(collectCoinsSound0);
        newLevelSounds.Add(newLevelSound0);
        potionSounds.Add(potionSound0);
        ballSounds.Add(ballSound0);
        soapingSounds.Add(soapingSound0);
        soapingSounds.Add(soapingSound1);
        washingSounds.Add(washingSound0);
        foksSounds.Add(foksTiredSound0);
        foksSounds.Add(foksSadSound0);
        foksSounds.Add(foksChewSound0);
        foksSounds.Add(foksCaressSound0);
        putOnSounds.Add(putOnClothesSound0);
        sleepingSounds.Add(sleepingSound0);

        sourcePosition = sourceTransform.position;
        mainSource = foksAudioSource;

	}

    private void FixedUpdate()
    {
        if (foksSkeleton != null && foksSkeleton.isActiveAndEnabled)
        {
            // The animation is matched by searching the state's text form; inside FixedUpdate,
            // Time.deltaTime gives the fixed step, so the timer counts fixed-step seconds.
            if (foksSkeleton.AnimationState.ToString().Contains("animation_fox_very_tired") || foksSkeleton.AnimationState.ToString().Contains("animation_fox_tired"))
            {
                timerTiredSkeleton += Time.deltaTime;

                // With start 1.0, end 3.0 and 0.02 s steps, the timer lands in 1.00 to 1.02
                // usually once, so the sound plays once per 3 s cycle; a longer step can skip the
                // window.
                if (timerTiredSkeleton >= startTiredSuond && timerTiredSkeleton <= startTiredSuond + 0.02f)
                {
                    MakeFoksSound(0);
                }

                if (timerTiredSkeleton >= endTiredSuond)
                {
                    timerTiredSkeleton = 0;
                }
            }
            else
            {
                // Leaving the animation resets the timer, so a later tired cycle counts from zero.
                timerTiredSkeleton = 0;
            }

            // Only the very-sad animation is matched here, unlike the two tired variants above.
            if (foksSkeleton.AnimationState.ToString().Contains("animation_fox_very_sad"))
            {
                timerSadSkeleton += Time.deltaTime;

                if (timerSadSkeleton >= startSadSuond && timerSadSkeleton <= startSadSuond + 0.02f)
                {
                    MakeFoksSound(1);
                }

                if (timerSadSkeleton >= endSadSuond)
                {
                    timerSadSkeleton = 0;
                }
            }
            else
            {
                timerSadSkeleton = 0;
            }
        }

        if (mainSource != null)
        {
            if (sleepSoudActive)
            {
                MakeSleepingSound(ParameterManager.Sleep);
            }
        }
    }

    public static void MakeIconTouchSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(iconsSounds[0], sourcePosition);
        }
    }

    public static void MakeArrowSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(arrowsSounds[0],sourcePosition);
        }
    }

    public static void MakeBuyingSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
           AudioSource.PlayClipAtPoint(buyingSounds[0],sourcePosition);
        }
    }

    public static void MakeCoinsSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
           AudioSource.PlayClipAtPoint(collectCoinsSounds[0],sourcePosition);
        }
    }

    public static void MakeNewLevelSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(newLevelSounds[0],sourcePosition);
        }
    }

    public static void MakePotionSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(potionSounds[0],sourcePosition);
        }
    }

    public static void MakeBallSound()
    {
        if(MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(ballSounds[0],sourcePosition);
        }
    }

    public static void MakeSoapingSound(int index)
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(soapingSounds[index],sourcePosition);
        }
    }

    /// <summary>
    /// Uses the shared source: starting is skipped while anything plays on it, including a sleeping
    /// loop or a chew clip, and stopping halts whatever is playing.
    /// </summary>
    public static void MakeWashingSound(bool play)
    {
        if (MiniGameManager.enableSound == 1)
        {
            if (play)
            {
                if (!mainSource.isPlaying)
                {
                    mainSource.clip = washingSounds[0];
                    mainSource.loop = true;
                    mainSource.Play();
                }
            }
            else
            {
                if (mainSource.isPlaying)
                {
                    mainSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Chew and caress (2, 3) go through mainSource without looping, so they cut off a washing or
    /// sleeping loop. Tired and sad (0, 1) play as separate one-shots and overlap other sounds.
    /// Indexes at or past the list count are ignored.
    /// </summary>
    public static void MakeFoksSound(int index)
    {
        if (MiniGameManager.enableSound == 1 && index < foksSounds.Count)
        {
            if (index == 3 || index == 2)
            {
                mainSource.clip = foksSounds[index];
                mainSource.loop = false;
                mainSource.Play();
            }
            else
            {
                AudioSource.PlayClipAtPoint(foksSounds[index],sourcePosition);
            }
        }
    }

    public static void MakePutOnSound()
    {
        if(MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(putOnSounds[0],sourcePosition);
        }
    }

    /// <summary>
    /// Reads the saved enableSound preference rather than the static flag. When sound is off or
    /// unset, the source is stopped whatever play asks. Either way, the deferred flag is cleared.
    /// </summary>
    public static void MakeSleepingSound(bool play)
    {
        if (PlayerPrefs.HasKey("enableSound") && PlayerPrefs.GetInt("enableSound") == 1 && mainSource != null)
        {
            sleepSoudActive = false;

            // When play is true, a looping clip already on the source, washing included, is left
            // running rather than restarted.
            if (play)
            {
                // A one-shot chew or caress clip gives way to the loop, so the request is not lost.
                if (!mainSource.isPlaying || !mainSource.loop)
                {
                    mainSource.clip = sleepingSounds[0];
                    mainSource.loop = true;
                    mainSource.Play();
                }
            }
            else
            {
                if (mainSource.isPlaying)
                {
                    mainSource.Stop();
                }
            }
        }
        else if (mainSource != null)
        {
            sleepSoudActive = false;
            mainSource.Stop();
        }
    }
}
