/*
 * Runs the mining screen. A daily count of minerals is mined one at a time from a rock whose HP
 * gauge starts at 1000, either by a slow hand-mining coroutine or, after an ad, by a faster one.
 * Each broken rock turns one daily mineral into one owned mineral. Owned minerals buy relic pots
 * at 100 each, and m_nTouchType moves the pot flow from idle (0) to pot shown (1) to pot opening
 * (2), with timed Invokes returning it to 0. Both mining loops pause while the pot or any overlay
 * panel is active, and each count is saved to PlayerPrefs when it changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Spine;


public class MineManager : MonoBehaviour 
{
		public GameObject _SoundManager;

		public Text 		_Txt_Speech;
		public Text 		_Txt_DailyMine;
		public Text 		_Txt_Mine;
		public Text			_Txt_HaveMine;

		public GameObject   _Pnl_SelectMode;
		public GameObject	_Pnl_PickRelic;
		public GameObject   _Pnl_RelicDetail;
		
		public GameObject   _Pnl_Comics;
		public GameObject   _Pnl_Exit;
		public GameObject	_Go_MainUI;
		

		public GameObject	_MineObject;
		public GameObject	_RelicPot;

		public GameObject	_SelectMining;
		public GameObject	_FastMining;
		public GameObject	_PickRelicGuard;
		public GameObject	_GetMine;

		public SpriteRenderer _MineRenderer;
		
		/// <summary>
		/// Pot flow state: 0 lets the picker open and ignores rock touches, 1 means the pot is
		/// shown and waiting for a touch, and 2 means it is opening. Btn_MineTouch moves 1 to 2
		/// once, so extra touches during the reveal do nothing.
		/// </summary>
		private int m_nTouchType;

		public Image    _Img_HPGauge;
		/// <summary>
		/// Current rock HP out of 1000. It is reset to 1000 when the screen is enabled and when a
		/// rock breaks in GetMine.
		/// </summary>
		private int     m_nMineHP;
		/// <summary>
		/// HP as a 0 to 1 fraction, used for both the gauge fill and its colour.
		/// </summary>
		private float   m_fPerHP;

		private bool	m_bWaitMotion;

		private SkeletonAnimation skMineAnimation;
		private SkeletonAnimation skPotAnimation;


		
		

		void OnEnable () 
		{
				Master.STAGELEVEL = -1;
				m_nTouchType = 0;
				m_bWaitMotion = true;
				

				// -100 marks an unset daily count, which is rebuilt from relic 1's level and
				// saved. For example, level 3 gives 100 + 30 = 130.
				if(Master.DAILYMINE.Equals(-100))	{
						Master.DAILYMINE = 100 + (MasterData.INSTANCE.getData_Relic(1).LEVEL * 10);
						PlayerPrefs.SetInt("DAILYMINE", Master.DAILYMINE);
				}



				m_nMineHP = 1000;

				_Txt_DailyMine.text = Master.DAILYMINE.ToString();
				_Txt_Mine.text		= Master.MINE.ToString();

				skPotAnimation = _RelicPot.GetComponent<SkeletonAnimation> ();
				skPotAnimation.AnimationName = "Idle";

				skMineAnimation = _MineObject.GetComponent<SkeletonAnimation>();
				skMineAnimation.AnimationName = "Idle";

				// With nothing left to mine, the mode choice is hidden so neither loop can start,
				// and the finished animation loops.
				if(Master.DAILYMINE.Equals(0)){
					_SelectMining.SetActive(false);
					skMineAnimation.state.ClearTrack(0);
					skMineAnimation.state.AddAnimation(0, "EndMining", true, 0f);
				}

				// Fast mining depends on an ad, so its button is hidden when this check returns
				// false.
				if(!SocialManager.CheckAdsHaveOnly())
					_FastMining.SetActive(false);

				SocialManager.GMADBannerOn(true);
		}

		
		

		void SetDialog()
		{
				// Only languages 0 and 1 set text, so any other value leaves the previous speech
				// in place. Btn_SelectMining calls this every 10 s.
				switch(Master.LANGUAGE) {
				case 0 :
						// Random.Range with int bounds excludes the upper bound, so this picks 0
						// to 40, one of the 41 listed cases.
						switch(Random.Range(0,41))	{
								case 0 : _Txt_Speech.text = "여긴 누구?\n나는 어디?"; break;
								case 1 : _Txt_Speech.text = "오늘의 광물은\n전부 다 내거!"; break;
								case 2 : _Txt_Speech.text = "항아리를\n열어보자~"; break;
								case 3 : _Txt_Speech.text = "어떤 보물이\n있을까?"; break;
								case 4 : _Txt_Speech.text = "광고를 보면\n드릴이 등장하지"; break;
								case 5 : _Txt_Speech.text = "날 힘들게 하지\n말아요 ㅠㅠ"; break;
								case 6 : _Txt_Speech.text = "파이에 햇볕을..\n파이썬!!"; break;
								case 7 : _Txt_Speech.text = "나는 아재가 아니예요!"; break;
								case 8 : _Txt_Speech.text = "빛보다 빠른\n나의 곡괭이!"; break;
								case 9 : _Txt_Speech.text = "드릴은 정확히\n3배 빨라요!"; break;
								case 10 : _Txt_Speech.text = "광물 다 내거!\n건들지마!!!"; break;
								case 11 : _Txt_Speech.text = "너네 세상은\n어지럽다며?"; break;
								case 12 : _Txt_Speech.text = "항아리를~\n열어보자!"; break;
								case 13 : _Txt_Speech.text = "아무 말도\n하지 않았어!"; break;

								case 14 : _Txt_Speech.text = "겨울이 다가오니\n많이 춥다 ㅠ"; break;
								case 15 : _Txt_Speech.text = "아이쿠!"; break;
								case 16 : _Txt_Speech.text = "지나친 애정은\n감사합니다!"; break;
								case 17 : _Txt_Speech.text = "자 이제 5만을\n향해 가는거야!"; break;
								case 18 : _Txt_Speech.text = "무한한 사랑에\n감사드립니다♥"; break;
								case 19 : _Txt_Speech.text = "러시아어\n할줄 아는사람?"; break;
								case 20 : _Txt_Speech.text = "대박! 대에박!\n1만 엠블럼!!"; break;
								case 21 : _Txt_Speech.text = "1000만 다운도\n갈 수 있어!!!"; break;
								case 22 : _Txt_Speech.text = "우주의 기운이\n필요해!"; break;
								case 23 : _Txt_Speech.text = "나도...\n말 타보고 싶다"; break;
								case 24 : _Txt_Speech.text = "100개 모아서\n항아리 열어야지"; break;
								case 25 : _Txt_Speech.text = "나는 아직도\n푸아송 분포다!"; break;
								case 26 : _Txt_Speech.text = "코끼리를 냉장고에\n넣을줄 알아?"; break;
								case 27 : _Txt_Speech.text = "달팽이의\n세계 일주?"; break;
								case 28 : _Txt_Speech.text = "아재아재\n바라아재!?"; break;
								case 29 : _Txt_Speech.text = "40-32/2=?"; break;
								case 30 : _Txt_Speech.text = "gksrmf\ndkscuwudy"; break;
								case 31 : _Txt_Speech.text = "반성문은 영어로\n글로벌!"; break;
								case 32 : _Txt_Speech.text = "모자가 뭉치면\n밀짚모자!?"; break;
								case 33 : _Txt_Speech.text = "추장보다 높은\n고추장!"; break;
								case 34 : _Txt_Speech.text = "버섯이 왜\n야한 채소야?"; break;
								case 35 : _Txt_Speech.text = "김밥이 죽으면\n김밥천국~"; break;
								case 36 : _Txt_Speech.text = "미국에서 내리는\n비는 USB"; break;
								case 37 : _Txt_Speech.text = "길가다 나무를\n주웠다 우드득!"; break;
								case 38 : _Txt_Speech.text = "딸기가 직장을\n잃어서 딸기시럽"; break;
								case 39 : _Txt_Speech.text = "신데렐라가 못자서\n모짜렐라 ㅋㅋㅋ"; break;
								case 40 : _Txt_Speech.text = "외로운 몬스터는\n솔로몬~"; break;
								default : _Txt_Speech.text = "퇴근각"; break;
						} 
					break;
				case 1 :
						_Txt_Speech.text = "Who are we here?\nWhere am I?";
						break;
			}
		}
		
		

		//미네랄로 항아리 뽑기
		
		public void Btn_MineToRelic()
		{
				// The click sound plays even when the purchase is refused.
				_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
				// A pot costs 100 minerals, but the cost is deducted later in OpenRelicPot, not
				// here.
				if(Master.MINE < 100)	return;
				// Hides the rock and menus and shows the pot. Both mining loops see the active pot
				// and idle until it is hidden again.
				_Go_MainUI.SetActive(false);
				_MineObject.SetActive(false);
				_Pnl_PickRelic.SetActive(false);
				_PickRelicGuard.SetActive(true);
				_RelicPot.SetActive(true);
				skPotAnimation.state.ClearTrack(0);
				skPotAnimation.state.AddAnimation(0, "Idle", true, 0f);
				m_nTouchType = 1;	//항아리 터치로 이동
		}
		
		
		//항아리 창 열기/닫기
		public void Btn_PickRelic(bool bOn)
		{
				if(m_nTouchType > 0) 	return;		//항아리 뽑는중엔 작동하지 않음
				_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
				_Pnl_PickRelic.SetActive(bOn);
				_Txt_HaveMine.text = Master.MINE.ToString();
		}

		public void Btn_MineTouch(){
				// Only state 1 advances. State 0 (no pot) and state 2 (already opening) ignore the
				// touch, so the cost is charged once per pot.
				if(m_nTouchType.Equals(0)) return;
				if(m_nTouchType.Equals(1))	{
						m_nTouchType = 2;
						OpenRelicPot();
				}
		}
		
		

		//채굴 방식 선택
		public void Btn_SelectMining(bool bSlow)
		{
				_SelectMining.SetActive(false);
				// Slow mode starts at once, while fast mode starts only when EndVideo runs.
				if(bSlow)	StartCoroutine("HandMining");
				else		SocialManager.ShowADVideoType();
				// Starts the random speech every 10 s, with the first one after 10 s.
				InvokeRepeating("SetDialog",10f,10f);
		}


		//광고 본 후 조각조각 채굴
		public void EndVideo()
		{
			// Loops Mining2 for the whole fast session, whereas HandMining plays Mining1 once per
			// swing.
			skMineAnimation.state.ClearTrack(0);
			skMineAnimation.state.AddAnimation(0, "Mining2", true, 0f);
			StartCoroutine("FastMining");
		}

		

		//일반 채굴
		IEnumerator		HandMining()
		{
			// This is re-checked after every swing or pause, so the loop stops once GetMine drops
			// the daily count to 0.
			while(Master.DAILYMINE > 0)	{
				// Any open pot or panel pauses mining, polling every half second without dealing
				// damage.
				if(_RelicPot.activeSelf) 	yield return new WaitForSeconds(0.5f);
				else if(_Pnl_SelectMode.activeSelf) 	yield return new WaitForSeconds(0.5f);
				else if(_Pnl_PickRelic.activeSelf) 		yield return new WaitForSeconds(0.5f);
				else if(_Pnl_RelicDetail.activeSelf)	yield return new WaitForSeconds(0.5f);
				else if(_Pnl_Exit.activeSelf)			yield return new WaitForSeconds(0.5f);
				else
				{
					// Mining1 plays once, and Idle is queued 0.3 s later so the rock rests between
					// swings.
					skMineAnimation.state.ClearTrack(0);
					skMineAnimation.state.AddAnimation(0, "Mining1", false, 0f);
					skMineAnimation.state.AddAnimation(0, "Idle", true, 0.3f);
					yield return new WaitForSeconds (0.15f);
					_SoundManager.SendMessage ("PlaySound", 11, SendMessageOptions.DontRequireReceiver);

					// Each swing does 25 damage every 0.3 s (two 0.15 s waits), so a 1000 HP rock
					// takes 40 swings, or 12 s.
					m_nMineHP -= 25;
					m_fPerHP = m_nMineHP / 1000f;

					// The gauge shades from green to yellow above half and from yellow to red
					// below half. At 0.75 the colour is (0.5, 1, 0), and at 0.25 it is (1, 0.5,
					// 0).
					if(m_fPerHP >= 0.5f)	_Img_HPGauge.color = new Color((1f-m_fPerHP)*2,1f,0f);
					else 					_Img_HPGauge.color = new Color(1f,m_fPerHP*2,0f);
					_Img_HPGauge.fillAmount = m_fPerHP;

					// GetMine runs synchronously up to its first yield, so HP is back to 1000 and
					// the daily count is lowered before this loop continues.
					if(m_nMineHP <= 0)	StartCoroutine("GetMine");



					yield return new WaitForSeconds (0.15f);
				}
			}
			skMineAnimation.state.ClearTrack(0);
			skMineAnimation.state.AddAnimation(0, "EndMining", true, 0f);
		}
		
		
		
		//빠른 채굴
		IEnumerator		FastMining()
		{
				// Works like HandMining but deals 50 damage every 0.15 s, so a rock breaks in 20
				// hits, or 3 s instead of 12 s.
				while(Master.DAILYMINE > 0)	{
						if(_RelicPot.activeSelf) 	yield return new WaitForSeconds(0.5f);
						else if(_Pnl_SelectMode.activeSelf) 	yield return new WaitForSeconds(0.5f);
						else if(_Pnl_PickRelic.activeSelf) 		yield return new WaitForSeconds(0.5f);
						else if(_Pnl_RelicDetail.activeSelf)	yield return new WaitForSeconds(0.5f);
						else if(_Pnl_Exit.activeSelf)			yield return new WaitForSeconds(0.5f);
						else
						{
								yield return new WaitForSeconds (0.075f);
								_SoundManager.SendMessage ("PlaySound", 11, SendMessageOptions.DontRequireReceiver);
								m_nMineHP -= 50;
								m_fPerHP = m_nMineHP / 1000f;
								
								if(m_fPerHP >= 0.5f)	_Img_HPGauge.color = new Color((1f-m_fPerHP)*2,1f,0f);
								else 					_Img_HPGauge.color = new Color(1f,m_fPerHP*2,0f);
								_Img_HPGauge.fillAmount = m_fPerHP;
								
								if(m_nMineHP <= 0)	StartCoroutine("GetMine");



								yield return new WaitForSeconds (0.075f);
						}
				}
				skMineAnimation.state.ClearTrack(0);
				skMineAnimation.state.AddAnimation(0, "EndMining", true, 0f);
		}
		
		

		IEnumerator		GetMine()
		{
				//광물 획득
				_SoundManager.SendMessage ("PlaySound", 12, SendMessageOptions.DontRequireReceiver);
				// The prefix operators update Master first, so the saved value is the new count.
				PlayerPrefs.SetInt("DAILYMINE", --Master.DAILYMINE);
				_Txt_DailyMine.text = Master.DAILYMINE.ToString();
				PlayerPrefs.SetInt("MINE", ++Master.MINE);
				_Txt_Mine.text = Master.MINE.ToString();
				
				// HP is reset before the first yield, so mining goes on with a fresh rock while
				// the pickup effect plays.
				m_nMineHP = 1000;
				_GetMine.transform.localPosition = new Vector2(-0.15f,0.42f);
				_GetMine.SetActive(true);
				int nAlpha = 255;
				// The icon rises 0.01 per fixed step from y 0.42 to 0.67, about 25 steps.
				// Meanwhile _MineRenderer's alpha drops by 5 per step from 255 to about 135.
				while (_GetMine.transform.localPosition.y < 0.67f) {
						_GetMine.transform.Translate (0, 0.01f, 0);
						_MineRenderer.color = new Color32(255,255,255,(byte)nAlpha);
						nAlpha -= 5;
						yield return new WaitForFixedUpdate ();
				}
				_GetMine.SetActive(false);
		}

		void OpenRelicPot()
		{
				_SoundManager.SendMessage ("PlaySound", 13, SendMessageOptions.DontRequireReceiver);
				RelicInfo tmpData;
				// Picks any relic index from 1 to MAXRELIC with equal chance, including relics
				// already at max level.
				int nRand = Random.Range(1,Master.MAXRELIC+1);
				tmpData = MasterData.INSTANCE.getData_Relic(nRand);
				// The cost is taken here, after the state has moved to 2, so each pot is paid
				// once.
				Master.MINE -= 100;
				PlayerPrefs.SetInt("MINE", Master.MINE);
				_Txt_Mine.text = Master.MINE.ToString();
				
						// A relic already at max level plays the Relic0 reveal and pays 1000 gold
						// instead of levelling.
						if(tmpData.LEVEL.Equals(tmpData.MAXLEVEL))
						{
								skPotAnimation.state.ClearTrack(0);
								skPotAnimation.state.AddAnimation(0, "Relic0", false, 0f);
								
								Master.GOLD += 1000;
								PlayerPrefs.SetInt("GOLD", Master.GOLD);
								
								// The 3.5 s delay lets the reveal animation play before the rock
								// screen returns.
								Invoke("RestoreMineUI", 3.5f);
						}
						
						else	{
								MasterData.INSTANCE.SetRelic(tmpData.IDX, false, 0);
								
								skPotAnimation.state.ClearTrack(0);
								// Relic index 9 plays the Relic10 animation, and every other index
								// uses its own number.
								if(tmpData.IDX.Equals(9)){
									skPotAnimation.state.AddAnimation(0, "Relic10", false, 0f);
								}
								else	skPotAnimation.state.AddAnimation(0, "Relic" + tmpData.IDX, false, 0f);
								
								// Adding 100 tells RelicInfomation the relic came from a pot, so
								// it shows the New or Level Up label and then strips the 100 off.
								Master.SELECTRELIC = tmpData.IDX + 100;
								
								// Touch state stays 2 until the detail panel opens. The pot and
								// guard stay up until RelicInfomation.Btn_Ok hides them.
								Invoke("OpenRelicInfomation", 3.5f);
						}
		}

		/// <summary>
		/// Undoes Btn_MineToRelic's visibility changes and returns touch state to 0, which lets the
		/// paused mining loops resume.
		/// </summary>
		void RestoreMineUI()
		{
			_RelicPot.SetActive(false);
			_PickRelicGuard.SetActive(false);
			_MineObject.SetActive(true);
			_Go_MainUI.SetActive(true);
			m_nTouchType = 0;
		}
		
		
		
		//항아리에서 나온 유물 정보 보여주기
		void OpenRelicInfomation()
		{
				_SoundManager.SendMessage ("PlaySound", 4, SendMessageOptions.DontRequireReceiver);
				_Pnl_RelicDetail.SetActive(true); //유물 활성화
				// Returning to 0 lets the picker be reopened after the detail panel closes.
				m_nTouchType = 0;
		}
		
		public void Btn_Comics(bool bOpen)
		{
				_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
				_Pnl_Comics.SetActive(bOpen);
		}
}
