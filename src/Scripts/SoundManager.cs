/*
 * Keeps a sound player across scene loads, set as Instance in Awake: a looping AudioSource plays
 * music and a second plays effects, each clip loaded by number from Sounds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	private AudioSource bgm;
	private AudioSource se;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad (gameObject);
		bgm = gameObject.AddComponent<AudioSource> ();
		bgm.loop = true;
		se = gameObject.AddComponent<AudioSource> ();
		G.initFinishedPrefab++;
	}

	public void PlayBGM (int i) {
		bgm.clip = Resources.Load<AudioClip> ("Sounds/bgm" + i);
		bgm.Play ();
	}

	public void StopBGM () {
		bgm.Stop ();
	}

	public void PlaySE (int i) {
		se.PlayOneShot (Resources.Load<AudioClip> ("Sounds/se" + i));
	}

	public void StopSE () {
		se.Stop ();
	}
}
