/*
 * Copies saved player progress and settings from PlayerPrefs into the static Master fields,
 * updates the daily and attendance counters, and then loads the Game scene. Everything runs
 * synchronously in OnEnable, and initData finishes before LoadComplete, so Master is filled before
 * the scene change is requested. A few keys are also written back here: the last launch date, the
 * daily value, the attendance count, the version mark and the chosen language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Intro : MonoBehaviour {
    public Animator _anim;

    void OnEnable()
    {
        initData();
        LoadComplete();
    }

    void initData()
    {
        System.DateTime today = System.DateTime.Today;

        Master.ATTENDANCEDAY = PlayerPrefs.GetInt("ATTENDANCEDAY", 0);

        // An attendance count of 0, including the missing-key default, resets both event values to
        // 0 before they are read below.
        if (Master.ATTENDANCEDAY.Equals(0))
        {
            PlayerPrefs.SetInt("GETEVENTREWARD", 0);
            PlayerPrefs.SetInt("EVENTOBJ", 0);
        }

        Master.GETEVENTREWARD = PlayerPrefs.GetInt("GETEVENTREWARD", 0);
        Master.EVENTOBJ = PlayerPrefs.GetInt("EVENTOBJ", 0);

        // 일일미션 초기화
        int nDate = (today.Year * 10000) + (today.Month * 100) + today.Day;
        // The date is packed as year*10000 + month*100 + day, so month 3 day 9 adds 309 and any
        // later day gives a larger integer. A stored LASTDAY below it marks the first launch of a
        // new day, which resets DAILYMINE to -100 and sets DAYFIRST.
        if (PlayerPrefs.GetInt("LASTDAY", 0) < nDate)
        {
            Master.DAILYMINE = -100;
            PlayerPrefs.SetInt("DAILYMINE", Master.DAILYMINE);
            PlayerPrefs.SetInt("LASTDAY", nDate);
            Master.DAYFIRST = true;
        }
        else {
            Master.DAILYMINE = PlayerPrefs.GetInt("DAILYMINE", 0);
        }

        // 출석체크 
        if (Master.ATTENDANCEDAY < 7 && Master.DAYFIRST)
        {
            // Adds at most one attendance per day, only on the day's first launch, and stops once
            // the count reaches 7.
            PlayerPrefs.SetInt("ATTENDANCEDAY", ++Master.ATTENDANCEDAY);
        }

        // 이벤트
        if (Master.GETEVENTREWARD < 127)
        {
            Master.ISEVENT = true;
        }

        // 리뷰초기화
        if (PlayerPrefs.GetInt("REQREVIEW", 0).Equals(0))
        {
            Master.REQREVIEW = true;
        }

        // 업데이트알림
        int nVer = PlayerPrefs.GetInt("VERSION", 0);
        // Any stored version below 108, including the missing-key default 0, is raised to 108 and
        // flags the update notice.
        if (nVer.Equals(0) || nVer < 108)
        {
            PlayerPrefs.SetInt("VERSION", 108);
            Master.UPDATENOTICE = true;
        }

        // 첫 접속 알림
        if (PlayerPrefs.GetInt("FIRSTOPEN", 0).Equals(0))
        {
            Master.FIRSTOPEN = true;
        }

        // 국가별 언어 선택.
        Master.LANGUAGE = PlayerPrefs.GetInt("LANGUAGE", -1);

        // -1 is the missing-key default, meaning no language has been saved yet; setLanguage then
        // picks 1 for an English system language and 0 otherwise, and saves the choice.
        if (Master.LANGUAGE.Equals(-1))
            setLanguage();

        // 마지막 구입 총.
        Master.LASTWEAPON = PlayerPrefs.GetInt("LASTWEAPON", 1);

        // 마지막 구입 펫.
        Master.LASTPET = PlayerPrefs.GetInt("LASTPET", 0);

        // 보유 금화.
        Master.GOLD = PlayerPrefs.GetInt("GOLD", 0);

        // 채굴량.
        Master.MINE = PlayerPrefs.GetInt("MINE", 0);

        // 하이스코어 [점수].
        Master.HIGHSCORE = PlayerPrefs.GetInt("HIGHSCORE", 0);

        // 하이스코어 [코인].
        Master.COINRUSHPHASE = PlayerPrefs.GetInt("COINRUSHPHASE", 0);

        // 도움말.
        if (PlayerPrefs.GetInt("HELPON", 1).Equals(0))
            Master.HELP_ON = false;

        // Teca - 1만골드 사용.
        Master.USE_GOLD = PlayerPrefs.GetInt("USEGOLD", 0);

        // Teca - 100 대포 파괴.
        Master.DEATH_MONSTER = PlayerPrefs.GetInt("DEATHMONSTER", 0);

        // Teca - 50 에스파 처단.
        Master.DEATH_WORM = PlayerPrefs.GetInt("DEATHWARM", 0);

        // Teca - 100 부활 영상 시청.
        Master.REVIVE_VIDEO = PlayerPrefs.GetInt("REVIVEVIDEO", 0);

        // 소리 ON/OFF.
        if (PlayerPrefs.GetInt("SOUNDBGM", 1).Equals(0))
            Master.SOUND_BGM = false;
        else
            Master.SOUND_BGM = true;

        if (PlayerPrefs.GetInt("SOUNDEFF", 1).Equals(0))
            Master.SOUND_EFF = false;
        else
            Master.SOUND_EFF = true;
    }

    void setLanguage()
    {
        SystemLanguage Lang = Application.systemLanguage;

        if (Lang == SystemLanguage.English)
            Master.LANGUAGE = 1;
        else
            Master.LANGUAGE = 0;

        PlayerPrefs.SetInt("LANGUAGE", Master.LANGUAGE);
    }

    void LoadComplete()
    {
        SceneManager.LoadScene("Game");
    }
}
