/*
 * Holds the game's shared state as static fields that live for the whole process and are visible
 * from every scene. Intro fills most of them from PlayerPrefs at startup. MasterData reads
 * LANGUAGE, the MAX counts and the progress counters, and writes GOLD, LASTWEAPON, LASTPET and
 * USE_GOLD back, saving each change to PlayerPrefs itself. Five of the AC_ constants are passed to
 * SocialManager.UnlockAchievement when MasterData.GetTeca records a new unlock.
 */
using UnityEngine;

public static class Master
{
    // 게임센터 토큰 발급.
    public const string LB_HIGHSCORE = "YOUR_LEADERBOARD_ID_HIGHSCORE";
    public const string AC_HITECA = "YOUR_ACHIEVEMENT_ID_HITECA";
    public const string AC_HATEGUNS = "YOUR_ACHIEVEMENT_ID_HATEGUNS";
    public const string AC_BURNTECA = "YOUR_ACHIEVEMENT_ID_BURNTECA";
    public const string AC_HATEWORM = "YOUR_ACHIEVEMENT_ID_HATEWORM";
    public const string AC_TAKEMYSPEAR = "YOUR_ACHIEVEMENT_ID_TAKEMYSPEAR";
    public const string AC_DONOTFEARMAGIC = "YOUR_ACHIEVEMENT_ID_DONOTFEARMAGIC";
    public const string AC_POWERTECA = "YOUR_ACHIEVEMENT_ID_POWERTECA";
    public const string AC_PROTECTTECA = "YOUR_ACHIEVEMENT_ID_PROTECTTECA";
    public const string AC_WINGTECA = "YOUR_ACHIEVEMENT_ID_WINGTECA";
    public const string AC_GOLDENTECA = "YOUR_ACHIEVEMENT_ID_GOLDENTECA";
    public const string AC_RESURRECTIONTECA = "YOUR_ACHIEVEMENT_ID_RESURRECTIONTECA";
    public const string AC_COFFEETIME = "YOUR_ACHIEVEMENT_ID_COFFEETIME";

    /// <summary>
    /// 0 selects the Korean text and data folder and 1 the English ones; Intro sets it from the
    /// LANGUAGE key or the system language.
    /// </summary>
    public static int LANGUAGE;
    public static int CURRENTTYPE;
    public static bool LOCKBTN;                 // 터치체크.
    public static bool AUTOREPLAY;              // 재시작.
    public static bool COINROOM;                // 단계별 코인러시.
    public static int COINRUSHPHASE;
    public static int HIGHSCORE;
    public static int DAILYMINE;
    public static bool FIRSTOPEN;               // 첫 접속 여부.
    public static bool DAYFIRST;                // 하루 첫 접속 여부.

    private static int m_nGold;                     // 보유 금화.
    private static int m_nMine;                     // 채굴량.
    /// <summary>
    /// Starts at 1, the same default Intro uses for the LASTWEAPON key, so weapon 1 counts as the
    /// last purchase before any save exists.
    /// </summary>
    private static int m_nLastWeapon = 1;           // 마지막 구입 무기.
    public static int LASTPET;                     // 마지막 구입 펫.
    public static int SELECTRELIC;                 // 장착 Relic.

    public static int POWER;                       // 파워.
    public static bool UPDATENOTICE;               // 업데이트 알림.
    public static bool REQREVIEW;                  // 리뷰 작성 권유.

    // 이벤트.
    public static bool ISEVENT;
    public static int GETEVENTREWARD;
    public static int EVENTOBJ;

    public static int ATTENDANCEDAY;
    public static int REWARDTYPE;

    // 개인별 도전과제.
    public static int USE_GOLD;                 // Teca - 1만골드 사용.
    public static int DEATH_MONSTER;            // Teca - 100 대포 파괴.
    public static int DEATH_WORM;               // Teca - 50 에스파 처단.
    public static int REVIVE_VIDEO;             // Teca - 100 부활 영상 시청.

    // 사운드
    public static bool SOUND_BGM = true;
    public static bool SOUND_EFF = true;

    // 공용.
    public static GameObject GO_PET;
    public static bool FIRSTLOAD = true;
    public static int STAGELEVEL = 1;

    public static bool HELP_ON = true;

    /// <summary>
    /// MAXWEAPON, MAXPET and MAXRELIC bound both the XML rows MasterData keeps and the positions
    /// read from the saved comma lists; the entry whose idx equals the count is written without a
    /// trailing comma. MAXTECA bounds only the XML rows.
    /// </summary>
    public static int MAXWEAPON = 17;
    public static int MAXPET = 11;
    public static int MAXTECA = 5;
    public static int MAXRELIC = 9;

    /* Gold */
    public static int GOLD
    {
        // Plain pass-through with no range check; callers such as MasterData.UseGold save the new
        // value to PlayerPrefs themselves.
        get { return m_nGold; }
        set { m_nGold = value; }
    }
    /* Mine */
    public static int MINE
    {
        get { return m_nMine; }
        set { m_nMine = value; }
    }
    /* Last Weapon */
    public static int LASTWEAPON
    {
        get { return m_nLastWeapon; }
        set { m_nLastWeapon = value; }
    }
}
