/*
 * Drives the player figure through melee lunges, aura shots, shield absorption, death, the ghost
 * animation and revival. A new attack is accepted only while m_bMotion is false. Its type is
 * compared with Master.CURRENTTYPE: a match destroys the stone through the game manager, while a
 * mismatch hands the turn to the enemy. On stage numbers divisible by 5, a mismatch only
 * withdraws. SetDead either spends the shield or runs the death path that ends in GameOver, and
 * SetRevive reverses the death by bringing the ghost back. Several paths end with the figure
 * snapped to (-1.7, -3).
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {

    public GameObject _SoundManager;
    public GameObject _GameManager;
    public GameObject _Body;
    public GameObject _Weapon;
    public GameObject _Effect;
    public SpriteRenderer _EffRenderer;
    public GameObject _RIP;
    public GameObject _Ghost;
    public SpriteRenderer _GhostRenderer;
    public GameObject _GetCoin;
    public SpriteRenderer _CoinRenderer;
    public GameObject _Shield;
    public SpriteRenderer _ShieldRenderer;
    public GameObject _ReviveWing;
    public GameObject _PowerAura;

    public GameObject _Enemy;
    public GameObject _Boss;

    /// <summary>
    /// nType holds the last attack type. m_bMotion blocks new attacks while a lunge or shot is
    /// running. m_bShield means the next hit will be absorbed.
    /// </summary>
    int nType;
    bool m_bMotion, m_bShield;

    void OnEnable () {
        SetWeapon();

        nType = 0;

        m_bMotion = false;

        // The shield comes from owning item 2 when the object is enabled; RewardShield can also
        // grant it mid-stage.
        m_bShield = MasterData.INSTANCE.getData_Teca(2).HAVE;
        if(m_bShield) {
            _Shield.SetActive(true);
        }

        //유령의 두루마리
        if(MasterData.INSTANCE.getData_Teca(5).HAVE) {
            SetReviveWing();
        }
    }

    /// <summary>
    /// Ignored while a motion coroutine runs. Type 0 is the melee lunge; any other value fires an
    /// aura whose sprite is loaded as Effect/Img_Effect plus the number, so type 3 loads
    /// Effect/Img_Effect3.
    /// </summary>
    public void SetAttack(int type) {
        if(m_bMotion) return;

        nType = type;

        _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);

        if(nType.Equals(0)) {
            StartCoroutine("AttackMotion");
        } else {
            StartCoroutine("ShotAura");
        }
    }

    public void RewardShield() {
        m_bShield = true;
        _Shield.SetActive(true);
    }

    public void SetReviveWing() {
        _ReviveWing.SetActive(true);
    }

    public void SetPowerAura() {
        _PowerAura.SetActive(true);
    }

    IEnumerator AttackMotion() {
        m_bMotion = true;
        // Steps right until x reaches 0.85, one step per fixed update, so the move halts while
        // timeScale is 0.
        while(transform.localPosition.x < 0.85f) {
            transform.Translate(25f * Time.fixedDeltaTime, 0f, 0f);
            yield return new WaitForFixedUpdate();
        }

        // On a matching type the stone is destroyed, the figure runs back at 35 units per second,
        // then snaps to exactly (-1.7, -3) to remove overshoot. On stage numbers divisible by 5,
        // including 0, a miss only retreats; otherwise the enemy is told to attack and the figure
        // stays forward.
        if(nType.Equals(Master.CURRENTTYPE)) {
            _GameManager.SendMessage("DestroyStone");

            while(transform.localPosition.x > -1.7) {
                transform.Translate(-35f * Time.fixedDeltaTime, 0f, 0f);
                yield return new WaitForFixedUpdate();
            }
            transform.localPosition = new Vector2(-1.7f, -3f);
        } else if((Master.STAGELEVEL%5).Equals(0)) {
            while(transform.localPosition.x > -1.7) {
                transform.Translate(-35f * Time.fixedDeltaTime, 0f, 0f);
                yield return new WaitForFixedUpdate();
            }
            transform.localPosition = new Vector2(-1.7f, -3f);
        } else {
            _Enemy.SendMessage("SetAttack");
        }

        // Any retreat loop above finishes before this line runs, so an attack pressed during the
        // walk back is ignored.
        m_bMotion = false;
    }

    public void EarnCoin() {
        StartCoroutine("GetCoin");
    }

    //Other type aura atack end
    public void ResetAura() {
        // Puts the effect back at its launch point (0.6, -0.07) and walks the figure home at 5
        // units per second; the end of that walk clears Master.LOCKBTN.
        _Effect.gameObject.SetActive(false);
        _Effect.transform.localPosition = new Vector2(0.6f, -0.07f);

        StartCoroutine("ResetCharPos");
    }

    IEnumerator ResetCharPos() {
        while(transform.localPosition.x > -1.7) {
            // Flips the sprite to face back; Translate ignores scale, so the step is negative.
            transform.localScale = new Vector3(-1f, 1f, 1f);
            transform.Translate(-5f * Time.fixedDeltaTime, 0f, 0f);
            yield return new WaitForFixedUpdate();
        }
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector2(-1.7f, -3f);
        Master.LOCKBTN = false;
    }

    //Other Type Attack
    IEnumerator ShotAura() {
        m_bMotion = true;
        _Effect.gameObject.SetActive(true);
        _EffRenderer.sprite = (Sprite)Resources.Load("Effect/Img_Effect" + nType, typeof(Sprite));

        // The aura travels right at 35 units per second until x reaches 3.1; the figure itself
        // does not move.
        while(_Effect.transform.localPosition.x < 3.1f) {
            _Effect.transform.Translate(35f * Time.fixedDeltaTime, 0f, 0f);
            yield return new WaitForFixedUpdate();
        }

        // Same three outcomes as the lunge. On the enemy branch the effect is left at its far
        // position; ResetAura, the shield branch of SetDead and GhostIn each move it back.
        if(nType.Equals(Master.CURRENTTYPE)) {
            _GameManager.SendMessage("DestroyStone");

            _Effect.gameObject.SetActive(false);
            _Effect.transform.localPosition = new Vector2(0.6f, -0.07f);
        } else if((Master.STAGELEVEL%5).Equals(0)) {
            _Effect.gameObject.SetActive(false);
            _Effect.transform.localPosition = new Vector2(0.6f, -0.07f);
        } else {
            _Enemy.SendMessage("SetAttack");
        }

        m_bMotion = false;
    }

    IEnumerator GetCoin() {
        _SoundManager.SendMessage("PlaySound", 3, SendMessageOptions.DontRequireReceiver);

        _GetCoin.transform.localPosition = new Vector2(0f, 0.6f);
        _GetCoin.SetActive(true);

        // The popup starts at y 0.6 and rises 0.01 per fixed update until 0.85, about 25 steps.
        // Alpha drops by 5 each step, so it ends near 135 rather than fully transparent.
        int nAlpha = 255;
        while(_GetCoin.transform.localPosition.y < 0.85f) {
            _GetCoin.transform.Translate(0f, 0.01f, 0f);
            _CoinRenderer.color = new Color32(255, 255, 255, (byte)nAlpha);
            nAlpha -= 5;
            yield return new WaitForFixedUpdate();
        }
        _GetCoin.SetActive(false);
    }

    public void SetDead(bool bHit) {
        if(bHit) {
            // The shield absorbs the hit: the death path is skipped, the pending effect is
            // cleared, and ShieldBreak walks the figure back. On stages divisible by 5, the boss
            // is also sent ReChargeSP.
            if(m_bShield) {
                m_bShield = false;
                StartCoroutine("ShieldBreak");

                _Effect.gameObject.SetActive(false);
                _Effect.transform.localPosition = new Vector2(0.6f, -0.07f);

                //방패 먼저 방금 공격 있을시
                if((Master.STAGELEVEL%5).Equals(0)) {
                    _Boss.SendMessage("ReChargeSP", SendMessageOptions.DontRequireReceiver);
                }
                return;
            } else {
                // The pre-increment stores the new count, and the 100th such death grants item 2
                // through GetTeca(2, true).
                PlayerPrefs.SetInt("DEATHMONSTER", ++Master.DEATH_MONSTER);

                if((Master.STAGELEVEL%5).Equals(0)) {
                    SocialManager.UnlockAchievement("ACHIEVEMENT_ID_YOUARENOTREADY");
                } else {
                    SocialManager.UnlockAchievement("ACHIEVEMENT_ID_BEEPRESSED");
                }

                if(Master.DEATH_MONSTER.Equals(100)) {//간신
                    MasterData.INSTANCE.GetTeca(2, true);
                }
            }
        } else {
            // bHit false is the other death cause, counted separately; the 50th such death grants
            // item 3.
            PlayerPrefs.SetInt("DEATHWARM", ++Master.DEATH_WORM);
            SocialManager.UnlockAchievement("ACHIEVEMENT_ID_SUCCESSONFAIL");

            if(Master.DEATH_WORM.Equals(50)) {//불사신
                MasterData.INSTANCE.GetTeca(3, true);
            }
        }

        // Death swaps the body for the RIP object. Reward type 11 is spent here, which also
        // removes the power aura.
        _Body.SetActive(false);
        _RIP.SetActive(true);

        if(Master.REWARDTYPE.Equals(11)) {
            Master.REWARDTYPE = 0;
            _PowerAura.SetActive(false);
        }

        // GhostOut is started by name, so SetRevive can stop it by name; GameOver is sent after
        // the ghost animation begins.
        StartCoroutine("GhostOut");

        _GameManager.SendMessage("GameOver");
    }

    IEnumerator ShieldBreak() {
        // Three break frames play 0.15 seconds apart, about 0.45 seconds of scaled time in all;
        // then the figure retreats and Master.LOCKBTN is released.
        _ShieldRenderer.sprite = (Sprite)Resources.Load("Effect/Img_ShieldBreak1", typeof(Sprite));
        yield return new WaitForSeconds(0.15f);
        _ShieldRenderer.sprite = (Sprite)Resources.Load("Effect/Img_ShieldBreak2", typeof(Sprite));
        yield return new WaitForSeconds(0.15f);
        _ShieldRenderer.sprite = (Sprite)Resources.Load("Effect/Img_ShieldBreak3", typeof(Sprite));
        yield return new WaitForSeconds(0.15f);
        _Shield.SetActive(false);

        while(transform.localPosition.x > -1.7) {
            transform.Translate(-35f * Time.fixedDeltaTime, 0f, 0f);
            yield return new WaitForFixedUpdate();
        }
        transform.localPosition = new Vector2(-1.7f, -3f);

        Master.LOCKBTN = false;
    }

    public void SetWeapon() {
        // Loads Weapon/Weapon plus Master.LASTWEAPON and copies that weapon's POWER into
        // Master.POWER, so a weapon change only takes effect through this call.
        _Weapon.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("Weapon/Weapon" + Master.LASTWEAPON, typeof(Sprite));
        Master.POWER = MasterData.INSTANCE.getData_Weapon(Master.LASTWEAPON).POWER;
    }

    IEnumerator GhostOut() {
        // The scale is reset here because GhostIn leaves the ghost flipped to -1.
        _Ghost.transform.localScale = new Vector3(1f, 1f, 1f);
        _GhostRenderer.sprite = (Sprite)Resources.Load("Effect/Img_Ghost", typeof(Sprite));

        _Ghost.SetActive(true);
        _Ghost.transform.localPosition = new Vector2(0.6f, 0.6f);
        // The ghost drifts 0.01 per fixed step in both x and y, from 0.6 to 5.7, which takes about
        // 510 steps.
        while(_Ghost.transform.localPosition.x < 5.7f) {
            _Ghost.transform.Translate(0.01f, 0.01f, 0f);
            yield return new WaitForFixedUpdate();
        }
        _Ghost.SetActive(false);
    }

    /// <summary>
    /// 부활 날개 아이템
    /// </summary>
    public void SetRevive() {
        StopCoroutine("GhostOut");
        _ReviveWing.SetActive(false);
        StartCoroutine("GhostIn");
    }

    IEnumerator GhostIn() {
        _Ghost.SetActive(true);
        // The ghost moves back 0.06 per step while flipped, then snaps to (0.02, 0.7) once x is at
        // or below 0.6.
        while(_Ghost.transform.localPosition.x > 0.6f) {
            _Ghost.transform.localScale = new Vector3(-1f, 1f, 1f);
            _Ghost.transform.Translate(-0.06f, -0.06f, 0f);
            yield return new WaitForFixedUpdate();
        }
        _Ghost.transform.localPosition = new Vector2(0.02f, 0.7f);

        // The revive frames play 0.2 seconds apart. RIP is swapped back for the body at the third
        // frame, and the ghost hides 0.3 seconds later.
        _GhostRenderer.sprite = (Sprite)Resources.Load("Effect/Img_Revive1", typeof(Sprite));
        _Effect.gameObject.SetActive(false);
        _Effect.transform.localPosition = new Vector2(0.6f, -0.07f);

        yield return new WaitForSeconds(0.2f);
        _GhostRenderer.sprite = (Sprite)Resources.Load("Effect/Img_Revive2", typeof(Sprite));
        yield return new WaitForSeconds(0.2f);
        _GhostRenderer.sprite = (Sprite)Resources.Load("Effect/Img_Revive3", typeof(Sprite));
        _RIP.SetActive(false);

        _SoundManager.SendMessage("PlaySound", 4, SendMessageOptions.DontRequireReceiver);
        _Body.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        _Ghost.SetActive(false);

        // Same walk home as ResetCharPos, but it ends by sending ReviveEnd instead of clearing
        // LOCKBTN.
        while(transform.localPosition.x > -1.7) {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            transform.Translate(-5f * Time.fixedDeltaTime, 0f, 0f);
            yield return new WaitForFixedUpdate();
        }
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector2(-1.7f, -3f);

        _GameManager.SendMessage("ReviveEnd");
    }
}
