using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public enum EffectKind { fx_select, fx_buy }

	/// <summary>
	/// One clip per EffectKind, in its order.
	/// </summary>
	public AudioClip[] effectClips;

	private AudioSource m_audioSource;

	void Awake () {
		instance = this;
		m_audioSource = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Silent when the sound setting is off; 0 is on.
	/// </summary>
	public void PlayEffect(EffectKind kind){
		if (GameManager.instance.GetSoundOnOff () == 0)
			m_audioSource.PlayOneShot (effectClips [(int)kind]);
	}
}
