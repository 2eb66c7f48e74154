/*
 * Survives scene loads and, once the first AudioSource has finished, restarts the second whenever
 * it is not playing.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
	public AudioSource[] sounds;
	public AudioSource first;
	public AudioSource loop;

	void Start () 
	{
		DontDestroyOnLoad(this.gameObject);
		sounds = GetComponents<AudioSource>();
		first = sounds[0];
		loop = sounds[1];
	}

	void Update () 
	{
		if (first.isPlaying == false && loop.isPlaying == false)
		{
			loop.Play();
		}
	}
}
