using UnityEngine;

/// <summary>
/// The guns' shots, sent by name to the object "SoundManager". Each plays its clip once through this object's
/// AudioSource while the main menu's sound setting is on.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip AK47GunSound;
	public AudioClip M4A1GunSound;
	public AudioClip HKGunSound;
	public AudioClip M9GunSound;
	public AudioClip SniperGunSound;

	void Play_AK47Gun_Sound () {
		PlaySound(AK47GunSound);
	}

	void Play_M4A1Gun_Sound () {
		PlaySound(M4A1GunSound);
	}

	void Play_HKGun_Sound () {
		PlaySound(HKGunSound);
	}

	void Play_M9Gun_Sound () {
		PlaySound(M9GunSound);
	}

	void Play_SniperGun_Sound () {
		PlaySound(SniperGunSound);
	}

	void PlaySound (AudioClip clip) {
		if(PlayerPrefs.GetInt(Constants.GAME_SOUNDS) == 1)
			audio.PlayOneShot(clip);
	}
}
