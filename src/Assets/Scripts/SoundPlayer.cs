/*
 * Plays layered looping music whose mix follows GameSystem.scoreFerdinor and GameSystem.scoreIgor,
 * and plays one-shot sound effects. Awake turns each clip in the three music lists into a looping
 * AudioSource that starts silent and plays at once, so the layers stay in time. Each frame, Update
 * works out a level from the scores and steps volumes by 0.1, fading the matching layer of each
 * group in and the rest out. playSound, and CoroutPlaySound after a delay, play lstClipSoundEffect
 * entries by index at fxVolume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {
	/// <summary>
	/// Rhythm level is the higher score; each melody level is one player's lead, or 0 when that
	/// player is not ahead.
	/// </summary>
	private int rythmicValue;
	private int melodyTurcValue;
	private int melodyDiscoValue;

	public float fxVolume = 1.0f;
	// List of tracks 
	public List<AudioClip> lstClipRythmic = new List<AudioClip>();
	public List<AudioClip> lstClipMelodyTurc = new List<AudioClip>();
	public List<AudioClip> lstClipMelodyDisco = new List<AudioClip>();
	public List<AudioClip> lstClipSoundEffect = new List<AudioClip>();
	
	/// <summary>
	/// Filled in Awake in clip-list order; Update reads fixed indexes, so rhythm needs at least
	/// five clips and each melody list at least three.
	/// </summary>
	private List<AudioSource> lstRythmic = new List<AudioSource>();
	private List<AudioSource> lstMelodyTurc = new List<AudioSource>();
	private List<AudioSource> lstMelodyDisco = new List<AudioSource>();

	void Awake () 
	{
		foreach(AudioClip clip in lstClipRythmic)
		{
			lstRythmic.Add( AddAudio(clip, true, true, 0.0f) );
		}

		foreach(AudioClip clip in lstClipMelodyTurc)
		{
			lstMelodyTurc.Add( AddAudio(clip, true, true, 0.0f) );
		}

		foreach(AudioClip clip in lstClipMelodyDisco)
		{
			lstMelodyDisco.Add( AddAudio(clip, true, true, 0.0f) );
		}
	}

	public void Update()
	{
		// Example: scores 3 and 1 give rhythm 3 and disco 2 with turc 0, so rhythm track 3 and
		// disco track 1 rise while every turc track fades.
		rythmicValue = Mathf.Max(GameSystem.scoreFerdinor, GameSystem.scoreIgor);
		melodyDiscoValue = (GameSystem.scoreFerdinor-GameSystem.scoreIgor >= 0) ?  GameSystem.scoreFerdinor-GameSystem.scoreIgor : 0;
		melodyTurcValue = (GameSystem.scoreIgor-GameSystem.scoreFerdinor >= 0) ?  GameSystem.scoreIgor-GameSystem.scoreFerdinor : 0;

		// Steps apply once per frame, so fade speed follows frame rate; AudioSource keeps volume
		// within 0 to 1.
		if(rythmicValue == 1){
			lstRythmic[0].volume -= 0.01f;
			lstRythmic[1].volume += 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue == 2){
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume += 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue == 3){
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume += 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue == 4){
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume += 0.1f;
		}
		else
		{
			// Reached for level 0, above 4 or negative; track 0 jumps to full instead of fading.
			lstRythmic[0].volume = 1.0f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}

		if(melodyTurcValue == 1){
			lstMelodyTurc[0].volume += 0.1f;
			lstMelodyTurc[1].volume -= 0.1f;
			lstMelodyTurc[2].volume -= 0.1f;
		}
		else if(melodyTurcValue == 2){
			lstMelodyTurc[0].volume -= 0.1f;
			lstMelodyTurc[1].volume += 0.1f;
			lstMelodyTurc[2].volume -= 0.1f;
		}
		else if(melodyTurcValue >= 3){
			lstMelodyTurc[0].volume -= 0.1f;
			lstMelodyTurc[1].volume -= 0.1f;
			lstMelodyTurc[2].volume += 0.1f;
		}
		else
		{
			// Reached when this player has no lead.
			for(int i = 0 ; i < lstMelodyTurc.Count ; i++)
			{
				lstMelodyTurc[i].volume -= 0.1f; 
			}
		}

		if(melodyDiscoValue == 1){
			lstMelodyDisco[0].volume += 0.1f;
			lstMelodyDisco[1].volume -= 0.1f;
			lstMelodyDisco[2].volume -= 0.1f;
		}
		else if(melodyDiscoValue == 2){
			lstMelodyDisco[0].volume -= 0.1f;
			lstMelodyDisco[1].volume += 0.1f;
			lstMelodyDisco[2].volume -= 0.1f;
		}
		else if(melodyDiscoValue >= 3){
			lstMelodyDisco[0].volume -= 0.1f;
			lstMelodyDisco[1].volume -= 0.1f;
			lstMelodyDisco[2].volume += 0.1f;
		}
		else
		{
			for(int i = 0 ; i < lstMelodyDisco.Count ; i++)
			{
				lstMelodyDisco[i].volume -= 0.1f; 
			}
		}
	}

	/// <summary>
	/// Each call adds a new AudioSource component to this GameObject and starts it immediately,
	/// whatever playAwake is set to.
	/// </summary>
	AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip = clip; 
		newAudio.loop = loop; 
		newAudio.playOnAwake = playAwake; 
		newAudio.volume = vol; 
		newAudio.Play();
		
		return newAudio;
	}	

	public void playSound(int index){
		AudioSource.PlayClipAtPoint(lstClipSoundEffect[index], this.transform.position, fxVolume);
	}

	public void LaunchCoroutSound(int index, float delay)
	{
		StartCoroutine(CoroutPlaySound(index,delay));
	}

	/// <summary>
	/// Waits the given seconds, then plays the clip the same way playSound does.
	/// </summary>
	public IEnumerator CoroutPlaySound(int index, float delay)
	{
		yield return new WaitForSeconds(delay);
		AudioSource.PlayClipAtPoint(lstClipSoundEffect[index], this.transform.position, fxVolume);
	}
}
