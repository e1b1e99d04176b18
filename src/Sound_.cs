using UnityEngine;

/// <summary>
/// Plays the game's clips. PlayerPrefs "bgm" and "sfx" hold the music and sound switches, 0 = on.
/// </summary>
public class Sound_ : MonoBehaviour {
	public static Sound_ sound;
	public SoundList_ _list;
	public AudioSource bgmSource;
	public AudioSource sfxSource;
	public UITexture btmBgm_, btmSfx_;
	public Texture imageOn, imageOff;

	void Awake()
	{
		sound = this;
		UnmuteBGsound();
	}

	public void Play(AudioClip clip)
	{
		if(PlayerPrefs.GetInt("sfx") != 0)return;
		sfxSource.clip = clip;
		sfxSource.Play();
	}

	/// <summary>
	/// A new sound object for a long or looping clip; the caller destroys its gameObject.
	/// </summary>
	public AudioSource CreSoundClip(AudioClip clip, bool loop, float volume = 1f)
	{
		GameObject obj = new GameObject("sound_" + clip.name);
		obj.transform.parent = transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.mute = PlayerPrefs.GetInt("sfx") != 0;
		source.Play();
		return source;
	}

	/// <summary>
	/// Turns the music back on after an ad, unless the player switched it off.
	/// </summary>
	public void UnmuteBGsound()
	{
		bgmSource.mute = PlayerPrefs.GetInt("bgm") != 0;
	}

	/// <summary>
	/// Applies both switches to the music and to the settings page's buttons.
	/// </summary>
	public void SetSound()
	{
		UnmuteBGsound();
		if(btmBgm_ != null)btmBgm_.mainTexture = PlayerPrefs.GetInt("bgm") == 0 ? imageOn : imageOff;
		if(btmSfx_ != null)btmSfx_.mainTexture = PlayerPrefs.GetInt("sfx") == 0 ? imageOn : imageOff;
	}
}
