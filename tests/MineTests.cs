using System;
using System.Linq;
using Spine;
using Xunit;

/// <summary>
/// The Mine scene: minerals and relic pots; and the Spine timeline that turns its bones.
/// </summary>
public class MineTests {
	static string Spine(Play p, string sName) {
		return p.Do("show").Split('\n').First(s => s.StartsWith(sName + " ")).Split("spine=")[1];
	}

	[Fact]
	public void TheDailyRationIsMinedByHandOrFasterAfterAVideo() {
		using(Play p = new Play("LANGUAGE=1", "RLIST=2")) {
			p.Title();
			p.Do("tap BackButton Btn_SelectMode 2");
			Assert.Equal("120", p.Text("_Txt_DailyMine"));
			Assert.Equal("120", p.Saved("DAILYMINE"));
			p.Do("tap MineManager Btn_SelectMining true", "wait 14");
			Assert.Equal("1", p.Text("_Txt_Mine"));
			Assert.Equal("119", p.Saved("DAILYMINE"));
			Assert.Equal("Mining1>Idle", Spine(p, "_MineObject"));
			p.Restart();
			p.Title();
			p.Do("tap BackButton Btn_SelectMode 2", "tap MineManager Btn_SelectMining false", "wait 7");
			Assert.Equal("Mining2", Spine(p, "_MineObject"));
			Assert.Equal("3", p.Saved("MINE"));
			Assert.Equal("117", p.Text("_Txt_DailyMine"));
		}
	}

	[Fact]
	public void APotOpensARelicOrGoldAtItsTopLevel() {
		using(Play p = new Play("LANGUAGE=1", "MINE=150")) {
			p.Title();
			p.Do("tap BackButton Btn_SelectMode 2", "tap MineManager Btn_PickRelic true");
			Assert.True(p.Shown("RelicButton1/_LockPnl"));
			Assert.Equal("Lv.0", p.Text("RelicButton1/_Txt_Level"));
			p.Do("tap MineManager Btn_MineToRelic");
			Assert.True(p.Shown("_RelicPot"));
			p.Do("tap MineManager Btn_MineTouch", "wait 4");
			Assert.Equal("50", p.Saved("MINE"));
			int nRelic = Array.IndexOf(p.Saved("RLIST").Split(','), "1") + 1;
			Assert.True(p.Shown("_Pnl_RelicDetail"));
			Assert.Equal("New", p.Text("_Txt_New"));
			Assert.EndsWith("(Lv.1)", p.Text("_Pnl_RelicDetail/_Txt_Name"));
			Assert.DoesNotContain("#", p.Text("_Txt_Effect"));
			p.Do("tap _Pnl_RelicDetail Btn_Ok", "tap MineManager Btn_PickRelic true");
			Assert.Equal("Lv.1", p.Text("RelicButton" + nRelic + "/_Txt_Level"));
			Assert.False(p.Shown("RelicButton" + nRelic + "/_LockPnl"));
			p.Do("tap MineManager Btn_MineToRelic");
			Assert.False(p.Shown("_RelicPot"));
		}
		using(Play p = new Play("LANGUAGE=1", "MINE=100", "GOLD=0", "RLIST=10,10,10,10,10,10,10,10,10")) {
			p.Title();
			p.Do("tap BackButton Btn_SelectMode 2", "tap MineManager Btn_PickRelic true");
			Assert.Equal("MAX", p.Text("RelicButton9/_Txt_Level"));
			p.Do("tap MineManager Btn_MineToRelic", "tap MineManager Btn_MineTouch", "wait 3");
			Assert.Equal("Relic0", Spine(p, "_RelicPot"));
			Assert.Equal("1000", p.Saved("GOLD"));
			p.Do("wait 1");
			p.Do("tap MineManager Btn_PickRelic true");
			Assert.True(p.Shown("_Pnl_PickRelic"));
		}
		using(Play p = new Play("LANGUAGE=1", "MINE=130", "RLIST=9,9,9,9,9,9,9,9,9")) {
			p.Title();
			p.Do("tap BackButton Btn_SelectMode 2", "tap MineManager Btn_PickRelic true", "tap MineManager Btn_MineToRelic", "tap MineManager Btn_MineTouch", "wait 4");
			Assert.EndsWith("(MAX)", p.Text("_Pnl_RelicDetail/_Txt_Name"));
			Assert.Equal("Level Up", p.Text("_Txt_New"));
		}
	}

	[Fact]
	public void RotateTimelineTurnsTheBoneTheShortWayBetweenFrames() {
		Skeleton skeleton = new Skeleton();
		skeleton.Bones.Add(new Bone(new BoneData(0f)));
		RotateTimeline timeline = new RotateTimeline(3);
		timeline.SetFrame(0, 1f, 0f);
		timeline.SetFrame(1, 2f, 90f);
		timeline.SetFrame(2, 3f, 350f);
		Bone bone = skeleton.Bones.Items[0];
		timeline.Apply(skeleton, 0f, 0.5f, null, 1f);
		Assert.Equal(0f, bone.Rotation);
		timeline.Apply(skeleton, 0f, 1.5f, null, 1f);
		Assert.Equal(45f, bone.Rotation, 3);
		timeline.Apply(skeleton, 0f, 2.5f, null, 1f);
		Assert.Equal(40f, bone.Rotation, 3);
		timeline.Apply(skeleton, 0f, 4f, null, 1f);
		Assert.Equal(-10f, bone.Rotation, 3);
	}
}
