/*
 * Fills the relic detail panel for Master.SELECTRELIC. Its OK button restores the rock screen that
 * a pot opening hid.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicInfomation : MonoBehaviour {

	public GameObject   _SoundManager;


	public GameObject	_Go_MainUI;
	public GameObject	_MineObject;
	public GameObject	_RelicPot;
	public GameObject	_PickRelicGuard;

	public Text 		_Txt_New;
	public Image        _Img_Relic;
	public Text         _Txt_Name;
	public Text         _Txt_Effect;
	public Text         _Txt_Description;

	public GameObject 	_LockPnl;
	
	void OnEnable () {
		// Values above 100 come from a pot opening. The flag shows the label, and 100 is removed
		// to get the real index, so 105 becomes relic 5.
		if(Master.SELECTRELIC > 100)	{
			_Txt_New.gameObject.SetActive(true);
			Master.SELECTRELIC -= 100;
		}
		else	{
			_Txt_New.gameObject.SetActive(false);
		}
		RelicInfo tmpData;
		
		tmpData = MasterData.INSTANCE.getData_Relic(Master.SELECTRELIC);
		
		_Img_Relic.sprite = (Sprite)Resources.Load ("Relic/Img_Relic"+Master.SELECTRELIC,typeof(Sprite));
		
		if(tmpData.LEVEL > 0) {
				_LockPnl.SetActive(false);
				_Img_Relic.color = Color.white;
				// Level 1 reads New, and any higher level, including MAX, reads Level Up.
				if(tmpData.LEVEL.Equals(tmpData.MAXLEVEL)) {
						_Txt_Name.text = tmpData.NAME+" (MAX)";
						_Txt_New.text = "Level Up";
				}
				else {
						_Txt_Name.text = tmpData.NAME+" (Lv."+tmpData.LEVEL+")";

						if(tmpData.LEVEL.Equals(1))	_Txt_New.text = "New";
						else _Txt_New.text = "Level Up";
				}
		}
		else {
				_LockPnl.SetActive(true);
				_Img_Relic.color =  new Color32(100,100,100,100);
				_Txt_Name.text = tmpData.NAME;
		}			
		
		// Each '#' in the effect becomes level times value, so level 3 with value 2 reads 6, and
		// an unowned relic shows 0.
		_Txt_Effect.text = tmpData.EFFECT.Replace("#", (tmpData.LEVEL*tmpData.VALUE).ToString());
		
		// Each '#' in the description marks a line break.
		_Txt_Description.text = tmpData.DESCRIPTION.Replace("#", "\n");
	}
	
	public void Btn_Ok()
	{
		_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		_RelicPot.SetActive(false);
		_PickRelicGuard.SetActive(false);
		_MineObject.SetActive(true);
		_Go_MainUI.SetActive(true);
		gameObject.SetActive(false);
	}
}
