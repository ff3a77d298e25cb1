/*
 * Plays clips through one AudioSource; each call replaces the clip, volume and pitch, and
 * play_speed uses full volume.
 */
using UnityEngine;

public class _audio : MonoBehaviour
{
	[System.Serializable]
	public class _plane{
		public AudioClip ene_hit;
		public AudioClip ene_shot;
	}
	public _plane PLANE;

	public AudioSource AS;

	public void play_speed(AudioClip clip, float speed){
		play_volume_speed(clip, 1, speed);
	}

	public void play_volume_speed(AudioClip clip, float volume, float speed){
		AS.clip = clip;
		AS.volume = volume;
		AS.pitch = speed;
		AS.Play();
	}
}
