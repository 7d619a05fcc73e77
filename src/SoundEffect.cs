using UnityEngine;

/// <summary>
/// One-shot sound effects, silent while sound is switched off.
/// </summary>
public class SoundEffect : MonoBehaviour {
	/// <summary>
	/// Plays the clip from Resources on a new AudioSource, which is destroyed once the clip has
	/// ended.
	/// </summary>
	public static void PlayEffect(string name, float volume, float pitch, float delay){
		if(!GameData.isSoundOn){
			return;
		}
		AudioClip clip = Resources.Load(name) as AudioClip;
		GameObject sound = new GameObject(name);
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.PlayDelayed(delay);
		Destroy(sound, delay + clip.length / pitch);
	}
}
