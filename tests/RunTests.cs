using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Xunit;

/// <summary>
/// A run, from the first tower to the end, through the Game scene.
/// </summary>
public class RunTests {
	[Fact]
	public void TowersBreakWithTheMatchingAttackAndAWrongOneBringsTheShot() {
		using(Play p = new Play("HELPON=0")) {
			p.Title();
			p.Start();
			p.ClearTower();
			Assert.Equal("1", p.Text("_Txt_Score"));
			Assert.Equal("1", p.Text("_Pnl_InScore/_Txt_Gold"));
			p.ClearTower();
			Assert.Equal("2", p.Text("_Txt_Score"));
			p.WrongAttack(1f);
			Assert.True(p.Shown("_Character/_RIP"));
			Assert.True(p.Shown("_Pnl_Score"));
			Assert.Equal("1", p.Saved("DEATHMONSTER"));
		}
	}

	[Fact]
	public void ABossTakesHitsFiresWhenChargedAndPaysWhenKilled() {
		using(Play p = new Play("HELPON=0", "DEATHMONSTER=100")) {
			p.Title();
			p.Start();
			p.ClearTo("_Boss");
			Assert.True(p.Shown("_BossUI"));
			// The trophy's shield takes the first fireball, and the boss charges again.
			Assert.True(p.Shown("_Character/_Shield"));
			p.Do("wait 7.5");
			Assert.False(p.Shown("_Character/_Shield"));
			Assert.False(p.Shown("_Pnl_Score"));
			p.Do("wait 1");
			Assert.InRange(p.Fill("Img_AP"), 0.05f, 0.5f);
			int nGold = int.Parse(p.Text("_Pnl_InScore/_Txt_Gold")), nScore = int.Parse(p.Text("_Txt_Score"));
			// A shield takes the hit of its colour and falls; without one the hit does damage.
			bool bShield = p.Obj("_Boss/_Weapon").activeSelf;
			p.HitBoss();
			Assert.Equal(bShield, p.Fill("Img_HP") == 1f);
			p.KillBoss();
			Assert.Equal((nGold + 2).ToString(), p.Text("_Pnl_InScore/_Txt_Gold"));
			Assert.Equal((nScore + 2).ToString(), p.Text("_Txt_Score"));
			p.ClearTo("_Boss");
			p.Do("wait 7");
			Assert.True(p.Shown("_Pnl_Score"));
		}
	}

	[Fact]
	public void TheBonusBoxFillsTheCoinRushLettersAndItsCoinsAreCounted() {
		using(Play p = new Play(Play.STRONG)) {
			p.Title();
			p.Start();
			p.ClearTo("_BonusBox");
			// 16 towers (1 each up to stage 14, 2 each past stage 15) and the bosses of stages 5,
			// 10 and 15.
			Assert.Equal("32", p.Text("_Txt_Score"));
			int nGold = int.Parse(p.Text("_Pnl_InScore/_Txt_Gold"));
			p.Attack(0, 3.5f);
			Assert.Equal("48", p.Text("_Txt_Score"));
			Assert.Equal((nGold + 8).ToString(), p.Text("_Pnl_InScore/_Txt_Gold"));
			Assert.True(p.Shown("_Pnl_Bonus"));
			Assert.Equal("<color=#F1FF0BFF>C</color> O I N - R U S H", p.Text("_Txt_CoinRush"));
			Assert.Equal("1", p.Saved("COINRUSHPHASE"));
			Assert.Equal("8", p.Saved("EVENTOBJ"));
		}
	}

	[Fact]
	public void TheCoinRoomRunsBoxRoundsUntilItsTimerEnds() {
		using(Play p = new Play(Play.STRONG.Concat(new[] { "COINRUSHPHASE=9" }).ToArray())) {
			p.Title();
			p.Start();
			p.Attack(0, 2f);
			p.Do("wait 1.2");
			Assert.True(p.Shown("_Btn_CoinRush"));
			p.Do("tap GameManager Btn_CoinRushMode", "wait 2");
			Assert.True(p.Shown("_GoldBG_F"));
			Assert.True(p.Shown("_BonusBox"));
			Assert.Equal("0", p.Saved("COINRUSHPHASE"));
			int nGold = int.Parse(p.Text("_Pnl_InScore/_Txt_Gold"));
			p.Attack(2, 3f);
			Assert.Equal((nGold + 2).ToString(), p.Text("_Pnl_InScore/_Txt_Gold"));
			Assert.True(p.Shown("_BonusBox"));
			p.Do("wait 14");
			Assert.Equal("$_$", p.Text("_Txt_ResultScore"));
			Assert.True(p.Shown("_Img_ADCoinRush"));
		}
	}

	[Fact]
	public void TheWormChasesFromStageTenAndCatchesAnIdleHero() {
		using(Play p = new Play(Play.STRONG)) {
			p.Title();
			p.Start();
			for(int i = 0; i < 2; i++) {
				p.ClearTo("_Boss");
				p.KillBoss();
			}
			Assert.Equal("Worm!?", p.Text("_Txt_Speech"));
			p.Do("wait 3");
			Assert.True(p.Shown("_Img_Warning"));
			p.Do("wait 15");
			Assert.True(p.Shown("_Pnl_Score"));
			Assert.Equal("1", p.Saved("DEATHWARM"));
		}
	}

	[Fact]
	public void GameOverSavesTheHighScoreThenGoesHomeOrReplays() {
		using(Play p = new Play("HELPON=0")) {
			p.Title();
			p.Start();
			p.ClearTower();
			p.ClearTower();
			p.WrongAttack(2.2f);
			Assert.Equal("2", p.Text("_Txt_ResultScore"));
			Assert.True(p.Shown("_Txt_NewRecord"));
			Assert.Equal("2", p.Saved("HIGHSCORE"));
			Assert.Contains("CgkIkcSUy94VEAIQBQ=2", Social.reported);
			p.Do("tap GameManager Btn_Home true", "wait 1.2");
			Assert.False(p.Shown("_Pnl_Score"));
			Assert.False(p.Shown("_RealUI"));
			Assert.True(p.Shown("_TopStone"));
			Assert.Equal("0", p.Text("_Txt_Score"));
			p.Attack(0, 1f);
			p.Do("wait 1.2", "tap GameManager Btn_Home false", "wait 0.1");
			Assert.True(p.Shown("_Btn_Start"));
			Assert.Equal(1, InterstitialAd.shown);
		}
	}

	[Fact]
	public void ARevivePutsTheHeroBackInTheRun() {
		using(Play p = new Play("HELPON=0")) {
			p.Title();
			p.Start();
			p.Attack(0, 1.5f);
			p.Do("tap GameManager Btn_Revive", "wait 3");
			Assert.Equal("1", p.Saved("REVIVEVIDEO"));
			Assert.False(p.Shown("_Character/_RIP"));
			Assert.True(p.Shown("_Character/_Body"));
			Assert.True(p.Shown("_Btn_SetA"));
			p.ClearTower();
			Assert.Equal("1", p.Text("_Txt_Score"));
		}
		using(Play p = new Play("HELPON=0", "REVIVEVIDEO=100")) {
			p.Title();
			p.Start();
			Assert.True(p.Shown("_ReviveWing"));
			p.Attack(0, 4f);
			Assert.False(p.Shown("_Pnl_Score"));
			Assert.False(p.Shown("_ReviveWing"));
			Assert.True(p.Shown("_Character/_Body"));
			p.Attack(0, 1.5f);
			Assert.True(p.Shown("_Pnl_Score"));
		}
	}
}
