/*
 * Routes the back key (Escape) and UI button clicks to panel toggles, scene loads and ad-banner
 * calls. On each key release, LateUpdate checks the panels in a fixed priority order and closes
 * only the first open one it finds. If none is open, it pauses a running stage or shows the quit
 * dialog. Pausing sets Time.timeScale to 0, and Btn_ReleasePause sets it back to 1. Sounds and the
 * game manager are reached through SendMessage with DontRequireReceiver, so a missing handler is
 * silently skipped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackButton : MonoBehaviour {

    public GameObject _SoundManager;
    public GameObject _GameManager;
    public GameObject _Pnl_Pause;
    public GameObject _Bullet;
    public GameObject _Img_CoffeeTime;
    public GameObject _Pnl_Welcome;
    public GameObject _Pnl_Score;
    public GameObject _Pnl_Shop;
    public GameObject _Pnl_BookStore;
    public GameObject _Pnl_SelectMode;
    public GameObject _Pnl_Comic;
    public GameObject _Pnl_GetTeca;
    public GameObject _Pnl_RewardBox;
    public GameObject _Pnl_Help;
    public GameObject _Pnl_Review;
    public GameObject _Pnl_UpdateNotice;
    public GameObject _Pnl_Event;
    public GameObject _Pnl_Exit;
    public Text _Txt_Exit;
    public Text _Txt_ExYes;
    public Text _Txt_ExNo;
    public GameObject _Btn_EventPH;

    /// <summary>
    /// The event placeholder button is hidden once at start when Master.ISEVENT is false; nothing
    /// in this class shows it again.
    /// </summary>
    private void Awake() {
        if(!Master.ISEVENT) {
            _Btn_EventPH.SetActive(false);
        }
    }

    private void LateUpdate() {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            // While the welcome panel is up, the key is swallowed before the click sound plays, so
            // no other branch runs.
            if(_Pnl_Welcome.activeSelf)
                return;
            _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);

            // The chain below is ordered: the first active panel wins and each branch returns, so
            // one key release closes one layer. Score is tested before Shop because the shop can
            // be open over the score panel; in that case the shop closes and the score panel
            // stays.
            if(_Pnl_Score.activeSelf) {
                if(_Pnl_Shop.activeSelf)
                    _GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
                else
                    _GameManager.SendMessage("Btn_Home", false, SendMessageOptions.DontRequireReceiver);
                return;
            } else if(_Pnl_Comic.activeSelf) {
                _Pnl_Comic.SetActive(false);
                return;
            } else if(_Pnl_Shop.activeSelf) {
                _GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
                return;
            } else if(_Pnl_BookStore.activeSelf) {
                _GameManager.SendMessage("Btn_BookStore", false, SendMessageOptions.DontRequireReceiver);
                return;
            } else if(_Pnl_Pause.activeSelf) {
                // Escape on the pause panel takes the Continue path, which resumes audio, turns
                // the banner off and restores timeScale.
                Btn_ReleasePause(2);
                return;
            } else if(_Pnl_SelectMode.activeSelf) {
                // -1 hides the select panel and also turns the banner off, unlike the -2 close
                // case.
                Btn_SelectMode(-1);
                return;
            } else if(_Pnl_GetTeca.activeSelf) {
                _Pnl_GetTeca.SetActive(false);
                return;
            } else if(_Pnl_Review.activeSelf) {
                _Pnl_Review.SetActive(false);
                return;
            } else if(_Pnl_Event.activeSelf) {
                _Pnl_Event.SetActive(false);
                return;
            } else if(_Pnl_Exit.activeSelf) {
                Btn_ExitGame(false);
                return;
            } else if(_Pnl_RewardBox.activeSelf) {
                _Pnl_RewardBox.SetActive(false);
                return;
            } else if(_Pnl_Help.activeSelf) {
                _Pnl_Help.SetActive(false);
                return;
            } else if(_Pnl_UpdateNotice.activeSelf) {
                _Pnl_UpdateNotice.SetActive(false);
                return;
            } else if(Master.STAGELEVEL > 0) {
                _SoundManager.SendMessage("PauseGame", true, SendMessageOptions.DontRequireReceiver);
                SocialManager.GMADBannerOn(true);

                _Pnl_Pause.SetActive(true);
                // Whether the coffee image and the achievement appear depends on _Bullet being
                // active at the moment of pausing.
                if(_Bullet.activeSelf) {
                    SocialManager.UnlockAchievement("ACHIEVEMENT_ID_COMEBACK");
                    _Img_CoffeeTime.SetActive(true);
                } else {
                    _Img_CoffeeTime.SetActive(false);
                }

                // With timeScale at 0, fixed updates stop, so coroutines that wait on
                // WaitForFixedUpdate stop advancing until it is restored.
                Time.timeScale = 0f;
                return;
            }
            //Exit
            if(!Master.STAGELEVEL.Equals(-1)) {
                SocialManager.GMADBannerOn(true);
            }

            // Only languages 0 and 1 set the labels; any other value leaves whatever text the
            // labels already hold.
            switch(Master.LANGUAGE) {
                case 0:
                    _Txt_Exit.text = "게임을 종료\n하시겠습니까?";
                    _Txt_ExYes.text = "확인";
                    _Txt_ExNo.text = "취소";
                    break;
                case 1:
                    _Txt_Exit.text = "Quit the\nGame?";
                    _Txt_ExYes.text = "Yes";
                    _Txt_ExNo.text = "No";
                    break;
            }

            _Pnl_Exit.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this both when the app is suspended and when it resumes, and the flag is not
    /// read, so either event opens the pause panel during a stage unless the score panel is
    /// showing.
    /// </summary>
    private void OnApplicationPause(bool pause) {
        if(Master.STAGELEVEL > 0 && !_Pnl_Score.activeSelf) {
            _SoundManager.SendMessage("PauseGame", true, SendMessageOptions.DontRequireReceiver);
            SocialManager.GMADBannerOn(true);

            _Pnl_Pause.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void Btn_LeaderBoard() {
        Social.ShowLeaderboardUI();
    }

    public void Btn_Achievment() {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// timeScale is global and survives scene loads, so it is reset to 1 before either reload. An
    /// nType outside 1 to 3 resumes time and audio but leaves the pause panel visible.
    /// </summary>
    public void Btn_ReleasePause(int nType) {
        _SoundManager.SendMessage("PauseGame", false, SendMessageOptions.DontRequireReceiver);
        SocialManager.GMADBannerOn(false);

        Time.timeScale = 1f;
        switch(nType) {
            case 1:
                //Replay
                SocialManager.GMADFull_View();
                SceneManager.LoadScene("Game");
                break;
            case 2:
                //Continue
                _Pnl_Pause.SetActive(false);
                break;
            case 3:
                //Help in Continue
                Master.AUTOREPLAY = true;
                SceneManager.LoadScene("Game");
                break;
        }
    }

    /// <summary>
    /// Exits the pnl help.
    /// </summary>
    /// <param name="bBear">
    /// If set to <c>true</c> b bear.
    /// </param>
    public void Btn_ExitHelp(bool bBear) {
        _Pnl_Help.SetActive(false);

        // When bBear is true, the opt-out is kept both in Master.HELP_ON and in PlayerPrefs as
        // HELPON 0, so it persists after a restart.
        if(bBear) {
            Master.HELP_ON = false;
            PlayerPrefs.SetInt("HELPON", 0);
        }
    }

    public void Btn_ExitUpdateNotice() {
        _Pnl_UpdateNotice.SetActive(false);
    }

    public void Btn_RewardVideo() {
        _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
        _Pnl_RewardBox.SetActive(true);
    }

    public void Btn_ExitRewardVideo(bool bPlay) {
        // bPlay true hides the box and hands off to the ad video without a click sound; false only
        // plays the sound and hides the box.
        if(bPlay) {
            _Pnl_RewardBox.SetActive(false);
            SocialManager.ShowADVideo(false);
        } else {
            _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
            _Pnl_RewardBox.SetActive(false);
        }
    }

    public void Btn_ExitReview(bool bReview) {
        _Pnl_Review.SetActive(false);
        // The store page opens only when bReview is true; the panel closes either way.
        if(bReview) {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalmeto.adventuresofteca");
        }
    }

    /// <summary>
    /// Btns the select mode.
    /// </summary>
    /// <param name="nType">
    /// 0 is open pnl, 1 is game start, 2 is mine start.
    /// </param>
    public void Btn_SelectMode(int nType) {
        _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
        // FIRSTLOAD is cleared on every call, including the close cases -1 and -2.
        Master.FIRSTLOAD = false;

        // Beyond the documented 0 to 2, both -1 (from Escape) and -2 close the panel; only -1
        // turns the banner off, while -2 leaves it as it is.
        if(nType.Equals(0)) {
            SocialManager.GMADBannerOn(true);
        } else if(nType.Equals(-1)) {
            SocialManager.GMADBannerOn(false);
        }

        switch(nType) {
            case -2:
            case -1:
                _Pnl_SelectMode.SetActive(false);
                break;
            case 0:
                _Pnl_SelectMode.SetActive(true);
                break;
            case 1:
                // The Game load turns the banner off first; the Mine load at 2 leaves the banner
                // state unchanged.
                SocialManager.GMADBannerOn(false);
                SceneManager.LoadScene("Game");
                break;
            case 2:
                SceneManager.LoadScene("Mine");
                break;
        }
    }

    public void Btn_ExitGame(bool bExit) {
        _SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);

        if(bExit) {
            Application.Quit();
        } else {
            // bExit is always false in this branch, so the banner is turned off unless the stage
            // value is -1, which matches the check that skipped turning it on when the dialog
            // opened.
            if(!Master.STAGELEVEL.Equals(-1)) {
                SocialManager.GMADBannerOn(bExit);
            }

            _Pnl_Exit.SetActive(false);
        }
    }
}
