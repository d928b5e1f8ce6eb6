/*
 * Keeps one soundtrack object alive across scenes and sets its AudioSource volume to the music
 * flag times 0.3. A flag of 1 gives 0.3 and 0 gives silence.
 */
using UnityEngine;

public class SoundtrackScript : MonoBehaviour {

	private static SoundtrackScript soundtrackInstance;
	public static float soundVolume;
	public static AudioSource soundSource;

	public SoundtrackScript ()
	{
		
	}

	private void Awake() {
        if(soundtrackInstance == null)
        {
            soundtrackInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

    }

	private void Start() {
		soundSource = GetComponent<AudioSource>();
		soundVolume = MiniGameManager.enableMusic;
		soundSource.volume = soundVolume * 0.3f;
	}

	public static void ChangeVolume(float volume) {
		// Calls made before Start has cached the AudioSource change nothing, not even the stored
		// volume.
		if(soundSource != null) {
			soundVolume = volume;
			soundSource.volume = soundVolume * 0.3f;
		}
	}
}
