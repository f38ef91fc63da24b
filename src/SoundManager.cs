using UnityEngine;

/// <summary>
/// Manages all the important sounds.
/// 
/// To Call in any script:
/// SoundManager.GetInstance();
/// SoundManager.PlayButtonSound();
/// 
/// Method must be public and static.
/// </summary>
public class SoundManager : MonoBehaviour
{
	// allow other scripts to call methods of soundManager without having to find it
	private static SoundManager instance;
	
	/// <summary>
	/// Clips are static so the static Play helpers can reach them without an instance; they are
	/// loaded in Awake, which runs as soon as the instance is created.
	/// </summary>
	private static AudioClip soundButton;
	private static AudioClip soundSeal;
	private static AudioClip[] soundWobby = new AudioClip[5];
	private static AudioClip soundCanon;
	private static AudioClip soundTarget;
	private static AudioClip soundIntro;
	private static AudioClip soundDisappointed;
	private static AudioClip soundHappy;
	
	private SoundManager()
	{
	}
	
	private static SoundManager Instance
	{
		get
		{
			// if there is still no instance of soundManager, make one
			if (instance == null)
			{
				// The manager lives on its own GameObject created on first access; it is never
				// marked to survive a scene load.
				var gameObject = new GameObject("Wobby SoundManager");
				instance = gameObject.AddComponent(typeof(SoundManager)) as SoundManager;
			}
			
			return instance;
		}
	}
	
	private void Awake()
	{
		// load all needed sounds
		soundButton = (AudioClip) Resources.Load("Sounds/button-24");
		soundSeal = (AudioClip) Resources.Load("Sounds/soundSeal_edit");
		soundCanon = (AudioClip) Resources.Load("Sounds/soundCannon");
		soundTarget = (AudioClip) Resources.Load("Sounds/soundExplosion");
		soundDisappointed = (AudioClip) Resources.Load("Sounds/soundDisappointed");
		soundHappy = (AudioClip) Resources.Load("Sounds/soundHappy");
		// The intro sound reuses a button clip file.
		soundIntro = (AudioClip) Resources.Load("Sounds/button-16");
		for(int i=1; i<=5; i++)
		{
			// Clips Wobby1 to Wobby5 fill indices 0 to 4.
			soundWobby[i-1] = (AudioClip) Resources.Load("Sounds/Wobby" + i);
		}
	}

	/// <summary>
	/// Returns the instance of this singleton.
	/// </summary>
	/// <returns> the instance of this singleton.</returns>
	public static SoundManager GetInstance()
	{
		return Instance;
	}
	
	public static AudioSource PlayButtonSound()
	{
		return Play(soundButton, 1f, 1f);
	}

	public static AudioSource PlaySealSound()
	{
		return Play(soundSeal, 1f, 1f);
	}

	public static AudioSource PlayCanonSound()
	{
		return Play(soundCanon, 1f, 1f);
	}

	public static AudioSource PlayTargetSound()
	{
		return Play(soundTarget, 1f, 1f);
	}

	public static AudioSource PlayHappySound()
	{
		return Play(soundHappy, 1f, 1f);
	}

	public static AudioSource PlayDisappointedSound()
	{
		return Play(soundDisappointed, 1f, 1f);
	}

	public static AudioSource PlayIntroSound()
	{
		return Play(soundIntro, 1f, 1f);
	}

	public static AudioSource PlayWobbySound(int id)
	{
		// id is 1-based; valid values are 1 to 5, and anything else throws an out-of-range
		// exception.
		return Play(soundWobby[id-1], 1f, 1f);
	}
	
	/// <summary>
	/// Plays a given audio clip at a given volume and pitch.
	/// </summary>
	/// <param name="clip">the audio clip to be played.</param>
	/// <param name="volume">the volume at which to play the audio clip.</param>
	/// <param name="pitch">the pitch at which to play the audio clip.</param>
	/// <returns> the source from which the audio clip is played.</returns>
	public static AudioSource Play(AudioClip clip, float volume, float pitch)
	{
		var gameObject = new GameObject("Audio: " + clip.name);
		// Placing the source at the main camera keeps a 3D clip at full loudness; a scene without
		// a MainCamera-tagged object throws here.
		gameObject.transform.position = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
		var source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		// Each call creates a new GameObject and removes it once the clip length has passed, so
		// overlapping sounds never cut each other off.
		Destroy(gameObject, clip.length);
		return source;
	}
}
