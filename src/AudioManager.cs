/*
 * Routes the game's audio through three AudioSource components on the main camera. One looping
 * background channel plays either of two tracks, and two sound-effect channels are used in turn.
 * Other scripts reach it through the static instance, fire effects by enum value, and stop the
 * walking loop on the channel it was given. Start must run before any play call, since it fills
 * the channel fields.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so the last AudioManager to wake is the one reached.
	/// </summary>
	public static AudioManager instance ;
	public AudioClip backgroundMusic;
	public AudioClip backgroundFarm;

	public AudioClip horseWhinny;
	public AudioClip horseWalking;
	public AudioClip wait;
	public AudioClip gameOver;
	public AudioClip levelCompleted;
	public AudioClip success;
	public AudioClip coinBuy;


	
	public float backgroundMusicVolume ;
	public float soundEffectsVolume ;
	public float walkEffectsVolume ;

	
	
	private AudioSource backgroundAudio ;
	/// <summary>
	/// With two channels, a new effect only cuts off the one started two calls earlier.
	/// </summary>
	private AudioSource[] soundEffectsAudio ;
	
	private int nextSoundEffectsAudioIndex;
	/// <summary>
	/// Index of the channel that received the last walking effect; stopSoundWalking stops that
	/// channel.
	/// </summary>
	private int walkindex;
	
	// Use this for initialization
	public void Awake ()
	{
		instance = this;
	}
	
	public void Start ()
	{
		AudioSource[] audios = Camera.main.GetComponents<AudioSource>();
		
		// Needs at least three AudioSource components on the main camera: the first is background
		// and the next two are effects.
		this.backgroundAudio = audios [0];
		
		this.soundEffectsAudio = new AudioSource[2];
		this.soundEffectsAudio [0] = audios [1];
		this.soundEffectsAudio [1] = audios [2];				
		
		this.soundEffectsAudio [0].volume = Mathf.Clamp01 (this.soundEffectsVolume);
		this.soundEffectsAudio [1].volume = Mathf.Clamp01 (this.soundEffectsVolume);
	}
	
	
	public void playBackgroundMusic (bool play)
	{
		// Both background methods share one source, so starting one track replaces the other.
		this.backgroundAudio.clip = this.backgroundMusic; 
		
		this.backgroundAudio.loop = true;
		this.backgroundAudio.volume = Mathf.Clamp01 (this.backgroundMusicVolume);
		
		if (play) {
			this.backgroundAudio.Play ();
		} else {
			this.backgroundAudio.Pause ();
		}
	}
	public void playBackgroundFarm (bool play)
	{
		this.backgroundAudio.clip = this.backgroundFarm; 
		
		this.backgroundAudio.loop = true;
		this.backgroundAudio.volume = Mathf.Clamp01 (this.backgroundMusicVolume);
		
		if (play) {
			this.backgroundAudio.Play ();
		} else {
			this.backgroundAudio.Pause ();
		}
	}
	
	
	public void playSoundEffect (SoundEffects soundEffect, bool loop = false)
	{		
		// Volume is reset on every call because the walking case overrides it with
		// walkEffectsVolume.
		this.soundEffectsAudio [this.nextSoundEffectsAudioIndex].volume = Mathf.Clamp01 (this.soundEffectsVolume);
		
		AudioClip soundEffectClip = null;
		float pitch = 1.0f;
				

		// Enum values without a case leave the clip null.
		switch (soundEffect) {
		case SoundEffects.HorseWhinnyEffect:	
			soundEffectClip = this.horseWhinny;
			break;
		case SoundEffects.WaitEffect:	
			soundEffectClip = this.wait;
			break;
		case SoundEffects.GameOverSoundEffect:	
			soundEffectClip = this.gameOver;
			break;
		case SoundEffects.CoinBuyEffect:	
			soundEffectClip = this.coinBuy;
			break;
		case SoundEffects.LevelCompletedEffect:	
			soundEffectClip = this.levelCompleted;
			break;
		case SoundEffects.HorseWalkingEffect:	
				soundEffectClip = this.horseWalking;
			    walkindex = this.nextSoundEffectsAudioIndex;
				this.soundEffectsAudio [this.nextSoundEffectsAudioIndex].volume = Mathf.Clamp01 (this.walkEffectsVolume);

			break;
		case SoundEffects.SuccessEffect:	
			soundEffectClip = this.success;
			break;
		}			
		
		
		this.soundEffectsAudio[this.nextSoundEffectsAudioIndex].pitch = pitch;
		this.soundEffectsAudio[this.nextSoundEffectsAudioIndex].clip = soundEffectClip;
		this.soundEffectsAudio[this.nextSoundEffectsAudioIndex].loop = loop;
		
		this.soundEffectsAudio [this.nextSoundEffectsAudioIndex].Play();
		
		// Alternates channels 0, 1, 0, 1 and so on.
		this.nextSoundEffectsAudioIndex = (this.nextSoundEffectsAudioIndex + 1) % this.soundEffectsAudio.Length;					
	}

	public void stopSoundWalking ()
	{
		this.soundEffectsAudio [walkindex].Stop ();
	}
}
