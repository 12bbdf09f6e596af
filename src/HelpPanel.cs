/*
 * Fills the help panel's seven text labels with fixed strings whenever the panel is enabled,
 * choosing the set by Master.LANGUAGE, which Intro sets from saved preferences or the system
 * language. Value 0 gives the Korean strings and 1 the English ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanel : MonoBehaviour {
    public Text _Txt_Notice;
    public Text _Txt_Hint1_M, _Txt_Hint1_W;
    public Text _Txt_Hint2_M, _Txt_Hint2_W;
    public Text _Txt_ForeverBye;
    public Text _Txt_Ok;
	
    /// <summary>
    /// Runs on every enable, so a change to Master.LANGUAGE shows the next time the panel is
    /// displayed; any value other than 0 or 1 leaves the labels as they were.
    /// </summary>
    void OnEnable()
    {
        switch (Master.LANGUAGE)
        {
            // korean
            case 0:
                _Txt_Notice.text = "# 주의 사항 #";
                _Txt_Hint1_M.text = "같은 색상의 버튼을 터치해야 해!";
                _Txt_Hint1_W.text = "경고 : 잘못 누를 경우 대포알에 맞을 수 있습니다.";
                _Txt_Hint2_M.text = "에스파를 만나면 주저하지 말고 공격해!";
                _Txt_Hint2_W.text = "경고 : 잘못 누르거나 늦을 경우 공격당할 수도 있습니다.";
                _Txt_ForeverBye.text = "   도움말을 보고 싶지 않다면\n확인 대신 곰을 살짝 만져주세요.";
                _Txt_Ok.text = "확인";
                break;

            // english
            case 1:
                _Txt_Notice.text = "# Notice #";
                _Txt_Hint1_M.text = "Touch the button to be of the same color!";
                _Txt_Hint1_W.text = "If you make a mistake, you can attacked the cannon.";
                _Txt_Hint2_M.text = "Do not hesitate to attack when it comes to Espa!";
                _Txt_Hint2_W.text = "It may also be attacked if incorrectly pressed or late.";
                _Txt_ForeverBye.text = "   If you do not want to see help\nPlease confirm briefly touching a bear instead.";
                _Txt_Ok.text = "OK";
                break;
        }
    }
}
