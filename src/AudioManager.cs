using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Audio by name: at a transform, on the player or on the interface.
/// </summary>
public class AudioManager : MonoBehaviour {

	public void Play(string name, Transform target, float volume){
		PlayOn(target.gameObject, name, volume, 1f, false);
	}

	public void PlayOnPlayer(string name, float volume, float pitch, bool loop){
		GameObject player = GameObject.Find("Player");
		PlayOn(player != null ? player : gameObject, name, volume, pitch, loop);
	}

	public void PlayUISound(string name, float volume, float pitch, bool loop){
		PlayOn(gameObject, name, volume, pitch, loop);
	}

	private void PlayOn(GameObject target, string name, float volume, float pitch, bool loop){
		AudioSource source = target.GetComponent<AudioSource>();
		if(source == null)
		{
			source = target.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load("Audio/" + name) as AudioClip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play();
	}
}
