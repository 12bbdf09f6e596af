/*
 * Runs one scene of a side-scrolling tower-breaking game: the lobby, the run itself, the coin-room
 * variant, rewarded video offers and the results screen. Awake and OnEnable set language texts and
 * lobby panels, then either wait for a start or, when Master.AUTOREPLAY is set, go straight to
 * StartGame. Each stage flows SetTower, MoveTower, StoneBreak (fed by DestroyStone), then SetTower
 * again, while MoveDarkWorm advances a chasing worm whose arrival sends SetDead to the character.
 * Shared state lives in static Master fields such as STAGELEVEL, LOCKBTN, COINROOM and REWARDTYPE,
 * with persisted values written to PlayerPrefs as they change. Returning home, replaying, changing
 * language and entering the coin room all reload the "Game" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	#region 선언부
	/// <summary>
	/// Only read in StartGame, where a true value suppresses the review request.
	/// </summary>
	bool m_bIsOneStore;
	public GameObject _UpdateNotice;
	public GameObject _SoundManager;
	/// <summary>
	/// _Stone and _StoneRenderer are parallel arrays indexed by height; a tower uses nTowerSize - 1
	/// of them, at most 7 when nTowerSize reaches its maximum of 8.
	/// </summary>
	public GameObject[] _Stone = new GameObject[7];
	public SpriteRenderer[] _StoneRenderer = new SpriteRenderer[7];
	public GameObject _Btn_Start;
	public GameObject _Pnl_InScore;
	public GameObject _Pnl_Score;
	public GameObject _Pnl_Shop;
	public GameObject _Pnl_BookStore;
	public GameObject _Pnl_Comics;
	public GameObject _Btn_SetA;
	public GameObject _Btn_SetB;
	public GameObject _Btn_Revive;
	public GameObject _Btn_RewardVideo;
	public GameObject _Img_RVideo;
	public GameObject _Img_RNews;
	public Image _Img_TimeGauge;
	public Image _Img_Warning;
	/// <summary>
	/// Fraction of the gap left between worm and character, about 1 when the chase starts and 0 at
	/// contact; drives the time gauge.
	/// </summary>
	float fDistance;
	public Text _Txt_HelloWord;
	public Text _Txt_CurLanguage;
	public GameObject _Pnl_Help;
	public GameObject _Pnl_Review;
	public GameObject _Pnl_WTG;
	public Animator _WelcomeAnim;
	public GameObject _Pnl_SpeedUp;
	public Text _Txt_SpeedPnl;
	public GameObject _Btn_CoinRush;
	public GameObject _Pnl_Bonus;
	public Text _Txt_CoinRush;
	public GameObject _Img_ADCoinRush;
	public GameObject _Pnl_GetTeca;
	public Text _Txt_TecaName;
	public Image _Img_Teca;
	public Text _Txt_Description;
	public Text _Txt_Bonus;
	public Text _Txt_GT_Get;
	public GameObject _UI_SpeechBubble;
	public Text _Txt_Speech;
	public Text _Txt_Score;
	public Text _Txt_Gold;
	public GameObject _Txt_NewRecord;
	public Text _Txt_ResultScore;
	public Text _Txt_HighScore;
	public GameObject _Pnl_Event;
	public GameObject _Go_Event;
	public GameObject _Character;
	public GameObject _FarBG;
	public GameObject _NearBG;
	public GameObject _DarkWorm;
	public GameObject _RealUI;
	public GameObject _FakeUI;
	public GameObject _Btn_ModeSelect;
	public GameObject _EnemySet;
	public GameObject _TopStone;
	public SpriteRenderer _TopStoneRenderer;
	public GameObject _Enemy;
	public SpriteRenderer _EnemyRenderer;
	public GameObject _Effecter;
	public SpriteRenderer _EffecterRenderer;
	public GameObject _Boss;
	public GameObject _BonusBox;
	public GameObject _GoldBG_F;
	public GameObject _GoldBG_N;
	/// <summary>
	/// nCurrentPos counts hits on the current tower; nScore is the run score, or in the coin room a
	/// countdown in tenths of a second.
	/// </summary>
	int nTowerSize, nCurrentPos, nScore, nKillCount;
	/// <summary>
	/// Speeds are in units per second, scaled by Time.fixedDeltaTime each tick; fSpeed_Level grows
	/// with stages, fSpeed_DecreaseDarkWorm comes from pets, tecas and relics.
	/// </summary>
	float fSpeed_Level, fSpeed_DarkWorm, fSpeed_DecreaseDarkWorm;
	/// <summary>
	/// Extra leftward push on the worm applied only while a new stage scrolls in.
	/// </summary>
	float fSpeed_TecaSpeed;
	/// <summary>
	/// Flipped every MoveTower tick so the character bobs by 0.01 up and down while walking.
	/// </summary>
	float fShakeY = 0.01f;
	bool bAutoRevive;
	/// <summary>
	/// bTecaRevive marks this run's one automatic revive as spent; bUserRevive marks a video
	/// revive, which hides the revive button at the next game over.
	/// </summary>
	bool bTecaRevive, bUserRevive;
	/// <summary>
	/// Stone type (1 or 2) per tower height, index 0 at the bottom; the top stone's type also picks
	/// the enemy sprite.
	/// </summary>
	int[] arType = new int[8];
	public GameObject[] _Pet = new GameObject[12];
	public GameObject[] _Teca = new GameObject[5];
	#endregion
	#region 내부 생명주기
	// Use this for initialization
	void Awake()
	{
		// Frame rate is fixed at 60 and the screen kept awake; SetLanguage runs here so texts are
		// set before OnEnable.
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		SetLanguage();

		if (Master.FIRSTLOAD)
		{
			// Data tables are read on the first scene load only; a language change rereads them
			// itself before reloading.
			MasterData.INSTANCE.ReadDataFile();
			
		}
	}

	void OnEnable()
	{
		if (Master.FIRSTOPEN)
		{
			#region 도감 오픈
			// The flag is saved so the comics panel opens by itself only on the very first launch.
			PlayerPrefs.SetInt("FIRSTOPEN", 1);
			Master.FIRSTOPEN = false; _Pnl_Comics.SetActive(true);
			#endregion
		}

		if (Master.UPDATENOTICE)
		{
			Master.UPDATENOTICE = false;

			// The update notice shows only in language 0; in any language the flag is still
			// cleared.
			if (Master.LANGUAGE.Equals(0))
			{
				_UpdateNotice.SetActive(true);
			}
		}

		_Txt_Score.text = Master.HIGHSCORE.ToString();
		_Txt_Gold.text = Master.GOLD.ToString();

		if (Master.ISEVENT)
		{
			// The event panel opens by itself once per DAYFIRST period; otherwise only through
			// OpenEventPanel.
			if (Master.DAYFIRST)
			{
				_Pnl_Event.SetActive(true);
				Master.DAYFIRST = false;
			}
		}

		RefreshPet();
		SetTeca();

		// STAGELEVEL 0 marks the lobby; EndVideo and Btn_Shop test for it, and the first SetTower
		// call turns it into 1.
		Master.STAGELEVEL = 0;

		// On the first load the welcome panel waits for Btn_TouchToStart; on a reload it is
		// dismissed at once, and an auto-replay skips the lobby.
		if (Master.FIRSTLOAD)
		{
			_Pnl_WTG.SetActive(true);
		}
		else
		{
			DisableWTG();

			if (Master.AUTOREPLAY)
			{
				_SoundManager.SendMessage("OnBGM", SendMessageOptions.RequireReceiver);

				Master.AUTOREPLAY = false;

				// A coin-room replay shows the gold backgrounds and resets an earned coin-rush
				// counter to 0; a phase of -1, set when the room was bought by video, is left as
				// is.
				if (Master.COINROOM)
				{
					_GoldBG_F.SetActive(true);
					_GoldBG_N.SetActive(true);

					if (Master.COINRUSHPHASE > 0)
					{
						Master.COINRUSHPHASE = 0;
						PlayerPrefs.SetInt("COINRUSHPHASE", Master.COINRUSHPHASE);
					}
				}

				_FakeUI.SetActive(false);
				_Btn_ModeSelect.SetActive(false);
				_Btn_Start.SetActive(false);

				StartGame();
			}
		}
	}
	#endregion
	#region 버튼 관련함수
	void SetLanguage()
	{
		// Only values 0 and 1 are handled; any other value leaves these texts unchanged.
		switch (Master.LANGUAGE)
		{
			case 0:
				_Txt_HelloWord.text = "터치하세요!";
				_Txt_CurLanguage.text = "한국어";
				break;
			case 1:
				_Txt_HelloWord.text = "Touch Me!";
				_Txt_CurLanguage.text = "English";
				break;
		}

		SetDialog();
	}

	void SetDialog()
	{
		switch (Master.LANGUAGE)
		{
			case 0:

				// The int overload of Random.Range excludes its upper bound, so this picks 0 to
				// 42.
				switch (Random.Range(0, 43))
				{
					case 0:
						_Txt_Speech.text = "모험각";
						break;
					case 1:
						_Txt_Speech.text = "곰을 뒤집으면 문이지?";
						break;
					case 2:
						_Txt_Speech.text = "더 좋은 무기가 가지고 싶어요";
						break;
					case 3:
						_Txt_Speech.text = "힘을 내요 슈퍼빠월~";
						break;
					case 4:
						_Txt_Speech.text = "동영상도 좀 봐주세요";
						break;
					case 5:
						_Txt_Speech.text = "카페를 만들어보려고 해!";
						break;
					case 6:
						_Txt_Speech.text = "파이에 햇볕을..\n파이썬!!";
						break;
					case 7:
						_Txt_Speech.text = "나는 아재가 아니예요!";
						break;
					case 8:
						_Txt_Speech.text = "요즘은 말을 배우고 있어요!";
						break;
					case 9:
						_Txt_Speech.text = "손이 눈보다\n빠를까 ㅋㅋㅋ";
						break;
					case 10:
						_Txt_Speech.text = "대사를 모집해 볼까나?";
						break;
					case 11:
						_Txt_Speech.text = "리뷰는 쓰고 왔겠지?";
						break;
					case 12:
						_Txt_Speech.text = "내 뒤에 상점있다!";
						break;
					case 13:
						_Txt_Speech.text = "귀여운 병아리를 보았니?";
						break;
					case 14:
						_Txt_Speech.text = "범고래도 언젠가는....";
						break;
					case 15:
						_Txt_Speech.text = "나는 한다!\n게임을!";
						break;
					case 16:
						_Txt_Speech.text = "리뷰로 대사 추천 받아요!";
						break;
					case 17:
						_Txt_Speech.text = "별은 다섯개가 모여야 좋아";
						break;
					case 18:
						_Txt_Speech.text = "벌레 싫어!";
						break;
					case 19:
						_Txt_Speech.text = "숨겨왔던 나의..?";
						break;
					case 20:
						_Txt_Speech.text = "집에 가고 싶다\nㅋㅋㅋㅋㅋㅋ";
						break;
					case 21:
						_Txt_Speech.text = "나홀로 이곳에\nㅠㅠ";
						break;
					case 22:
						_Txt_Speech.text = "테카 하셨어요?";
						break;
					case 23:
						_Txt_Speech.text = "323232FF\n버그 아니다!";
						break;
					case 24:
						_Txt_Speech.text = "무기를 바꾸면 점수가 높아져!";
						break;
					case 25:
						_Txt_Speech.text = "저 동상이 바로 상점이야!";
						break;
					case 26:
						_Txt_Speech.text = "테카 할줄 안다\n사람의 말!";
						break;
					case 27:
						_Txt_Speech.text = "조금만 기다려\n업데이트할게..";
						break;
					case 28:
						_Txt_Speech.text = "목표는 피쳐드고\n목포는 항구야!";
						break;
					case 29:
						_Txt_Speech.text = "검은 벌레를 보았니?";
						break;
					case 30:
						_Txt_Speech.text = "점수의 비결은 광고!?";
						break;
					case 31:
						_Txt_Speech.text = "광고주는\n언제나 대환영!";
						break;
					case 32:
						_Txt_Speech.text = "너네 세상은\n어지럽다며?";
						break;
					case 33:
						_Txt_Speech.text = "보스 레이드\n업데이트 예정!";
						break;
					case 34:
						_Txt_Speech.text = "함께하지 않아도\n펫의 효과는 적용!";
						break;
					case 35:
						_Txt_Speech.text = "유령이랑 뱁새는\n같이 다녀야만...";
						break;
					case 36:
						_Txt_Speech.text = "빨간상자는 TV\n파란상자는 신문";
						break;
					case 37:
						_Txt_Speech.text = "누가 그러던데\n테카는 혜자랬어";
						break;
					case 38:
						_Txt_Speech.text = "내 손은\n눈보다 빠르지!";
						break;
					case 39:
						_Txt_Speech.text = "내 크고 아름다운\n창을 받아라...?";
						break;
					case 40:
						_Txt_Speech.text = "테카 코믹스\n2화 발행!!";
						break;
					case 41:
						_Txt_Speech.text = "이불 밖은 위험해\n아야 손시려";
						break;
					case 42:
						_Txt_Speech.text = "소리를 켜면\n더 재밌어!";
						break;
					default:
						_Txt_Speech.text = "퇴근각";
						break;
				}

				break;
			case 1:
				_Txt_Speech.text = "I'm TECA";
				break;
		}
	}

	public void Btn_LanguageChg(bool bRight)
	{
		if (bRight)
		{
			// The language cycles between 0 and 1 in both directions. The tables are read again
			// and the scene reload applies the new texts.
			if ((++Master.LANGUAGE).Equals(2))
			{
				Master.LANGUAGE = 0;
			}
		}
		else
		{
			if ((--Master.LANGUAGE).Equals(-1))
			{
				Master.LANGUAGE = 1;
			}
		}

		// The new value is saved before the reload so it survives an app restart.
		PlayerPrefs.SetInt("LANGUAGE", Master.LANGUAGE);
		MasterData.INSTANCE.ReadDataFile();
		SceneManager.LoadScene("Game");
	}

	public void Btn_TouchToStart()
	{
		SocialManager.Init();
		_WelcomeAnim.Play("WelcomeToGame");
		// DisableWTG runs 2 seconds later, giving the WelcomeToGame animation time to play before
		// the panel closes.
		Invoke("DisableWTG", 2f);
	}

	void DisableWTG()
	{
		_Pnl_WTG.SetActive(false);
		_SoundManager.SendMessage("OnBGM", SendMessageOptions.RequireReceiver);

		// The reward offer is chosen whenever the lobby becomes visible, on every non-replay load.
		SetRewardType();
	}

	void SetRewardType()
	{
		// With a video ready, types 1 to 4 are offered, or one time in five, when a news ad is
		// also ready, news types 11 to 13; with only news ready, news is offered. With neither,
		// REWARDTYPE keeps its earlier value and the button stays hidden.
		if (SocialManager.CheckAdsHaveOnly())
		{
			_Btn_RewardVideo.SetActive(true);

			if (SocialManager.isHaveNews() && Random.Range(0, 5).Equals(0))
			{
				_Img_RNews.SetActive(true);
				Master.REWARDTYPE = Random.Range(11, 14);
			}
			else
			{
				_Img_RVideo.SetActive(true);
				Master.REWARDTYPE = Random.Range(1, 5);
			}
		}
		else if (SocialManager.isHaveNews())
		{
			_Btn_RewardVideo.SetActive(true);

			_Img_RNews.SetActive(true);
			Master.REWARDTYPE = Random.Range(11, 14);
		}

		//뉴스 아이템 종류
		//11 = 공격력증가
		//12 = 사이드배리어
		//13 = 부활

		switch (Master.REWARDTYPE)
		{
			// Offers for owned effects are downgraded: with teca 2 owned, 2 becomes 1 and 12
			// becomes 11; with teca 5 owned, 3 becomes 1 and 13 becomes 11. Any other value, 4 and
			// 0 included, ends as 4.
			case 1:
			case 11:
				break;
			case 2:
			case 12:
				if (MasterData.INSTANCE.getData_Teca(2).HAVE)
				{
					Master.REWARDTYPE -= 1;
				}
				break;
			case 3:
			case 13:
				if (MasterData.INSTANCE.getData_Teca(5).HAVE)
				{
					Master.REWARDTYPE -= 2;
				}
				break;
			default:
				Master.REWARDTYPE = 4;
				break;
		}
	}

	void StartGame()
	{
		if (_Btn_RewardVideo.activeSelf)
		{
			// An offer still up when the run starts lapses.
			RewardBtnOut();
			Master.REWARDTYPE = 0;
		}

		_Go_Event.SetActive(false);
		_RealUI.SetActive(false);
		// Input stays locked until MoveTower has brought in the first tower.
		Master.LOCKBTN = true;
		// Clearing FIRSTLOAD makes every later reload skip the welcome panel.
		Master.FIRSTLOAD = false;
		// InitGame must come first: SetTower's coin-room branch reads the nScore it sets.
		InitGame(); SetTower();

		#region 리뷰 요청
		// The review panel appears once, after a high score of 200 or more; the flag is cleared
		// and saved as it opens.
		if (!m_bIsOneStore && Master.REQREVIEW && Master.HIGHSCORE > 199)
		{
			Master.REQREVIEW = false;
			PlayerPrefs.SetInt("REQREVIEW", 1);
			_Pnl_Review.SetActive(true);
		}
		#endregion
	}

	void InitGame()
	{
		nScore = 0; _Txt_Score.text = nScore.ToString(); _Txt_Gold.text = Master.GOLD.ToString();

		switch (Master.LANGUAGE)
		{
			case 0:
				SetDialog();
				break;
			case 1:
				_Txt_Speech.text = "GoGoGo";
				break;
		}

		fSpeed_Level = 0f;
		fSpeed_DecreaseDarkWorm = 0f;
		// Base worm speed is 0.3 and the base push back during stage transitions 0.35, both in
		// units per second.
		fSpeed_DarkWorm = 0.3f;
		fSpeed_TecaSpeed = 0.35f;
		fDistance = 1f;
		bTecaRevive = false;
		bUserRevive = false;

		// In the coin room nScore is a countdown of 150 ticks plus 10 per relic 5 level, shown in
		// whole seconds; relic level 2 gives 170, shown as 17.
		if (Master.COINROOM)
		{
			nScore = 150 + (MasterData.INSTANCE.getData_Relic(5).LEVEL * 10);
			_Txt_Score.text = (nScore / 10).ToString();
			StartCoroutine("CoinRoomCount");
		}
		else
		{
			// Pets and tecas apply only outside the coin room. Example: pets 2 and 8 with teca 3
			// slow the worm by 0.003 + 0.005 + 0.01 = 0.018, so at stage speed 0 it advances at
			// 0.282.
			if (MasterData.INSTANCE.getData_Pet(1).HAVE)
			{
				nScore += 10;
				_Txt_Score.text = nScore.ToString();
			}
			if (MasterData.INSTANCE.getData_Pet(2).HAVE)
			{
				fSpeed_DecreaseDarkWorm += 0.003f;
			}

			if (MasterData.INSTANCE.getData_Pet(6).HAVE)
			{
				nScore += 50;
				_Txt_Score.text = nScore.ToString();
			}
			if (MasterData.INSTANCE.getData_Pet(8).HAVE)
			{
				fSpeed_DecreaseDarkWorm += 0.005f;
			}

			if (MasterData.INSTANCE.getData_Teca(3).HAVE)
			{
				fSpeed_DecreaseDarkWorm += 0.01f;
			}
			// Teca 5 grants the single automatic revive that GameOver consumes.
			if (MasterData.INSTANCE.getData_Teca(5).HAVE)
			{
				_Character.SendMessage("SetReviveWing", SendMessageOptions.RequireReceiver);
				bAutoRevive = true;
			}

			// Each relic 6 level slows the worm by 0.001; each relic 8 level adds 0.01 to its push
			// back during transitions.
			fSpeed_DecreaseDarkWorm += (MasterData.INSTANCE.getData_Relic(6).LEVEL * 0.001f);
			fSpeed_TecaSpeed += (MasterData.INSTANCE.getData_Relic(8).LEVEL * 0.01f);
		}

		// The interstitial is loaded at run start; a news ad is requested only if none is already
		// held.
		SocialManager.GMADFull_Load();

		if (!SocialManager.isHaveNews())
		{
			SocialManager.GMADNews_Load();
		}
	}

	IEnumerator CoinRoomCount()
	{
		// The countdown begins one second into the run.
		yield return new WaitForSeconds(1f);
		_Img_Warning.gameObject.SetActive(true);
		float fTemp = 1f;

		// One tick per 0.1 second until nScore reaches 0, so 150 ticks last about 15 seconds, then
		// GameOver.
		while (--nScore > 0)
		{
			_Txt_Score.text = (nScore / 10).ToString();
			// fTemp is the fraction of 150 left: from 1 down to 0.5 the gauge shifts green to
			// yellow, below 0.5 yellow to red; 0.75 gives red 0.5, 0.25 gives green 0.5.
			fTemp = nScore / 150f; if (fTemp >= 0.5f) { _Img_TimeGauge.color = new Color((1f - fTemp) * 2f, 1, 0, 1); }
			else { _Img_TimeGauge.color = new Color(1, fTemp * 2f, 0, 1); }
			_Img_TimeGauge.fillAmount = fTemp;
			// The warning overlay turns opaque as time runs out.
			_Img_Warning.color = new Color(1, 1, 1, 1f - fTemp);

			yield return new WaitForSeconds(0.1f);
		}

		_Txt_Score.text = "0";
		GameOver();
	}

	public void SetTeca()
	{
		for (int nIdx = 0; nIdx < Master.MAXTECA; nIdx++)
		{
			// Teca ids are 1-based while _Teca is 0-based, so _Teca[0] shows teca 1.
			_Teca[nIdx].SetActive(MasterData.INSTANCE.getData_Teca(nIdx + 1).HAVE);
		}
	}
	#endregion
	#region 스테이지 관련
	public void SetChaseLevel()
	{
		// Coroutines here are started by name so StopCoroutine with the same string can end them.
		StartCoroutine("SetDarkWorm");
	}

	IEnumerator SetDarkWorm()
	{
		_SoundManager.SendMessage("PlayBG", 2, SendMessageOptions.RequireReceiver);
		_UI_SpeechBubble.SetActive(true);

		switch (Master.LANGUAGE)
		{
			case 0:
				_Txt_Speech.text = "벌레!?";
				break;
			case 1:
				_Txt_Speech.text = "Worm!?";
				break;
		}

		// The worm enters from local x -5.3 at 0.4 units per second until its world x reaches
		// -4.6; then SetTower brings the next stage and the chase proper begins.
		_DarkWorm.transform.localPosition = new Vector2(-5.3f, -2.1f);

		while (_DarkWorm.transform.position.x < -4.6f)
		{
			_DarkWorm.transform.Translate(0.4f * Time.fixedDeltaTime, 0, 0);
			yield return new WaitForFixedUpdate();
		}

		SetTower(); StartCoroutine("MoveDarkWorm"); _UI_SpeechBubble.SetActive(false);
	}

	IEnumerator MoveDarkWorm()
	{
		_Img_Warning.gameObject.SetActive(true);

		while (_DarkWorm.transform.position.x < -2f)
		{
			// Net advance is base plus stage speed minus pet, teca and relic reductions.
			_DarkWorm.transform.Translate((fSpeed_DarkWorm + fSpeed_Level - fSpeed_DecreaseDarkWorm) * Time.fixedDeltaTime, 0, 0);
			// Maps worm x to a gauge fraction: x -4.6 gives about 1.0, x -3.3 gives 0.5, x -2
			// gives 0, where the loop ends.
			fDistance = (2 + _DarkWorm.transform.position.x) * -0.385f;

			if (fDistance >= 0.5f) { _Img_TimeGauge.color = new Color((1f - fDistance) * 2f, 1, 0, 1); }
			else { _Img_TimeGauge.color = new Color(1, fDistance * 2f, 0, 1); }

			_Img_TimeGauge.fillAmount = fDistance;
			_Img_Warning.color = new Color(1, 1, 1, 1f - fDistance);

			yield return new WaitForFixedUpdate();
		}

		// At x -2 input locks, a charging boss stops and the caught sound plays.
		Master.LOCKBTN = true;
		if (_Boss.activeSelf) { _Boss.SendMessage("StopCharge", SendMessageOptions.RequireReceiver); }
		_SoundManager.SendMessage("PlaySound", 8, SendMessageOptions.RequireReceiver);
		int nAlpha = 255;

		// Alpha falls from 255 to 185 in steps of 2, 35 fixed ticks, before SetDead is sent;
		// ReviveAnim restores full white.
		while (nAlpha > 185)
		{
			_DarkWorm.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, System.Convert.ToByte(nAlpha)); nAlpha -= 2;
			yield return new WaitForFixedUpdate();
		}

		_Character.SendMessage("SetDead", false, SendMessageOptions.RequireReceiver);
	}

	public void SetTower()
	{
		// Input stays locked until MoveTower has delivered the new stage.
		Master.LOCKBTN = true;

		if (Master.COINROOM)
		{
			// A spent coin-room countdown ends the chain here; otherwise every coin-room stage is
			// a bonus box and STAGELEVEL rises by 5 per box.
			if (nScore < 1)
			{
				return;
			}
			else
			{
				Master.STAGELEVEL += 5; _SoundManager.SendMessage("BGMSpeedUp", SendMessageOptions.RequireReceiver);
				_EnemySet.transform.position = new Vector2(6.5f, -3.05f); CreateBonus();
				StartCoroutine("MoveTower");
				return;
			}
		}

		// Panels reflect the stage just cleared, before the increment: 0 shows Start!, multiples
		// of 20 advance coin rush, other multiples of 5 show Great! at 5, Hurry Up! at 10 and
		// Speed Up! after. Stage speed grows by 0.005 at 10, at each multiple of 20 and at each
		// other multiple of 5 above 10.
		if (Master.STAGELEVEL.Equals(0))
		{
			// Switching off before on lets the panel enable again even if it was still showing.
			_Pnl_SpeedUp.SetActive(false);
			_Txt_SpeedPnl.text = "Start!";
			_Pnl_SpeedUp.SetActive(true);
		}
		else if ((Master.STAGELEVEL % 20).Equals(0))
		{
			_Pnl_Bonus.SetActive(false); SetCoinRushLevel(); fSpeed_Level += 0.005f;
			_SoundManager.SendMessage("BGMSpeedUp", SendMessageOptions.RequireReceiver); _Pnl_Bonus.SetActive(true);
		}
		else if ((Master.STAGELEVEL % 5).Equals(0))
		{
			_Pnl_SpeedUp.SetActive(false);

			if (Master.STAGELEVEL.Equals(5))
			{
				_Txt_SpeedPnl.text = "Great!";
			}
			else if (Master.STAGELEVEL.Equals(10))
			{
				_Txt_SpeedPnl.text = "Hurry Up!"; fSpeed_Level += 0.005f;
			}
			else
			{
				_Txt_SpeedPnl.text = "Speed Up!"; _SoundManager.SendMessage("BGMSpeedUp", SendMessageOptions.RequireReceiver); fSpeed_Level += 0.005f;
			}

			_Pnl_SpeedUp.SetActive(true);
		}

		++Master.STAGELEVEL;
		// Height is drawn from 1 to one less than min(9, stage/10 + 3): stage 1 gives 1 or 2,
		// stage 25 gives 1 to 4, from stage 60 on 1 to 8.
		nTowerSize = Random.Range(1, Mathf.Min(9, (Master.STAGELEVEL / 10) + 3));
		_EnemySet.transform.position = new Vector2(6.5f, -3.05f);

		// Every 20th stage is a bonus box, every other 5th a boss, the rest a stone tower whose
		// bottom type becomes the one to match.
		if ((Master.STAGELEVEL % 20).Equals(0)) { CreateBonus(); }
		else if ((Master.STAGELEVEL % 5).Equals(0)) { CreateBoss(); }
		else { CreateStoneTower(); nCurrentPos = 0; Master.CURRENTTYPE = arType[nCurrentPos]; }

		StartCoroutine("MoveTower");

		// The worm is held at x -6.5 or closer so repeated transitions cannot push it further
		// back.
		if (_DarkWorm.transform.localPosition.x < -6.5f)
		{
			_DarkWorm.transform.localPosition = new Vector2(-6.5f, -2.1f);
		}
	}

	void SetCoinRushLevel()
	{
		_SoundManager.SendMessage("PlaySound", 4, SendMessageOptions.RequireReceiver);
		// The phase counts 20-stage milestones and is saved at once; phase 9 completes the title
		// and grants 100 coins per relic 9 level.
		PlayerPrefs.SetInt("COINRUSHPHASE", ++Master.COINRUSHPHASE);

		if (Master.COINRUSHPHASE.Equals(9))
		{
			//초기 보유 코인
			if (MasterData.INSTANCE.getData_Relic(9).LEVEL > 0)
			{
				_Character.SendMessage("EarnCoin", SendMessageOptions.RequireReceiver);
				GetCoin(MasterData.INSTANCE.getData_Relic(9).LEVEL * 100);
			}
		}

		// Each phase highlights one more letter of the title; above 9 the whole title stays lit.
		if (Master.COINRUSHPHASE < 1) { _Txt_CoinRush.text = "C O I N - R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(1)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C</color> O I N - R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(2)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O</color> I N - R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(3)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I</color> N - R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(4)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N</color> - R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(5)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N -</color> R U S H"; }
		else if (Master.COINRUSHPHASE.Equals(6)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N - R</color> U S H"; }
		else if (Master.COINRUSHPHASE.Equals(7)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N - R U</color> S H"; }
		else if (Master.COINRUSHPHASE.Equals(8)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N - R U S</color> H"; }
		else if (Master.COINRUSHPHASE.Equals(9)) { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N - R U S H</color>"; }
		else { _Txt_CoinRush.text = "<color=#F1FF0BFF>C O I N - R U S H</color>"; }
	}

	IEnumerator MoveTower()
	{
		// The enemy set moves at 4 units per second from x 6.5 to 1.8, about 1.2 seconds, while
		// both background layers scroll and wrap.
		while (_EnemySet.transform.localPosition.x > 1.8f)
		{
			_Character.transform.Translate(0, fShakeY, 0); fShakeY = -fShakeY;
			_EnemySet.transform.Translate(-4 * Time.fixedDeltaTime, 0, 0);
			_FarBG.transform.Translate(-(0.5f + fSpeed_Level) * Time.fixedDeltaTime, 0, 0);

			if (_FarBG.transform.position.x < -22.0f)
			{
				_FarBG.transform.position = new Vector2(-1.52f, 0);
			}

			// All three speeds are positive, so during a transition the worm always loses ground.
			_DarkWorm.transform.Translate(-(fSpeed_DarkWorm + fSpeed_Level + fSpeed_TecaSpeed) * Time.fixedDeltaTime, 0, 0);
			_NearBG.transform.Translate(-4 * Time.fixedDeltaTime, 0, 0);

			if (_NearBG.transform.position.x < -7.2f)
			{
				_NearBG.transform.position = Vector2.zero;
			}

			// On the first stage the lobby UI slides left and the mode button up, scaled to screen
			// height against 1280 pixels, until both are hidden.
			if (_FakeUI.activeSelf)
			{
				if (_FakeUI.transform.position.x < -6.8f)
				{
					_FakeUI.SetActive(false);
					_Btn_ModeSelect.SetActive(false);
				}
				else
				{
					_FakeUI.transform.Translate(-4 * Time.fixedDeltaTime, 0, 0);
					_Btn_ModeSelect.transform.Translate(0, 140 * Time.fixedDeltaTime * (Screen.height / 1280f), 0);
				}
			}

			yield return new WaitForFixedUpdate();
		}

		// Positions are snapped at the end so per-tick overshoot does not carry over.
		_UI_SpeechBubble.SetActive(false);
		_Character.transform.position = new Vector2(-1.7f, -3f);
		_EnemySet.transform.position = new Vector2(1.8f, -3.05f);
		// Bonus boxes and bosses are started only once in place, and only then does input unlock.
		if (Master.COINROOM || (Master.STAGELEVEL % 20).Equals(0)) { _BonusBox.SendMessage("SetBoss", SendMessageOptions.RequireReceiver); }
		else if ((Master.STAGELEVEL % 5).Equals(0)) { _Boss.SendMessage("SetBoss", SendMessageOptions.RequireReceiver); }
		Master.LOCKBTN = false;

		// The help panel appears on stage 1 only while HELP_ON is set.
		if (Master.HELP_ON && Master.STAGELEVEL.Equals(1))
		{
			_Pnl_Help.SetActive(true);
		}
	}

	void CreateStoneTower()
	{
		nCurrentPos = 0; int nType;

		// Stones sit 0.82 apart with the top stone 0.06 higher and the enemy above. Example
		// nTowerSize 3: stones at 0 and 0.82, top at 1.70, enemy at 2.56.
		for (int nCnt = 0; nCnt < nTowerSize - 1; nCnt++)
		{
			nType = Random.Range(1, 3); _Stone[nCnt].SetActive(true);
			_StoneRenderer[nCnt].sprite = (Sprite)Resources.Load("Sprite/Img_Stone0" + nType, typeof(Sprite));
			_Stone[nCnt].transform.localPosition = new Vector2(0, nCnt * 0.82f); arType[nCurrentPos++] = nType;
		}

		nType = Random.Range(1, 3); _TopStone.SetActive(true);
		_TopStoneRenderer.sprite = (Sprite)Resources.Load("Sprite/Img_Stone1" + nType, typeof(Sprite));
		_TopStone.transform.localPosition = new Vector2(0, (nTowerSize - 1) * 0.82f + 0.06f);
		arType[nCurrentPos] = nType;

		_Enemy.SetActive(true);
		// nType still holds the top stone's type, so the enemy matches it.
		_EnemyRenderer.sprite = (Sprite)Resources.Load("Enemy/Img_Enemy0" + nType, typeof(Sprite));
		_Enemy.transform.localPosition = new Vector2(0, nTowerSize * 0.82f + 0.1f);
		_Enemy.SendMessage("SetStatus", false, SendMessageOptions.RequireReceiver);
	}

	void CreateBoss()
	{
		_Boss.SetActive(true);
	}

	void CreateBonus()
	{
		// In the coin room the box is switched off first so it re-enables for each new box while
		// already active.
		if (Master.COINROOM)
		{
			_BonusBox.SetActive(false);
		}

		_BonusBox.SetActive(true);
	}

	public void DestroyStone()
	{
		_SoundManager.SendMessage("PlaySound", 2, SendMessageOptions.RequireReceiver);
		StartCoroutine("StoneBreak");
	}

	IEnumerator StoneBreak()
	{
		// Bonus and boss stages pass each hit to their object; stone stages count hits in
		// nCurrentPos.
		if (Master.COINROOM || (Master.STAGELEVEL % 20).Equals(0))
		{
			StartCoroutine("StoneBreakEff");
			_BonusBox.SendMessage("BoxOpen", SendMessageOptions.RequireReceiver);
		}
		else if ((Master.STAGELEVEL % 5).Equals(0))
		{
			StartCoroutine("StoneBreakEff"); _Boss.SendMessage("Attacked", SendMessageOptions.RequireReceiver);
		}
		else
		{
			// A tower of n blocks takes n + 1 hits. Example n 3: hits 1 and 2 remove stones 0 and
			// 1, hit 3 the top stone, hit 4 knocks the enemy away and clears the stage.
			if ((++nCurrentPos).Equals(nTowerSize + 1))
			{
				StartCoroutine("StoneBreakEff");
				Master.LOCKBTN = true;

				_Character.SendMessage("EarnCoin", SendMessageOptions.RequireReceiver);
				GetCoin(1);

				// The enemy, with the effect sprite, spins 3 degrees and moves a fixed step per
				// tick until past x 2.85, while input stays locked.
				while (_Enemy.transform.localPosition.x < 2.85f)
				{
					_Enemy.transform.localEulerAngles = new Vector3(0, 0, _Enemy.transform.localEulerAngles.z - 3f);
					_Effecter.transform.localEulerAngles = _Enemy.transform.localEulerAngles;
					_Enemy.transform.Translate(0.2f, 0.25f, 0);
					_Effecter.transform.Translate(0.2f, 0.25f, 0);
					yield return new WaitForFixedUpdate();
				}

				_Enemy.transform.localEulerAngles = Vector3.zero;
				_Effecter.transform.localPosition = Vector2.zero;
				_Enemy.SetActive(false);

				if (Master.STAGELEVEL.Equals(1)) { SocialManager.UnlockAchievement("CgkIkcSUy94VEAIQBA"); }

				// Reward per cleared tower rises every 15 stages: stage 14 gives 1, stage 30 gives
				// 3.
				AddScore(Mathf.Max(1, (Master.STAGELEVEL / 15) + 1));
				SetTower();
			}
			else
			{
				Master.LOCKBTN = true;
				StartCoroutine("StoneBreakEff");

				if (nCurrentPos < nTowerSize)
				{
					_Stone[nCurrentPos - 1].SetActive(false);
					// The next block's type becomes the one to match; after the top stone, 0 marks
					// the exposed enemy.
					Master.CURRENTTYPE = arType[nCurrentPos];
				}
				else
				{
					_Enemy.SendMessage("SetStatus", true, SendMessageOptions.RequireReceiver);
					_TopStone.SetActive(false);
					Master.CURRENTTYPE = 0;
				}

				// Remaining blocks shift down so the lowest sits at height 0, keeping the top
				// stone's 0.06 offset.
				for (int nIdx = nCurrentPos; nIdx < nTowerSize; nIdx++)
				{
					if ((nTowerSize - 1).Equals(nIdx))
					{
						_TopStone.transform.localPosition = new Vector2(0, (nIdx - nCurrentPos) * 0.82f + 0.06f);
					}
					else
					{
						_Stone[nIdx].transform.localPosition = new Vector2(0, (nIdx - nCurrentPos) * 0.82f);
					}
				}

				_Enemy.transform.localPosition = new Vector2(0, (nTowerSize - nCurrentPos) * 0.82f + 0.1f);
				Master.LOCKBTN = false;
			}
			_Txt_Score.text = nScore.ToString();
		}
	}

	IEnumerator StoneBreakEff()
	{
		// Four break frames over about 0.09 seconds.
		_EffecterRenderer.sprite = (Sprite)Resources.Load("Effect/Img_HBreak1", typeof(Sprite));
		_Effecter.SetActive(true);
		yield return new WaitForSeconds(0.02f);
		_EffecterRenderer.sprite = (Sprite)Resources.Load("Effect/Img_HBreak2", typeof(Sprite));
		yield return new WaitForSeconds(0.02f);
		_EffecterRenderer.sprite = (Sprite)Resources.Load("Effect/Img_HBreak3", typeof(Sprite));
		yield return new WaitForSeconds(0.02f);
		_EffecterRenderer.sprite = (Sprite)Resources.Load("Effect/Img_HBreak4", typeof(Sprite));
		yield return new WaitForSeconds(0.03f);
		_Effecter.SetActive(false);
	}
	#endregion
	#region 점수 = 코인
	public void AddScore(int _score)
	{
		// In the coin room nScore is the countdown, so stage rewards must not add to it.
		if (Master.COINROOM)
		{
			return;
		}

		nScore += _score;
		_Txt_Score.text = nScore.ToString();
	}

	public void GetCoin(int nNum)
	{
		// Gold is saved on every change.
		Master.GOLD += nNum;
		_Txt_Gold.text = Master.GOLD.ToString();
		PlayerPrefs.SetInt("GOLD", Master.GOLD);
	}

	public void RefreshGold()
	{
		// Only redraws the text, for changes made to Master.GOLD elsewhere.
		_Txt_Gold.text = Master.GOLD.ToString();
	}
	#endregion

	#region 이벤트
	public void OpenEventPanel()
	{
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);
		_Pnl_Event.SetActive(true);
	}
	#endregion

	#region 광고
	public void Btn_RewardADVideo()
	{
		SocialManager.ShowADVideo(false);
	}

	void RewardBtnOut()
	{
		StartCoroutine("RewardBtnFadeOut");
	}

	IEnumerator RewardBtnFadeOut()
	{
		// The button is disabled first so the fading offer cannot be pressed; alpha drops by 4 per
		// fixed tick, 64 ticks, before the object hides.
		_Btn_RewardVideo.GetComponentInChildren<Button>().enabled = false;

		int nAlpha = 255;
		while (nAlpha > 0)
		{
			_Btn_RewardVideo.GetComponentInChildren<Image>().color = new Color32(255, 255, 255, System.Convert.ToByte(nAlpha));
			nAlpha -= 4;
			yield return new WaitForFixedUpdate();
		}

		_Btn_RewardVideo.SetActive(false);
	}

	public void Btn_Revive()
	{
		// The video count is saved before the ad shows; ReviveStart checks it for the 100th video.
		bUserRevive = true;
		PlayerPrefs.SetInt("REVIVEVIDEO", ++Master.REVIVE_VIDEO);
		SocialManager.ShowADVideo(true);
	}

	public void EndVideo()
	{
		// One callback serves three videos: in the lobby it grants the chosen reward, with the
		// coin-rush ad image up it enters the coin room, otherwise it revives.
		if (Master.STAGELEVEL.Equals(0))
		{
			_Btn_RewardVideo.SetActive(false);

			//뉴스 아이템 종류
			//11 = 공격력증가
			//12 = 사이드배리어
			//13 = 부활

			if (Master.REWARDTYPE < 10) { Master.REWARDTYPE += 10; }

			if (Master.REWARDTYPE.Equals(11))
			{
				_Character.SendMessage("SetPowerAura", SendMessageOptions.RequireReceiver);
			}
			else if (Master.REWARDTYPE.Equals(12))
			{
				_Character.SendMessage("RewardShield", SendMessageOptions.RequireReceiver);
			}
			else if (Master.REWARDTYPE.Equals(13))
			{
				_Character.SendMessage("SetReviveWing", SendMessageOptions.RequireReceiver);
				bAutoRevive = true;
			}
			else if (Master.REWARDTYPE.Equals(14))
			{
				_SoundManager.SendMessage("PlaySound", 3, SendMessageOptions.RequireReceiver);
				Master.GOLD += 100;
				Master.GOLD += (MasterData.INSTANCE.getData_Relic(3).LEVEL * 20);
				_Txt_Gold.text = Master.GOLD.ToString();
				PlayerPrefs.SetInt("GOLD", Master.GOLD);
			}
		}
		else if (_Img_ADCoinRush.activeSelf)
		{
			// COINRUSHPHASE is already -1; with the image hidden, the call takes
			// Btn_CoinRushMode's direct branch.
			_Img_ADCoinRush.SetActive(false); Btn_CoinRushMode();
		}
		else
		{
			Master.LOCKBTN = true; ReviveStart(true);
		}
	}

	void ReviveStart(bool bAD)
	{
		SocialManager.GMADBannerOn(false);
		_Pnl_Score.SetActive(false);
		_Pnl_InScore.SetActive(true);
		StartCoroutine("ReviveAnim");

		// The 100th revive video grants teca 5; automatic revives pass false and never count.
		if (bAD && Master.REVIVE_VIDEO.Equals(100))
		{
			MasterData.INSTANCE.GetTeca(5, true);
		}
	}

	IEnumerator ReviveAnim()
	{
		// Pushes the worm back to x -5.2 at 1.2 units per second and undoes the fade before the
		// character revives.
		while (_DarkWorm.transform.position.x > -5.2f)
		{
			_DarkWorm.transform.Translate(-1.2f * Time.fixedDeltaTime, 0, 0);
			yield return new WaitForFixedUpdate();
		}

		_DarkWorm.GetComponent<SpriteRenderer>().color = Color.white;
		_Character.SendMessage("SetRevive", SendMessageOptions.RequireReceiver);
	}

	public void ReviveEnd()
	{
		// The chase resumes only beyond stage 10; on multiples of 5 the boss charge is reset.
		if (Master.STAGELEVEL > 10) { StartCoroutine("MoveDarkWorm"); }
		if ((Master.STAGELEVEL % 5).Equals(0)) { _Boss.SendMessage("ReChargeSP", SendMessageOptions.RequireReceiver); }

		// Swaps from the results button set B back to the in-game set A.
		_Btn_SetA.SetActive(true);
		Master.LOCKBTN = false;
		_Btn_SetB.SetActive(false);
	}
	#endregion
	#region 게임 오버
	public void GameOver()
	{
		Master.LOCKBTN = true;
		// The chase stops by name so the worm holds still during a revive or the results.
		StopCoroutine("MoveDarkWorm");

		// bTecaRevive is cleared in InitGame, so one automatic revive per run skips the results
		// screen.
		if (bAutoRevive && !bTecaRevive)
		{
			bTecaRevive = true;
			ReviveStart(false);
			return;
		}

		_Pnl_Bonus.SetActive(false);
		_Pnl_SpeedUp.SetActive(false);
		_Pnl_InScore.SetActive(false);
		_Img_Warning.gameObject.SetActive(false);
		_Pnl_Score.SetActive(true);
		// A completed counter, phase 9 or more, offers the coin room.
		if (Master.COINRUSHPHASE > 8) { _Btn_CoinRush.SetActive(true); }
		_Txt_ResultScore.text = nScore.ToString();

		if (Master.COINROOM)
		{
			_Btn_Revive.SetActive(false);
			_BonusBox.SendMessage("StopCharge", SendMessageOptions.RequireReceiver);
			Master.COINROOM = false;
			_Txt_ResultScore.text = "$_$";

			// After a coin room another, paid by video, is offered only if an ad is ready and this
			// room was not itself bought (phase -1); otherwise the counter restarts at 0.
			if (SocialManager.CheckAdsHaveOnly() && (Master.COINRUSHPHASE > -1))
			{
				_Btn_CoinRush.SetActive(true);
				_Img_ADCoinRush.SetActive(true);
			}
			else
			{
				Master.COINRUSHPHASE = 0;
				PlayerPrefs.SetInt("COINRUSHPHASE", Master.COINRUSHPHASE);
			}
		}
		else if (!SocialManager.CheckAdsHaveOnly() || bUserRevive)
		{
			// A revive video is offered only with an ad ready and no video revive yet this run.
			_Btn_Revive.SetActive(false);
		}

		// A new high score is saved and submitted to the leaderboard.
		if (nScore > Master.HIGHSCORE)
		{
			_Txt_NewRecord.SetActive(true);
			Master.HIGHSCORE = nScore;
			PlayerPrefs.SetInt("HIGHSCORE", Master.HIGHSCORE);
			SocialManager.AccessLeaderboard("CgkIkcSUy94VEAIQBQ", Master.HIGHSCORE);
		}

		_Txt_HighScore.text = Master.HIGHSCORE.ToString();
		_Btn_SetB.SetActive(true);
		// Input stays locked one more second, then ReleaseBtn unlocks it and shows the banner.
		Invoke("ReleaseBtn", 1f);
		_Btn_SetA.SetActive(false);
	}

	void ReleaseBtn()
	{
		SocialManager.GMADBannerOn(true);
		Master.LOCKBTN = false;
	}
	#endregion
	#region 인터렉션
	public void Btn_StartGame()
	{
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);

		_Btn_Start.SetActive(false);
		StartGame();
	}

	public void Btn_Attack(int nType)
	{
		if (Master.LOCKBTN)
		{
			return;
		}

		// In the coin room attacks are sent as type 0, matching CURRENTTYPE 0.
		if (Master.COINROOM)
		{
			Master.CURRENTTYPE = 0;
			nType = 0;
		}

		_Character.SendMessage("SetAttack", nType, SendMessageOptions.RequireReceiver);
	}

	public void Btn_Home(bool bReplay)
	{
		if (Master.LOCKBTN)
		{
			return;
		}

		// AUTOREPLAY makes OnEnable start a run right after the reload; the interstitial shows
		// only when going back to the lobby.
		Master.AUTOREPLAY = bReplay;
		SocialManager.GMADBannerOn(false);

		if (!bReplay)
		{
			SocialManager.GMADFull_View();
		}

		SceneManager.LoadScene("Game");
	}

	public void Btn_Shop(bool bOpen)
	{
		if (Master.LOCKBTN)
		{
			return;
		}

		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);

		// In the lobby the score strip hides and the banner shows while the shop is open, and the
		// reverse on close.
		if (Master.STAGELEVEL.Equals(0))
		{
			_Pnl_InScore.SetActive(!bOpen);
			SocialManager.GMADBannerOn(bOpen);
		}

		_Pnl_Shop.SetActive(bOpen);
	}

	public void Btn_BookStore(bool bOpen)
	{
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);
		// The book store takes the shop panel's place; closing it brings the shop back.
		_Pnl_BookStore.SetActive(bOpen);
		_Pnl_Shop.SetActive(!bOpen);
	}

	public void Btn_Comics(bool bOpen)
	{
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);
		_Pnl_Comics.SetActive(bOpen);
	}

	public void GetTecaInfomation(int nIdx)
	{
		_SoundManager.SendMessage("PlaySound", 4, SendMessageOptions.RequireReceiver);
		TecaInfo TECA = MasterData.INSTANCE.getData_Teca(nIdx);
		_Txt_TecaName.text = TECA.NAME;
		// The picture is loaded by teca id, as ShopT followed by the number.
		_Img_Teca.sprite = (Sprite)Resources.Load("Shop/ShopT" + nIdx, typeof(Sprite));
		_Txt_Description.text = TECA.DESCRIPTION;
		_Txt_Bonus.text = TECA.BONUS;

		switch (Master.LANGUAGE)
		{
			case 0:
				_Txt_GT_Get.text = "확인";
				break;
			case 1:
				_Txt_GT_Get.text = "Get";
				break;
		}

		_Pnl_GetTeca.SetActive(true);
	}

	public void Btn_ExitTeca()
	{
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.RequireReceiver);
		_Pnl_GetTeca.SetActive(false);
	}

	public void RefreshPet()
	{
		// _Pet[0] shows whenever a pet is chosen; of _Pet[1] to _Pet[MAXPET] only the one at
		// LASTPET shows.
		if (Master.LASTPET.Equals(0))
		{
			_Pet[0].SetActive(false);
			return;
		}

		_Pet[0].SetActive(true);

		for (int nIdx = 1; nIdx <= Master.MAXPET; nIdx++)
		{
			if (Master.LASTPET.Equals(nIdx))
			{
				_Pet[nIdx].SetActive(true);
			}
			else
			{
				_Pet[nIdx].SetActive(false);
			}
		}
	}

	public void Btn_CoinRushMode()
	{
		if (Master.LOCKBTN)
		{
			return;
		}

		// With the ad image up the room is bought by video, phase -1 marking it, and EndVideo
		// calls back here; otherwise it starts at once through an auto-replay reload with COINROOM
		// set.
		if (_Img_ADCoinRush.activeSelf)
		{
			Master.COINRUSHPHASE = -1;
			SocialManager.ShowADVideoType();
		}
		else
		{
			Master.AUTOREPLAY = true;
			Master.COINROOM = true;
			SocialManager.GMADBannerOn(false);
			SceneManager.LoadScene("Game");
		}
	}
	#endregion
}
