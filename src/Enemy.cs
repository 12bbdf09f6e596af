/*
 * Drives one opponent in a tower stage. It can be a boss with a shield and a timed fireball, a
 * regular foe that shoots a single bullet, or a bonus box that must be broken before its timer
 * runs out. SetBoss fills HP and starts a ChargeSP tick every 0.25 s, which advances the attack
 * gauge until it equals the time limit and then fires or ends the box. Attacked and BoxOpen
 * subtract damage computed from Master and MasterData state. At zero HP they stop the tick and
 * start the death or box-end coroutine. The coroutines set Master.LOCKBTN and report results to
 * the character and game manager by SendMessage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	public bool				isBoss;
	public bool				isBonusBox;
	/// <summary>
	/// Assigned in OnEnable only when isBonusBox is set, and used by EndBox, so it stays unassigned
	/// for other kinds.
	/// </summary>
	private SpriteRenderer	_BonusBoxRender;
	public GameObject		_Body;
	public GameObject		_RIP;
	public GameObject		_SoundManager;
	public GameObject		_GameManager;
	public GameObject		_Character;
	public GameObject		_Weapon;
	public GameObject		_Bullet;
	public SpriteRenderer	_BulletRender;
	public GameObject		_DropBox;
	public GameObject		_DropCoin;
	public GameObject		_DropEvent;
	public GameObject		_BossUI;

	private int			m_nMaxHP;
	private int			m_nHP;
	/// <summary>
	/// Number of 0.25 s ticks before the gauge fills. For example, stage level 30 gives max(12, 25
	/// - 6) = 19 ticks, about 4.75 s; from level 65 on it stays at 12.
	/// </summary>
	private int			m_nTimeLimit;
	/// <summary>
	/// Ticks counted since the last reset, compared for exact equality with m_nTimeLimit.
	/// </summary>
	private int			m_nAGauge;

	public Image		Img_HP;
	public Image		Img_AP;

	/// <summary>
	/// Runs on every re-enable. A boss shows its body again, hides _RIP and rolls a new shield. A
	/// box reloads its normal sprite and full opacity, undoing EndBox's fade.
	/// </summary>
	void OnEnable() {
		if(_Bullet) {
			_Bullet.SetActive(false);
		}
		if(isBoss) {
			_Body.SetActive(true);
			_RIP.SetActive(false);
			SetShield();
		} else if(isBonusBox) {
			_BonusBoxRender		= _Body.GetComponent<SpriteRenderer>();
			_BonusBoxRender.sprite	= Resources.Load("Enemy/Img_NormalBox",typeof(Sprite)) as Sprite;
			_BonusBoxRender.color	= Color.white;
		}
	}

	void SetBoss() {
		// For example, level 20 gives 30 HP for a boss, or 40 for a bonus box.
		m_nMaxHP		= 10 + Master.STAGELEVEL;
		if(isBonusBox) {
			m_nMaxHP	+= 10;
		}
		m_nHP			= m_nMaxHP;
		Img_HP.fillAmount	= (float)m_nHP / (float)m_nMaxHP;

		m_nTimeLimit	= Mathf.Max(12,(25 - Master.STAGELEVEL/5));
		m_nAGauge		= 0;
		Img_AP.fillAmount	= 0.0f;
		
		_BossUI.SetActive(true);
		// ChargeSP is invoked and cancelled by its string name, so renaming the method silently
		// breaks this and every CancelInvoke.
		InvokeRepeating("ChargeSP",0.25f,0.25f);
	}

	void SetShield() {
		// Range(1,6) yields 1 to 5. The value picks the shield sprite and is stored in
		// Master.CURRENTTYPE.
		int nNum	= Random.Range(1,6);
		
		// A shield rises only when none is up, two times in five (values 1 and 2). When one is up,
		// any call drops it and resets CURRENTTYPE to 0.
		if(Master.CURRENTTYPE.Equals(0) && nNum < 3) {
			_Weapon.SetActive(true);
			_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Effect/Img_Shield"+nNum,typeof(Sprite)) as Sprite;
			Master.CURRENTTYPE	= nNum;
		}
		else {
			_Weapon.SetActive(false);
			Master.CURRENTTYPE	= 0;
		}
	}

	void ChargeSP() {
		// While Master.COINROOM is set, each tick returns at once, freezing the gauge and its bar.
		if(Master.COINROOM) {
			return;
		}

		// Pre-increments, then tests for exact equality. Each branch cancels the repeating tick so
		// the action happens once, and the bar update below still shows it full.
		if((++m_nAGauge).Equals(m_nTimeLimit)) {
			if(isBonusBox) {
				StartCoroutine("EndBox");
				CancelInvoke("ChargeSP");
				_BossUI.SetActive(false);
			} else {
				// With Master.LASTPET 7, one roll in ten (Range(1,11) gives 1 to 10) sends
				// DontAttackMe to Master.GO_PET instead of firing. The tick is cancelled either
				// way.
				if(Master.LASTPET.Equals(7)) {
					if(Random.Range(1,11).Equals(1)) {
						Master.GO_PET.SendMessage("DontAttackMe",SendMessageOptions.DontRequireReceiver);
						CancelInvoke("ChargeSP");
					} else {
						StartCoroutine("FireBall");
						CancelInvoke("ChargeSP");
					}
				} else {
					StartCoroutine("FireBall");
					CancelInvoke("ChargeSP");
				}
			}
		}
		Img_AP.fillAmount	= (float)m_nAGauge / (float)m_nTimeLimit;
	}

	public void StopCharge() {
		CancelInvoke("ChargeSP");
	}

	/// <summary>
	/// Restarts the gauge from empty. FireBall schedules this when a relic cancels the shot.
	/// </summary>
	public void ReChargeSP() {
		m_nAGauge			= 0;
		Img_AP.fillAmount	= 0.0f;
		InvokeRepeating("ChargeSP",0.25f,0.25f);
	}

	IEnumerator FireBall() {
		// Relic 4's level times 3 is the percent chance to skip the shot; for example, level 5
		// skips on 15 of 100 rolls. The gauge then restarts a quarter second later.
		if(Random.Range(0,100) < MasterData.INSTANCE.getData_Relic(4).LEVEL*3) {
			Invoke("ReChargeSP",0.25f);
			yield break;
		}

		Master.LOCKBTN			= true;
		// The target sits 0.36 units below the character, and only its y ends the flight loop.
		Vector3 vGoal			= new Vector2(_Character.transform.position.x,_Character.transform.position.y-0.36f);

		_Bullet.transform.localPosition	= new Vector2(-1.0f,0.8f);
		_BulletRender.sprite			= Resources.Load("Effect/Img_FireBall1",typeof(Sprite)) as Sprite;
		_Bullet.SetActive(true);
		
		yield return new WaitForSeconds(0.1f);
		_BulletRender.sprite		= Resources.Load("Effect/Img_FireBall2",typeof(Sprite)) as Sprite;
		
		// Steps toward the target along (goal - position) at 8 units per second scaled by
		// Time.deltaTime, once per fixed update, until the bullet is at or below the target
		// height.
		while(_Bullet.transform.position.y > vGoal.y) {
			_Bullet.transform.position	+= (_Bullet.transform.position - vGoal).normalized*Time.deltaTime*-8.0f;
			yield return new WaitForFixedUpdate();
		}
		_SoundManager.SendMessage("PlaySound",6,SendMessageOptions.DontRequireReceiver);
		
		_Bullet.transform.Translate(0.1f,0.6f,0.0f);
		_BulletRender.sprite		= Resources.Load("Effect/Img_FireBall3",typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds(0.15f);
		_BulletRender.sprite		= Resources.Load("Effect/Img_FireBall4",typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds(0.15f);
		// A fireball that was not skipped always ends with SetDead on the character; no pet check
		// can block it, unlike AttackMotion.
		_Character.SendMessage("SetDead",true,SendMessageOptions.DontRequireReceiver);
		_Bullet.SetActive(false);
	}

	/// <summary>
	/// Chooses the final or regular weapon sprite for _Weapon, the same object that also shows
	/// shields and break effects.
	/// </summary>
	void SetStatus(bool bFinal) {
		if(bFinal) {
			_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Weapon/Img_EnemyWeapon02",typeof(Sprite)) as Sprite;
		} else {
			_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Weapon/Img_EnemyWeapon01",typeof(Sprite)) as Sprite;
		}
	}

	public void Attacked() {
		// Damage applies only while no shield is up. A shielded hit just calls SetShield, which
		// drops the shield because CURRENTTYPE is non-zero.
		if(Master.CURRENTTYPE.Equals(0)) {
			// Damage stacks POWER, relic 7 level times 2, 0 to 50 or 0 to 90 for weapons 16 or 17,
			// and 5 each for pet 3 and Teca 1. REWARDTYPE 11 adds relic 2 level times 3 plus 10.
			// For example, POWER 10 with relic 7 at level 2 and nothing else deals 14.
			m_nHP	-= Master.POWER;
			if(Master.REWARDTYPE.Equals(11)) {
				m_nHP	-= MasterData.INSTANCE.getData_Relic(2).LEVEL * 3;
			}
			m_nHP	-= MasterData.INSTANCE.getData_Relic(7).LEVEL * 2;
			if(Master.LASTWEAPON.Equals(16)) {
				m_nHP	-= Random.Range(0,51);
			} else if(Master.LASTWEAPON.Equals(17)) {
				m_nHP	-= Random.Range(0,91);
			}
			if(MasterData.INSTANCE.getData_Pet(3).HAVE) {
				m_nHP		-= 5;
			}
			if(MasterData.INSTANCE.getData_Teca(1).HAVE) {
				m_nHP		-= 5;
			}
			if(Master.REWARDTYPE.Equals(11)) {
				m_nHP	-= 10;
			}

			Img_HP.fillAmount	= (float)m_nHP / (float)m_nMaxHP;
			if(m_nHP < 1) {
				_Character.SendMessage("EarnCoin",SendMessageOptions.DontRequireReceiver);
				// The coin reward uses integer division; for example, level 12 gives 1 + 2 = 3.
				_GameManager.SendMessage("GetCoin",(1 + Master.STAGELEVEL/5),SendMessageOptions.DontRequireReceiver);
				_BossUI.SetActive(false);
				CancelInvoke("ChargeSP");
				StartCoroutine("SetDead");
				if(Master.STAGELEVEL.Equals(5)) {
					SocialManager.UnlockAchievement("ACHIEVEMENT_FIRST_BOSS_ID");
				}
			} else {
				// A surviving boss rerolls its shield after each unshielded hit.
				SetShield();
			}
		} else {
			SetShield();
		}
	}

	/// <summary>
	/// Bonus-box damage: no shield check, no relic terms, and only weapon 16 adds its random bonus.
	/// Reaching zero before the gauge fills makes EndBox report success.
	/// </summary>
	public void BoxOpen() {
		m_nHP	-= Master.POWER;
		if(Master.LASTWEAPON.Equals(16)) {
			m_nHP	-= Random.Range(0,51);
		}
		if(MasterData.INSTANCE.getData_Pet(3).HAVE) {
			m_nHP		-= 5;
		}
		if(MasterData.INSTANCE.getData_Teca(1).HAVE) {
			m_nHP		-= 5;
		}
		if(Master.REWARDTYPE.Equals(11)) {
			m_nHP	-= 10;
		}

		Img_HP.fillAmount	= (float)m_nHP / (float)m_nMaxHP;
		if(m_nHP < 1) {
			_BossUI.SetActive(false);
			CancelInvoke("ChargeSP");
			StartCoroutine("EndBox");
		}
	}

	IEnumerator SetDead() {
		// Locks input, plays three break frames on _Weapon, swaps the body for _RIP, then fades
		// _RIP.
		Master.LOCKBTN		= true;
		_Weapon.SetActive(true);
		_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Effect/Img_SBreak1",typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(0.1f);
		_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Effect/Img_SBreak2",typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(0.1f);
		_Body.SetActive(false);
		_RIP.GetComponent<SpriteRenderer>().color		= Color.white;
		_RIP.SetActive(true);
		_Weapon.GetComponent<SpriteRenderer>().sprite	= Resources.Load("Effect/Img_SBreak3",typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(0.2f);
		_Weapon.SetActive(false);

		// Alpha drops by 10 per fixed step while above 55: 20 draws from 255 down to 65.
		int nAlpha		= 255;
		while(nAlpha > 55) {
			_RIP.GetComponent<SpriteRenderer>().color	= new Color32(255,255,255,(byte)nAlpha);
			nAlpha		-= 10;
			yield return new WaitForFixedUpdate();
		}
		// Score is level/5 times 2; for example, level 12 gives 4. Stage 10 leads to SetChaseLevel
		// and any other stage to SetTower.
		_GameManager.SendMessage("AddScore",(Master.STAGELEVEL/5 * 2),SendMessageOptions.DontRequireReceiver);
		if(Master.STAGELEVEL.Equals(10)) {
			_GameManager.SendMessage("SetChaseLevel",SendMessageOptions.DontRequireReceiver);
		} else {
			_GameManager.SendMessage("SetTower",SendMessageOptions.DontRequireReceiver);
		}
		this.gameObject.SetActive(false);
	}

	public void SetAttack() {
		// A boss fills the bar and fires at once, skipping the gauge; anything else plays the
		// bullet attack.
		if(isBoss) {
			CancelInvoke("ChargeSP");
			Img_AP.fillAmount	= 1.0f;
			StartCoroutine("FireBall");
		} else {
			StartCoroutine("AttackMotion");
		}
	}

	IEnumerator AttackMotion() {
		Master.LOCKBTN			= true;
		Vector3 vGoal			= new Vector2(_Character.transform.position.x,_Character.transform.position.y-0.36f);

		// The bullet's start offset depends on whether a shield is currently up.
		if(Master.CURRENTTYPE.Equals(0)) {
			_Bullet.transform.localPosition	= new Vector2(-0.5f,0.22f);
		} else {
			_Bullet.transform.localPosition	= new Vector2(-0.365f,-0.29f);
		}
		_BulletRender.sprite			= Resources.Load("Effect/Img_Bullet",typeof(Sprite)) as Sprite;
		_Bullet.SetActive(true);
		
		yield return new WaitForSeconds(0.15f);
		
		while(_Bullet.transform.position.y > vGoal.y) {
			_Bullet.transform.position	+= (_Bullet.transform.position - vGoal).normalized*Time.deltaTime*-8.0f;
			yield return new WaitForFixedUpdate();
		}
		_SoundManager.SendMessage("PlaySound",7,SendMessageOptions.DontRequireReceiver);
		
		_Bullet.transform.Translate(0.1f,0.7f,0.0f);
		// Pet 5 blocks one shot in eleven (Range(0,11) gives 0 to 10) and pet 10 one in two. A
		// block shows the pet sprite and sends ResetAura instead of SetDead.
		if(Master.LASTPET.Equals(5)) {
			if(Random.Range(0,11).Equals(0)) {
				_BulletRender.sprite		= Resources.Load("Shop/ShopP5",typeof(Sprite)) as Sprite;
				yield return new WaitForSeconds(0.3f);
				_Bullet.SetActive(false);
				_Character.SendMessage("ResetAura",SendMessageOptions.DontRequireReceiver);
				yield break;
			}
		}
		
		if(Master.LASTPET.Equals(10)) {
			if(Random.Range(0,2).Equals(0)) {
				_BulletRender.sprite		= Resources.Load("Shop/ShopP10",typeof(Sprite)) as Sprite;
				yield return new WaitForSeconds(0.3f);
				_Bullet.SetActive(false);
				_Character.SendMessage("ResetAura",SendMessageOptions.DontRequireReceiver);
				yield break;
			}
		}
		_BulletRender.sprite		= Resources.Load("Effect/Img_SBreak1",typeof(Sprite)) as Sprite;
		_Character.SendMessage("SetDead",true,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		_BulletRender.sprite		= Resources.Load("Effect/Img_SBreak2",typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(0.1f);
		_BulletRender.sprite		= Resources.Load("Effect/Img_SBreak3",typeof(Sprite)) as Sprite;
		yield return new WaitForSeconds(0.1f);
		_Bullet.SetActive(false);
	}

	/// <summary>
	/// Shared end for a box, reached from ChargeSP on timeout (HP still positive, fail sprite) or
	/// from BoxOpen at zero HP (success).
	/// </summary>
	IEnumerator EndBox() {
		Master.LOCKBTN			= true;
		if(m_nHP < 1) {
			_BonusBoxRender.sprite	= Resources.Load("Enemy/Img_SuccessBox",typeof(Sprite)) as Sprite;
			// At level 12, score is 2*4 = 8, coins 2*2 = 4, and four coin objects drop. Below
			// level 5 all three come to zero.
			_GameManager.SendMessage("AddScore",(Master.STAGELEVEL/5 * 4),SendMessageOptions.DontRequireReceiver);
			_Character.SendMessage("EarnCoin",SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("GetCoin",(Master.STAGELEVEL/5 * 2),SendMessageOptions.DontRequireReceiver);
			for(int i=0; i<(Master.STAGELEVEL/5 * 2); ++i) {
				GameObject	_Coin	= Instantiate(_DropCoin) as GameObject;
				_Coin.transform.SetParent(_DropBox.transform);
				_Coin.transform.localPosition	= new Vector2(-0.2f,-0.05f);
				_Coin.SetActive(true);
			}
		} else {
			_BonusBoxRender.sprite	= Resources.Load("Enemy/Img_FailBox",typeof(Sprite)) as Sprite;
		}
		yield return new WaitForSeconds(0.2f);

		int nAlpha		= 255;
		while(nAlpha > 55) {
			_BonusBoxRender.color	= new Color32(255,255,255,(byte)nAlpha);
			nAlpha		-= 10;
			yield return new WaitForFixedUpdate();
		}
		_GameManager.SendMessage("SetTower",SendMessageOptions.DontRequireReceiver);
		// In the coin room the box stays active after the fade.
		if(!Master.COINROOM) {
			this.gameObject.SetActive(false);
		}
	}
}
