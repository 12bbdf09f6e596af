/*
 * Shows one relic's slot in the collection. The slot is lit and unlocked once the relic's level is
 * above 0, carries a MAX or Lv. label, and opens the detail panel for that relic on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicButton : MonoBehaviour {
	public GameObject   _SoundManager;
	public GameObject   _RelicDetail;
	public int          m_nIDX;

	public GameObject 	_LockPnl;

	public Image        _Img_Relic;
	public Text         _Txt_Level;

	void OnEnable () {
		RelicInfo tmpData = MasterData.INSTANCE.getData_Relic(m_nIDX);

		if(tmpData.LEVEL > 0)	{
				_Img_Relic.color = Color.white;
				_LockPnl.SetActive(false);
		}
		
		else	_Img_Relic.color = new Color32(100,100,100,100);
		
		if(tmpData.LEVEL.Equals(tmpData.MAXLEVEL)) {
				_Txt_Level.text = "MAX";
		}
		else _Txt_Level.text = "Lv." + tmpData.LEVEL;
	}
	
	public void Btn_RelicInfo()
	{
		_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		// Stores the plain index with no +100, so RelicInfomation shows no New label.
		Master.SELECTRELIC = m_nIDX;
		_RelicDetail.SetActive(true);
	}
}
