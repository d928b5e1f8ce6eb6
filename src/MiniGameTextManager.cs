/*
 * Copies localized strings from MiniGameManager's static lists into whichever text fields are
 * assigned, each time the object is enabled, so the texts follow the lists as they stand at that
 * moment.
 */
using UnityEngine;

public class MiniGameTextManager : MonoBehaviour
{
    public UnityEngine.UI.Text roomTitle, gameOverTitle;
    public UnityEngine.UI.Text fruitJumpingDescription, colorJumpingDescription, swingJumpingDescription;
    public UnityEngine.UI.Text snowHopperDescription, zigZagDescription, pipesAnimalsDescription;
    public UnityEngine.UI.Text recordText, coinsText, scoreText;
    public UnityEngine.UI.Text withoutAdv, disableAdv;
    public UnityEngine.UI.Text[] fruitJumpingText;

    void OnEnable()
    {
        if (roomTitle != null)
        {
            // The room and game-over titles both use entry 0 of miniGameText.
            roomTitle.text = MiniGameManager.miniGameText[0];
        }

        if (gameOverTitle != null)
        {
            gameOverTitle.text = MiniGameManager.miniGameText[0];
        }

        if (fruitJumpingDescription != null)
        {
            // Descriptions map by fixed index, from 0 for fruit jumping to 5 for pipes animals, so
            // the list order must match.
            fruitJumpingDescription.text = MiniGameManager.miniGameDescriptions[0];
        }

        if (colorJumpingDescription != null)
        {
            colorJumpingDescription.text = MiniGameManager.miniGameDescriptions[1];
        }

        if (swingJumpingDescription != null)
        {
            swingJumpingDescription.text = MiniGameManager.miniGameDescriptions[2];
        }

        if (snowHopperDescription != null)
        {
            snowHopperDescription.text = MiniGameManager.miniGameDescriptions[3];
        }

        if (zigZagDescription != null)
        {
            zigZagDescription.text = MiniGameManager.miniGameDescriptions[4];
        }

        if (pipesAnimalsDescription != null)
        {
            pipesAnimalsDescription.text = MiniGameManager.miniGameDescriptions[5];
        }

        // Entries 1 to 5 of miniGameText hold the record, coins and score labels and the two
        // advertising labels, in that order.
        if (recordText != null)
        {
            recordText.text = MiniGameManager.miniGameText[1];
        }

        if (coinsText != null)
        {
            coinsText.text = MiniGameManager.miniGameText[2];
        }

        if (scoreText != null)
        {
            scoreText.text = MiniGameManager.miniGameText[3];
        }

        if (withoutAdv != null)
        {
            withoutAdv.text = MiniGameManager.miniGameText[4];
        }

        if (disableAdv != null)
        {
            disableAdv.text = MiniGameManager.miniGameText[5];
        }

        // Each array slot takes the list entry at the same index, so the list needs at least as
        // many entries as the array, and every slot must be assigned.
        if (fruitJumpingText != null)
        {
            for (int i = 0; i < fruitJumpingText.Length; i++)
            {
                fruitJumpingText[i].text = MiniGameManager.fruitJumpingText[i];
            }
        }
    }
}
