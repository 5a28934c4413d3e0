/*
 * Central audio player that other scripts reach through the static instance to start and stop
 * background music, a separate countdown track and sound effects. Awake keeps the first instance,
 * destroys later ones and keeps the object across scene loads. Effect methods pass one or more
 * clips to randomizeSfx, which picks one at random, sets its volume and pitch, and plays it on an
 * idle source from a pool of five.
 */
using UnityEngine;


public class FxManager : MonoBehaviour {

	// Singleton
	public static FxManager instance = null;

	/// <summary>
	/// Bounds for the random pitch given to each effect, where 1 is normal speed.
	/// </summary>
	public float lowPitchRange = .95f;				
	public float hiPitchRange = 1.05f;				

	public AudioSource fxSource;
	public AudioSource bgSource;
	/// <summary>
	/// The countdown plays on its own source, so it can overlay the music on bgSource.
	/// </summary>
	public AudioSource bgSource_countdown;

	public AudioSource fxSource01;
	public AudioSource fxSource02;
	public AudioSource fxSource03;
	public AudioSource fxSource04;
	                 
	public AudioClip bg_introEnding;
	public AudioClip bg_fighting_normal;
	public AudioClip bg_fighting_daemon;
	                 
	public AudioClip fx_attack_01;
	public AudioClip fx_attack_02;
	public AudioClip fx_attack_03;
	public AudioClip fx_attack_04;
	public AudioClip fx_fire_attack;
	public AudioClip fx_die_scream_01;
	public AudioClip fx_die_scream_02;
	public AudioClip fx_die_scream_03;
	public AudioClip fx_die_scream_04;
	public AudioClip fx_die_scream_05;
	public AudioClip fx_die_scream_06;
	public AudioClip fx_die_scream_07;
	public AudioClip fx_countdown;
	public AudioClip fx_fall;
	public AudioClip fx_jump;
	public AudioClip fx_potion;
	public AudioClip fx_speel;
	public AudioClip fx_powerup_01;
	public AudioClip fx_powerup_02;
	public AudioClip fx_powerup_03;
	public AudioClip fx_powerup_04;
	public AudioClip fx_witch_laugh_01;
	public AudioClip fx_witch_laugh_02;


	// Awake is always called before any Start functions
	void Awake()
	{
		Debug.Log("awake fx manager!");
		//Check if instance already exists
		if (instance == null)
			
			//if not, set instance to this
			instance = this;
		//If instance already exists and it's not this:
		else if (instance != this)
			
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an FxManager.
			Destroy(gameObject);  
		
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
	}

	public void playBgMusic (AudioClip clip) 
	{
		bgSource.clip = clip;
		bgSource.Play();
	}
	
	void playBgCountDown(){

		bgSource_countdown.clip = fx_countdown;
		bgSource_countdown.Play();
	}

	void stopBgCountDown(){

		if(bgSource_countdown.isPlaying)
			bgSource_countdown.Stop();
	}

	void stopMusic()
	{
		if(bgSource.isPlaying)
			bgSource.Stop();
	}
	
	/// <summary>
	/// Plays on fxSource directly, keeping whatever volume and pitch randomizeSfx last set on it.
	/// </summary>
	public void playSingle (AudioClip clip) 
	{
		fxSource.clip = clip;
		fxSource.Play ();
	}
	
	public void randomizeSfx (params AudioClip[] clips)
	{
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to clips.Length
		// - 1. An empty array makes the clips[randomIndex] lookup throw.
		int randomIndex = Random.Range(0, clips.Length);
		float randomPitch = Random.Range(lowPitchRange, hiPitchRange);

		AudioSource audioSource = getFxSource ();

		// Volume is set on every call, so a quieter setting never lingers on a reused source.
		// Scream 04 plays at 0.2, screams 05 and 06 at 0.5, and everything else at full volume.
		if(clips[randomIndex] == fx_die_scream_04)
		{
			audioSource.volume = 0.2f;
		}
		else if(clips[randomIndex] == fx_die_scream_06 ||clips[randomIndex] == fx_die_scream_05)
		{
			audioSource.volume = 0.5f;
		}
		else
		{
			audioSource.volume = 1f;
		}
		audioSource.pitch = randomPitch;
		audioSource.clip = clips[randomIndex];
		audioSource.Play ();
	}

	/// <summary>
	/// Returns the first idle source in the fixed order fxSource, then 01 through 04. When all five
	/// are busy it falls back to fxSource, and the new clip cuts off the one playing there.
	/// </summary>
	AudioSource getFxSource()
	{

		AudioSource returnSource;

		if(!fxSource.isPlaying)
		{
			returnSource = fxSource;
		}
		else if(!fxSource01.isPlaying)
		{
			returnSource = fxSource01;
		}
		else if(!fxSource02.isPlaying)
		{
			returnSource = fxSource02;
		}
		else if(!fxSource03.isPlaying)
		{
			returnSource = fxSource03;
		}
		else if(!fxSource04.isPlaying)
		{
			returnSource = fxSource04;
		}
		else
		{
			returnSource = fxSource;
		}

		return returnSource;
	}

	public void soundBgIntroEnding(){

		playBgMusic(bg_introEnding);
	}	
	
	public void soundBgNormalFight(){

		playBgMusic(bg_fighting_normal);
	}	
	
	public void soundBgFastFight(){
		
		playBgMusic(bg_fighting_daemon);
	}	
	
	public void soundBgPlayCountDown(){
		
		playBgCountDown();
	}	
	
	public void soundBgStopCountDown(){
		
		stopBgCountDown();
	}
	
	public void stopBgMusic(){
		
		stopMusic();
	}

	public void soundFxAttack(){

		randomizeSfx(fx_fire_attack);
	}	
	
	public void soundFxCollectItem(){
		
		randomizeSfx(fx_powerup_04,fx_potion);
	}	
	
	public void soundFxDie(){
		
		randomizeSfx(fx_die_scream_06, fx_die_scream_05);
	}
	
	public void soundFxHitted(){
		
		randomizeSfx(fx_die_scream_04);
	}	
	
	public void soundFxJump(){
		
		randomizeSfx(fx_jump);
	}

	public void soundFxFall(){

		randomizeSfx(fx_fall);
	}

	public void soundFxMakeRitual(){
		
		randomizeSfx(fx_witch_laugh_01, fx_witch_laugh_02);
	}
}
