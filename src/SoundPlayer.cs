/*
 * Drives a looping, layered soundtrack from the two scores in GameSystem and also plays one-shot
 * sound effects. Awake turns every music clip into its own looping AudioSource that starts silent,
 * so all layers run in step. Each frame, Update derives three values from the scores. For each
 * group it raises the chosen layer's volume by 0.1 and lowers the others by 0.1, which crossfades
 * between layers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour
{
	public float fxVolume = 1f;
	
	/// <summary>
	/// These are set in the inspector. Update indexes rhythmic layers 0 to 4 and melody layers 0 to
	/// 2, so fewer clips than that throws an index error.
	/// </summary>
	public List<AudioClip> lstClipRythmic = new List<AudioClip>(); 
	public List<AudioClip> lstClipMelodyTurc = new List<AudioClip>(); 
	public List<AudioClip> lstClipMelodyDisco = new List<AudioClip>(); 
	public List<AudioClip> lstClipSoundEffect = new List<AudioClip>(); 
	
	/// <summary>
	/// Filled in Awake in the same order as the clip lists, so index i of a source list plays clip
	/// i.
	/// </summary>
	private List<AudioSource> lstRythmic = new List<AudioSource> ();
	private List<AudioSource> lstMelodyTurc = new List<AudioSource> ();
	private List<AudioSource> lstMelodyDisco = new List<AudioSource> ();
	
	
	private int rythmicValue = 0;
	private int melodyTurcValue = 0;
	private int melodyDiscoValue = 0;
	
	void Awake()
	{
		foreach(AudioClip audio in lstClipRythmic)
		{
			// Volume 0 keeps each layer silent while it already plays, so a layer that fades in
			// later stays in time with the others.
			lstRythmic.Add (AddAudio (audio, true, true, 0f));
		}
		
		foreach(AudioClip audio in lstClipMelodyTurc)
		{
			lstMelodyTurc.Add (AddAudio (audio, true, true, 0f));
		}
		
		foreach(AudioClip audio in lstClipMelodyDisco)
		{
			lstMelodyDisco.Add (AddAudio (audio, true, true, 0f));
		}
	}
	
	public void Update()
	{
		// Example: with Ferdinor 3 and Igor 1, rhythmic is 3, disco is 2 and Turc is 0. Rhythmic
		// layer 3 and disco layer 1 rise, and every Turc layer fades.
		rythmicValue = Mathf.Max (GameSystem.scoreFerdinor, GameSystem.scoreIgor);
		melodyDiscoValue = GameSystem.scoreFerdinor - GameSystem.scoreIgor >= 0 ? GameSystem.scoreFerdinor - GameSystem.scoreIgor : 0;
		melodyTurcValue = GameSystem.scoreIgor - GameSystem.scoreFerdinor >= 0 ? GameSystem.scoreIgor - GameSystem.scoreFerdinor: 0;
		
		
		// At 0.1 per frame a full crossfade takes about ten frames, so its speed depends on frame
		// rate. Unity keeps AudioSource volume within 0 to 1, so repeated steps stop at those
		// limits.
		if(rythmicValue == 1)
		{
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume += 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue == 2)
		{
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume += 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue == 3)
		{
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume += 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		else if(rythmicValue >= 4)
		{
			lstRythmic[0].volume -= 0.1f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume += 0.1f;
		}
		else
		{
			// Score 0 snaps layer 0 to full instead of fading it in.
			lstRythmic[0].volume = 1.0f;
			lstRythmic[1].volume -= 0.1f;
			lstRythmic[2].volume -= 0.1f;
			lstRythmic[3].volume -= 0.1f;
			lstRythmic[4].volume -= 0.1f;
		}
		
		
		if(melodyTurcValue == 1)
		{
			lstMelodyTurc[0].volume += 0.1f;
			lstMelodyTurc[1].volume -= 0.1f;
			lstMelodyTurc[2].volume -= 0.1f;
		}
		else if(melodyTurcValue == 2)
		{
			lstMelodyTurc[0].volume -= 0.1f;
			lstMelodyTurc[1].volume += 0.1f;
			lstMelodyTurc[2].volume -= 0.1f;
		}
		else if(melodyTurcValue >= 3)
		{
			lstMelodyTurc[0].volume -= 0.1f;
			lstMelodyTurc[1].volume -= 0.1f;
			lstMelodyTurc[2].volume += 0.1f;
		}
		else
		{
			for(int i = 0 ; i < lstMelodyTurc.Count ; i++)
			{
				lstMelodyTurc[i].volume -= 0.1f;
			}
		}
		
		if(melodyDiscoValue == 1)
		{
			lstMelodyDisco[0].volume += 0.1f;
			lstMelodyDisco[1].volume -= 0.1f;
			lstMelodyDisco[2].volume -= 0.1f;
		}
		else if(melodyDiscoValue == 2)
		{
			lstMelodyDisco[0].volume -= 0.1f;
			lstMelodyDisco[1].volume += 0.1f;
			lstMelodyDisco[2].volume -= 0.1f;
		}
		else if(melodyDiscoValue >= 3)
		{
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
	
	private AudioSource AddAudio (AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource newAudio = gameObject.AddComponent<AudioSource> ();
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		newAudio.Play();
		return newAudio;
	}
	
	public void playSound(int index)
	{
		AudioSource.PlayClipAtPoint(lstClipSoundEffect[index], transform.position,fxVolume);
	}
	
	public void LaunchCoroutSound(int index, float delay)
	{
		StartCoroutine(CoroutPlaySound(index,delay));
	}
	
	/// <summary>
	/// Waits delay seconds, then plays the effect at this object's position at that moment.
	/// </summary>
	public IEnumerator CoroutPlaySound(int index, float delay)
	{
		yield return new WaitForSeconds(delay);
		AudioSource.PlayClipAtPoint(lstClipSoundEffect[index], transform.position,fxVolume);
	}
}
