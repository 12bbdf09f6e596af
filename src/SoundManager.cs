/*
 * Plays background music and one-shot effects through two AudioSources, and applies the music and
 * effect switches kept in Master.SOUND_BGM and Master.SOUND_EFF. When passed true, SetBGM and
 * SetEff flip a switch and save it to PlayerPrefs as 1 or 0. When passed false they only apply it,
 * as OnEnable does. Other objects call PlaySound by SendMessage with a numeric code.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// In the lobby the on/off icons are swapped too, both on a UI Image and on a SpriteRenderer
	/// copy.
	/// </summary>
	public bool		isLobby;
	public AudioSource	_sourceBG;
	public AudioSource	_sourceEff;
	public AudioClip	_BGSnd_Lobby;
	public AudioClip	_BGSnd_Game;
	public AudioClip	_Snd_Shot;
	public AudioClip	_Snd_Crash;
	public AudioClip	_Snd_GetCoin;
	public AudioClip	_Snd_GetItem;
	public AudioClip	_Snd_Temp;
	public AudioClip	_Snd_Fire;
	public AudioClip	_Snd_Bullet;
	public AudioClip	_Snd_DarkWarm;
	public Image	_Img_RealBGM;
	public Image	_Img_RealEff;
	public GameObject _FakeBGM;
	public GameObject _FakeEff;

	void OnEnable() {
		SetBGM (false);
		SetEff (false);
	}

	public void OnBGM() {
		_sourceBG.enabled = true;
		_sourceBG.pitch = 1f;
	}

	public void BGMSpeedUp() {
		// Each call adds 0.004 to pitch, so 50 calls take it from 1.0 to 1.2; OnBGM resets it to
		// 1.
		_sourceBG.pitch += 0.004f;
	}

	public void SetBGMSpeed(float fSpeed) {
		_sourceBG.pitch = fSpeed;
	}

	public void PauseGame(bool bPause) {
		// Only switched-on channels are touched, so unpausing cannot unmute one the player turned
		// off.
		if (Master.SOUND_BGM) {
			_sourceBG.mute = bPause;
		}
		
		if (Master.SOUND_EFF) {
			_sourceEff.mute = bPause;
		}
	}

	public void SetBGM(bool bChange) {
		if (bChange) {
			Master.SOUND_BGM = !Master.SOUND_BGM;
			
			if (Master.SOUND_BGM) {
				PlayerPrefs.SetInt ("SOUNDBGM", 1);
			} else {
				PlayerPrefs.SetInt ("SOUNDBGM", 0);
			}
		}

		if (Master.SOUND_BGM == false) {
			if(isLobby) {
				_Img_RealBGM.sprite = (Sprite)Resources.Load ("UI/Img_BGMOff", typeof(Sprite));
				_FakeBGM.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load ("UI/Img_BGMOff", typeof(Sprite));
			}
			
			_sourceBG.mute = true;
		} else {
			if(isLobby) {
				_Img_RealBGM.sprite = (Sprite)Resources.Load ("UI/Img_BGMOn", typeof(Sprite));
				_FakeBGM.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load ("UI/Img_BGMOn", typeof(Sprite));
			}
			
			_sourceBG.mute = false;
		}
	}

	public void SetEff(bool bChange) {
		if (bChange) {
			Master.SOUND_EFF = !Master.SOUND_EFF;
			
			if (Master.SOUND_EFF) {
				PlayerPrefs.SetInt ("SOUNDEFF", 1);
			} else {
				PlayerPrefs.SetInt ("SOUNDEFF", 0);
			}
		}

		if (Master.SOUND_EFF == false) {
			if(isLobby) {
				_Img_RealEff.sprite = (Sprite)Resources.Load ("UI/Img_EffectOff", typeof(Sprite));
				_FakeEff.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load ("UI/Img_EffectOff", typeof(Sprite));
			}
			
			_sourceEff.mute = true;
		} else {
			if(isLobby) {
				_Img_RealEff.sprite = (Sprite)Resources.Load ("UI/Img_EffectOn", typeof(Sprite));
				_FakeEff.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load ("UI/Img_EffectOn", typeof(Sprite));
			}
			
			_sourceEff.mute = false;

			// The click plays only when a toggle turns effects on, as confirmation now that the
			// source is unmuted.
			if(bChange) {
				PlaySound(1);
			}
		}
	}

	public void PlayBG(int nType) {
		switch (nType) {
		case 1:
			_sourceBG.clip = _BGSnd_Lobby;
			break;
		case 2:
			_sourceBG.clip = _BGSnd_Game;
			break;
		}
		_sourceBG.Play ();
	}

	public void PlaySound(int nType) {
		// Codes without a case, such as 9 and 10, play nothing; 11 reuses the bullet clip at 0.2
		// volume, and 12 and 13 reuse the coin and dark warm clips.
		switch (nType) {
		case 1: //shoot
			_sourceEff.PlayOneShot(_Snd_Shot, 0.5f);
			break;
		case 2: //crash
			_sourceEff.PlayOneShot(_Snd_Crash);
			break;
		case 3: //get coin
			_sourceEff.PlayOneShot(_Snd_GetCoin);
			break;
		case 4: //get item
			_sourceEff.PlayOneShot(_Snd_GetItem);
			break;
		case 5: //teca effect
			_sourceEff.PlayOneShot(_Snd_Temp);
			break;
		case 6: //emergency
			_sourceEff.PlayOneShot(_Snd_Fire);
			break;
		case 7: //tower bullet
			_sourceEff.PlayOneShot(_Snd_Bullet);
			break;
		case 8: //dark warm
			_sourceEff.PlayOneShot(_Snd_DarkWarm);
			break;
		case 11: //enemy fire
			_sourceEff.PlayOneShot(_Snd_Bullet, 0.2f);
			break;
		case 12: //boss appear
			_sourceEff.PlayOneShot(_Snd_GetCoin);
			break;
		case 13: //boss dead
			_sourceEff.PlayOneShot(_Snd_DarkWarm);
			break;
		}
	}
}
