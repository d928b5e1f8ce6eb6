/*
 * Plays one-shot interface clips at this object's position, each only when the shared
 * MiniGameManager.enableSound flag equals 1; any other value silences them.
 */
using UnityEngine;

public class LocalSounds : MonoBehaviour
{
    public AudioClip iconTouchSound0;
    public AudioClip arrowScrollingSound0;
    public AudioClip collectCoinsSound0;
    public AudioClip backButtonSound0;

    /// <summary>
    /// Unlike MainSoundManager's static methods, these use clips assigned on this component and do
    /// not depend on MainSoundManager.Start having run.
    /// </summary>
    public void MakeLocalIconSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(iconTouchSound0, transform.position);
        }
    }
    public void MakeLocalArrowSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(arrowScrollingSound0, transform.position);
        }
    }
    public void MakeLocalCoinSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(collectCoinsSound0, transform.position);
        }
    }

    public void MakeLocalBackSound()
    {
        if (MiniGameManager.enableSound == 1)
        {
            AudioSource.PlayClipAtPoint(backButtonSound0, transform.position);
        }
    }
}
