/*
 * Fills a mini-game screen's texts. The shared level, coin total and experience bar are refreshed
 * every frame. The round's coins, score and the record for the game chosen by miniGameName are
 * read from ScoresObserver on start and each time the screen is enabled. Each text field is
 * optional and skipped when unassigned; experienceIcon is not checked. SetDoubleCoins adds a
 * second copy of the round's coins once per enable while double coins is active.
 */
using UnityEngine;

public class MiniGameMain : MonoBehaviour
{
    public UnityEngine.UI.Image experienceIcon;
    public UnityEngine.UI.Text level;
    public UnityEngine.UI.Text coinCount;
    public UnityEngine.UI.Text coins;
    public UnityEngine.UI.Text scores;
    public UnityEngine.UI.Text record;

    public MiniGameName miniGameName;
    public Animator doubleCoinsAnim;
    private bool coinWasX2;

    void Start()
    {
        // Allowing only portrait autorotation and forcing the orientation keeps the screen
        // portrait even if the device turns.
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.Portrait;

        // Image.fillAmount uses the 0 to 1 range, so a value of 0.5 fills half the icon.
        experienceIcon.fillAmount = ParameterManager.IndexExperience;

        if (level != null)
        {
            level.text = ParameterManager.Level.ToString();
        }

        if (coinCount != null)
        {
            coinCount.text = ParameterManager.Coins.ToString();
        }

        if (coins != null)
        {
            coins.text = ScoresObserver.coins.ToString();
        }

        if (scores != null)
        {
            scores.text = ScoresObserver.scores.ToString();
        }

        if (record != null)
        {
            // Only the branch matching miniGameName writes; a name not listed leaves the record
            // text unchanged.
            if (miniGameName == MiniGameName.fruitJumping)
            {
                record.text = ScoresObserver.recordFruit.ToString();
            }
            if (miniGameName == MiniGameName.colorJumping)
            {
                record.text = ScoresObserver.recordColor.ToString();
            }
            if (miniGameName == MiniGameName.swingJumping)
            {
                record.text = ScoresObserver.recordSwing.ToString();
            }
            if (miniGameName == MiniGameName.snowHopper)
            {
                record.text = ScoresObserver.recordSHopper.ToString();
            }
            if (miniGameName == MiniGameName.zigZag)
            {
                record.text = ScoresObserver.recordZigZag.ToString();
            }
            if (miniGameName == MiniGameName.pipesAnimals)
            {
                record.text = ScoresObserver.recordPipesAnimals.ToString();
            }
        }
    }

    /// <summary>
    /// Repeats the shared counters each frame so coins or experience gained on this screen show at
    /// once; round values are set only in Start and OnEnable.
    /// </summary>
    public void Update()
    {
        experienceIcon.fillAmount = ParameterManager.IndexExperience;

        if (level != null)
        {
            level.text = ParameterManager.Level.ToString();
        }

        if (coinCount != null)
        {
            coinCount.text = ParameterManager.Coins.ToString();
        }
    }

    public void OnEnable()
    {
        // Resetting here allows one doubling for each time the panel is shown.
        coinWasX2 = false;

        if (coins != null)
        {
            coins.text = ScoresObserver.coins.ToString();
        }

        if (scores != null)
        {
            scores.text = ScoresObserver.scores.ToString();
        }

        if (record != null)
        {
            if (miniGameName == MiniGameName.fruitJumping)
            {
                record.text = ScoresObserver.recordFruit.ToString();
            }
            if (miniGameName == MiniGameName.colorJumping)
            {
                record.text = ScoresObserver.recordColor.ToString();
            }
            if (miniGameName == MiniGameName.swingJumping)
            {
                record.text = ScoresObserver.recordSwing.ToString();
            }
            if (miniGameName == MiniGameName.snowHopper)
            {
                record.text = ScoresObserver.recordSHopper.ToString();
            }
            if (miniGameName == MiniGameName.zigZag)
            {
                record.text = ScoresObserver.recordZigZag.ToString();
            }
            if (miniGameName == MiniGameName.pipesAnimals)
            {
                record.text = ScoresObserver.recordPipesAnimals.ToString();
            }
        }

        // Plays the x2 animation only while the double-coins period is active and an animator is
        // assigned.
        if(MiniGameManager.doubleGame && doubleCoinsAnim != null)
        {
            doubleCoinsAnim.SetTrigger("x2");
        }
    }

    public void SetDoubleCoins()
    {
        if(!coinWasX2)
        {
            if(coins != null)
            {
                if(MiniGameManager.doubleGame)
                {
                    // Shows the doubled amount but adds only one more copy of the round coins: 40
                    // coins shows 80 and adds 40 to the total.
                    coins.text = (ScoresObserver.coins * 2).ToString();

                    MiniGameManager.ChangeCommonCoins(ScoresObserver.coins);
                    // Blocks repeated calls from adding the bonus again before the next OnEnable.
                    coinWasX2 = true;
                }
            }
        }
    }
}
