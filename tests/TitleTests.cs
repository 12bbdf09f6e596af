using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Xunit;

/// <summary>
/// The launch, the title and what stays open around a run: settings, the back key, the reward
/// offer.
/// </summary>
public class TitleTests {
	[Fact]
	public void LaunchStartsANewDayAndOpensTheTitleInTheSavedOrTheMachinesLanguage() {
		using(Play p = new Play("LASTDAY=20000101", "ATTENDANCEDAY=2", "DAILYMINE=30", "LANGUAGE=1", "VERSION=108", "FIRSTOPEN=1")) {
			Assert.StartsWith("scene Game\n", p.Do("show"));
			Assert.Equal("-100", p.Saved("DAILYMINE"));
			Assert.Equal("3", p.Saved("ATTENDANCEDAY"));
			Assert.Equal("3 Day", p.Text("_Txt_ContinueDay"));
			Assert.False(p.Shown("_UpdateNotice"));
			Assert.Equal("Touch Me!", p.Text("_Txt_HelloWord"));
			p.Title();
			p.Do("tap GameManager Btn_Shop true");
			Assert.Equal("Wooden Sword", p.Text("SlotWeapon1/_Txt_Name"));
		}
		CultureInfo cultureWas = CultureInfo.CurrentUICulture;
		try {
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			using(Play p = new Play()) Assert.Equal("1", p.Saved("LANGUAGE"));
			CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
			using(Play p = new Play()) {
				Assert.Equal("0", p.Saved("LANGUAGE"));
				Assert.True(p.Shown("_UpdateNotice"));
				Assert.False(p.Shown("_Pnl_Event") && p.Saved("LASTDAY") == null);
				p.Restart();
				Assert.False(p.Shown("_UpdateNotice"));
				Assert.Equal("터치하세요!", p.Text("_Txt_HelloWord"));
			}
		} finally {
			CultureInfo.CurrentUICulture = cultureWas;
		}
	}

	[Fact]
	public void TouchToStartWelcomesAndTheLanguageSwitchReloadsTheTexts() {
		using(Play p = new Play("LANGUAGE=0", "HELPON=0")) {
			// Shown again, the blinking image starts over and swaps once each half second.
			Image imgBlink = p.Obj("_Img_Blink").GetComponent<Image>();
			imgBlink.gameObject.SetActive(false);
			imgBlink.gameObject.SetActive(true);
			p.Do("wait 0.48");
			Assert.Equal("_Img_Blink._Spr0", imgBlink.sprite.name);
			p.Do("wait 0.04");
			Assert.Equal("_Img_Blink._Spr1", imgBlink.sprite.name);
			p.Do("tap GameManager Btn_TouchToStart");
			Assert.Equal("WelcomeToGame", p.Obj("_Pnl_WTG").GetComponent<Animator>().state);
			p.Do("wait 2.5");
			Assert.False(p.Shown("_Pnl_WTG"));
			Assert.True(p.Sound("_sourceBG").enabled);
			Assert.True(p.Shown("_Btn_RewardVideo"));
			// After a run the tables are no longer read at the scene's load, so the switch reads them.
			p.Start();
			p.WrongAttack(2.2f);
			p.Do("tap GameManager Btn_Home false", "tap GameManager Btn_LanguageChg true");
			Assert.Equal("1", p.Saved("LANGUAGE"));
			Assert.Equal("Touch Me!", p.Text("_Txt_HelloWord"));
			Assert.Equal("English", p.Text("_Txt_CurLanguage"));
			p.Title();
			p.Do("tap GameManager Btn_Shop true");
			Assert.Equal("Old Gun", p.Text("SlotWeapon2/_Txt_Name"));
			Assert.Equal("Power 7", p.Text("SlotWeapon2/_Txt_Bonus"));
			Assert.Equal("100G", p.Text("SlotWeapon2/_Txt_Cost"));
		}
	}

	[Fact]
	public void SoundSettingsAreSavedAcrossARestart() {
		using(Play p = new Play()) {
			p.Title();
			p.Do("tap SoundManager SetBGM true", "tap SoundManager SetEff true");
			Assert.Equal("0", p.Saved("SOUNDBGM"));
			Assert.Equal("0", p.Saved("SOUNDEFF"));
			p.Restart();
			Assert.True(p.Sound("_sourceBG").mute);
			Assert.True(p.Sound("_sourceEff").mute);
			Assert.Equal("UI/Img_BGMOff", p.Obj("_Img_RealBGM").GetComponent<UnityEngine.UI.Image>().sprite.name);
			p.Do("tap SoundManager SetBGM true");
			Assert.False(p.Sound("_sourceBG").mute);
			Assert.Equal("1", p.Saved("SOUNDBGM"));
		}
	}

	[Fact]
	public void TheBackKeyClosesPanelsPausesAndAsksBeforeQuitting() {
		using(Play p = new Play("LASTDAY=99999999", "LANGUAGE=0", "HIGHSCORE=250")) {
			p.Title();
			Assert.True(p.Shown("_Pnl_Comics") && p.Shown("_UpdateNotice"));
			p.Do("key escape");
			Assert.False(p.Shown("_Pnl_Comics"));
			p.Do("key escape");
			Assert.False(p.Shown("_UpdateNotice"));
			p.Do("tap GameManager Btn_BookStore true", "key escape");
			Assert.False(p.Shown("_Pnl_BookStore"));
			p.Do("key escape");
			Assert.False(p.Shown("_Pnl_Shop"));
			p.Do("key escape");
			Assert.True(p.Shown("_Pnl_Exit"));
			Assert.Equal("게임을 종료\n하시겠습니까?", p.Text("_Txt_Exit"));
			p.Do("key escape");
			Assert.False(p.Shown("_Pnl_Exit"));
			p.Start();
			Assert.True(p.Shown("_Pnl_Review"));
			p.Do("tap BackButton Btn_ExitReview false");
			Assert.False(p.Shown("_Pnl_Review"));
			Assert.Equal("1", p.Saved("REQREVIEW"));
			Assert.True(p.Shown("_Pnl_Help"));
			p.Do("tap BackButton Btn_ExitHelp true");
			Assert.Equal("0", p.Saved("HELPON"));
			p.Do("key escape");
			Assert.True(p.Shown("_Pnl_Pause"));
			Assert.Contains("scene Game (paused)", p.Do("show"));
			Assert.True(p.Sound("_sourceBG").mute);
			p.Do("tap BackButton Btn_ReleasePause 2");
			Assert.False(p.Shown("_Pnl_Pause"));
			Assert.False(p.Sound("_sourceBG").mute);
			p.Do("pause");
			Assert.True(p.Shown("_Pnl_Pause"));
			p.Do("tap BackButton Btn_ReleasePause 3", "wait 1.5");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(p.Shown("_Pnl_Help"));
			Assert.True(p.Shown("_TopStone"));
			p.Do("tap BackButton Btn_SelectMode 0");
			Assert.True(p.Shown("_Pnl_SelectMode"));
			p.Do("tap BackButton Btn_SelectMode 2");
			Assert.StartsWith("scene Mine\n", p.Do("show"));
			p.Do("tap BackButton Btn_SelectMode 1");
			Assert.StartsWith("scene Game\n", p.Do("show"));
			p.Do("key escape", "tap BackButton Btn_ExitGame true");
			Assert.True(p.m_Host.Quit);
		}
	}

	/// <summary>
	/// Draws the offer until each type has come, reading the panel's text and watching the
	/// video.
	/// </summary>
	[Fact]
	public void EachRewardOfferGivesWhatItsPanelSays() {
		HashSet<string> setSeen = new HashSet<string>();
		for(int nSeed = 0; nSeed < 60 && setSeen.Count < 5; nSeed++) {
			using(Play p = new Play("LANGUAGE=1", "RLIST=0,2,1")) {
				UnityEngine.Random.InitState(nSeed);
				p.Title();
				p.Do("tap BackButton Btn_RewardVideo");
				string sMsg = p.Text("_Txt_RewardMsg");
				bool bNews = p.Obj("_Img_ADType").GetComponent<UnityEngine.UI.Image>().sprite.name == "UI/Img_RewardNews";
				p.Do("tap BackButton Btn_ExitRewardVideo true");
				Assert.False(p.Shown("_Btn_RewardVideo"));
				string sKind = sMsg.Substring(sMsg.IndexOf('>') + 1, 4);
				if(sKind == "Powe") Assert.True(p.Shown("_PowerAura") && sMsg.Contains("Power + 16"));
				else if(sKind == "Shie") Assert.True(p.Shown("_Character/_Shield"));
				else if(sKind == "Auto") Assert.True(p.Shown("_ReviveWing"));
				else Assert.True(sMsg.Contains("Coin 120") && p.Saved("GOLD") == "120");
				setSeen.Add(bNews ? "News" : sKind);
			}
		}
		Assert.Equal(5, setSeen.Count);
	}
}
