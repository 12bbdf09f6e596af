/// <summary>
/// The scenes as the editor would hold them, one object a line, children indented by two spaces:
/// [-]name[*A-B] then its component types, #tag, @x,y (local position) and field=value. "-"
/// starts the object hidden. Fields that no line names are joined or made by Host.Join.
/// </summary>
public static class Scenes {
	/// <summary>
	/// A single root object named Intro carrying the Intro script; BuildLevel skips the blank first
	/// and last lines of the verbatim string.
	/// </summary>
	public const string INTRO = @"
Intro Intro
";

	/// <summary>
	/// Tokens are read left to right, and a field=value reaches only the components already added,
	/// so it follows the types on its line. SlotWeapon*1-17 makes SlotWeapon1 to SlotWeapon17, each
	/// with its own _Txt_Description and _Txt_Bonus, because the child lines are read again for
	/// every index; each copy's int fields ending in IDX take its index. Names may repeat. Shop is
	/// joined to the _Txt_Gold under its own object. Other scripts get the one under _Pnl_InScore,
	/// which has no script above it.
	/// </summary>
	public const string GAME = @"
GameManager #GameManager GameManager
SoundManager SoundManager isLobby=true
  _sourceBG AudioSource enabled=false
  _sourceEff AudioSource
_FarBG SpriteRenderer @-1.52,0
_NearBG SpriteRenderer
_DarkWorm SpriteRenderer @-6.5,-2.1
_Character Character @-1.7,-3
  _Body SpriteRenderer
  _Weapon SpriteRenderer
  -_Effect SpriteRenderer @0.6,-0.07
  -_RIP SpriteRenderer
  -_Ghost SpriteRenderer
  -_GetCoin SpriteRenderer
  -_Shield SpriteRenderer
  -_ReviveWing SpriteRenderer
  -_PowerAura SpriteRenderer
-_Pet0
  -_Pet*1-11 Pet SpriteRenderer isPet=true _CTime=0.3 @-1,-2.85
_EnemySet @6.5,-3.05
  -_Stone*0-6 SpriteRenderer
  -_TopStone SpriteRenderer
  -_Enemy Enemy SpriteRenderer
    _Weapon SpriteRenderer
    -_Bullet SpriteRenderer
  -_Effecter SpriteRenderer
  -_Boss Enemy isBoss=true
    _Body SpriteRenderer
    -_RIP SpriteRenderer
    -_Weapon SpriteRenderer
    -_Bullet SpriteRenderer
  -_BonusBox Enemy isBonusBox=true
    _Body SpriteRenderer
_DropBox @1.8,-3.05
  -_DropCoin DropCoin Rigidbody2D SpriteRenderer _isEvent=true
-_BossUI
  Img_HP Image
  Img_AP Image
UI
  _RealUI
    _Btn_Start Button
    _Txt_CurLanguage Text
    _Img_RealBGM Image
    _Img_RealEff Image
  _Go_Event
    _Btn_EventPH Button
  _FakeUI SpriteRenderer
    _FakeBGM SpriteRenderer
    _FakeEff SpriteRenderer
  _Btn_ModeSelect Button
  _Pnl_InScore
    _Txt_Score Text
    _Txt_Gold Text
    _Img_TimeGauge Image
  -_Img_Warning Image
  _UI_SpeechBubble
    _Txt_Speech Text
  _Btn_SetA
  -_Btn_SetB
  -_Teca*0-4 Image
  -_Btn_RewardVideo Button Image
    -_Img_RVideo Image
    -_Img_RNews Image
  -_Pnl_SpeedUp
    _Txt_SpeedPnl Text
  -_Pnl_Bonus
    _Txt_CoinRush Text
  -_Pnl_Score
    _Txt_ResultScore Text
    _Txt_HighScore Text
    -_Txt_NewRecord Text
    _Btn_Revive Button
    -_Btn_CoinRush Button
      -_Img_ADCoinRush Image
  -_Pnl_GetTeca
    _Txt_TecaName Text
    _Img_Teca Image
    _Txt_Description Text
    _Txt_Bonus Text
    _Txt_GT_Get Text
  -_Pnl_Shop Shop
    _Txt_Gold Text
    -_Btn_Weapon Button
    _RT_Weapon RectTransform
      SlotWeapon*1-17 SlotWeapon
        _Txt_Description Text
        _Txt_Bonus Text
    _Btn_Pet Button
    -_RT_Pet RectTransform
      SlotPet*1-11 SlotPet
        _Txt_Description Text
        _Txt_Bonus Text
    _Btn_Totem Button
    -_RT_Totem RectTransform
      SlotTeca*1-5 SlotTeca
        _Img_Teca Image
        _Txt_Description Text
        _Txt_Bonus Text
  -_Pnl_Help HelpPanel
  -_Pnl_WTG Animator
    _Txt_HelloWord Text
  -_Pnl_Event EventAtt10K
  -_Pnl_Pumpkin EventPumpkin
  -_Pnl_RewardBox RewardVideo
  -_Pnl_SelectMode
  -_Pnl_Exit
    _Txt_Exit Text
    _Txt_ExYes Text
    _Txt_ExNo Text
  -_UpdateNotice
  -_Pnl_Comics
  -_Pnl_BookStore
  -_Pnl_Review
  -_Pnl_Pause
    -_Img_CoffeeTime
  _Img_Blink Image UISpriteChanger _CTime=0.5
BackButton BackButton
";

	/// <summary>
	/// MineManager takes the same GameManager tag as in GAME, and this SoundManager leaves isLobby
	/// at whatever its class gives it. RelicButton*1-9 makes RelicButton1 to RelicButton9, each
	/// with its own _LockPnl. _Pnl_RelicDetail and _GetMine are the objects named by the aliases
	/// _RelicDetail and _MineRenderer.
	/// </summary>
	public const string MINE = @"
MineManager #GameManager MineManager
SoundManager SoundManager
  _sourceBG AudioSource enabled=false
  _sourceEff AudioSource
_MineObject SkeletonAnimation
-_RelicPot SkeletonAnimation
-_GetMine SpriteRenderer @-0.15,0.42
UI
  _Go_MainUI
    _Txt_DailyMine Text
    _Txt_Mine Text
    _Img_HPGauge Image
    _SelectMining Button
      _FastMining Button
  _Txt_Speech Text
  -_PickRelicGuard
  -_Pnl_PickRelic
    _Txt_HaveMine Text
    RelicButton*1-9 RelicButton
      _LockPnl
  -_Pnl_RelicDetail RelicInfomation
  -_Pnl_SelectMode
  -_Pnl_Comics
  -_Pnl_Exit
    _Txt_Exit Text
    _Txt_ExYes Text
    _Txt_ExNo Text
BackButton BackButton
";
}
