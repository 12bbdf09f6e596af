/*
 * Shows a seven-slot attendance reward panel where slot i unlocks once Master.ATTENDANCEDAY
 * reaches i + 1. A claimed slot is stored as bit i of Master.GETEVENTREWARD and saved to
 * PlayerPrefs. OnEnable refreshes the day label and then SetEventList sets each button and
 * completion marker from the mask. Btn_GetReward grants the slot's pet, mine currency, relic or
 * weapon, then marks the slot and adds its bit.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventAtt10K : MonoBehaviour {
	public GameObject		_SoundManager;
	public GameObject		_GameManager;
	public GameObject		_Character;
	public Text				_Txt_ContinueDay;
	/// <summary>
	/// Both arrays are indexed by slot 0 to 6, matching the bit positions in the reward mask.
	/// </summary>
	public Button[]			_Btn_Get		= new Button[7];
	public GameObject[]		_Go_Complete	= new GameObject[7];

	void OnEnable() {
		_Txt_ContinueDay.text	= Master.ATTENDANCEDAY + " Day";
		SetEventList();
	}

	void SetEventList() {
		int			nCount;
		for(int i=0; i<7; ++i) {
			// Slot i maps to bit value 2^i; for example, slot 3 is 8.
			nCount	= (int)Mathf.Pow(2,i);
			if((Master.GETEVENTREWARD & nCount) > 0) {
				_Btn_Get[i].interactable	= false;
				_Go_Complete[i].SetActive(true);
			} else {
				if(CheckGetBtn(i)) {
					_Btn_Get[i].interactable	= true;
				} else {
					_Btn_Get[i].interactable	= false;
				}
				_Go_Complete[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// True when the attendance count reaches nIdx + 1; any index outside 0 to 6 is false.
	/// </summary>
	bool CheckGetBtn(int nIdx) {
		switch(nIdx) {
		case 0 :
			if(Master.ATTENDANCEDAY >= 1) {
				return true;
			} else {
				return false;
			}
		case 1 :
			if(Master.ATTENDANCEDAY >= 2) {
				return true;
			} else {
				return false;
			}
		case 2 :
			if(Master.ATTENDANCEDAY >= 3) {
				return true;
			} else {
				return false;
			}
		case 3 :
			if(Master.ATTENDANCEDAY >= 4) {
				return true;
			} else {
				return false;
			}
		case 4 :
			if(Master.ATTENDANCEDAY >= 5) {
				return true;
			} else {
				return false;
			}
		case 5 :
			if(Master.ATTENDANCEDAY >= 6) {
				return true;
			} else {
				return false;
			}
		case 6 :
			if(Master.ATTENDANCEDAY >= 7) {
				return true;
			} else {
				return false;
			}
		default :
			return false;
		}
	}

	public void Btn_GetReward(int nIdx) {
		// The completion marker stops a second claim. This matters because the bit is added rather
		// than OR-ed, so adding a set bit would carry into the next slot.
		if(_Go_Complete[nIdx].activeSelf) {
			return;
		}
		_SoundManager.SendMessage("PlaySound",4,SendMessageOptions.DontRequireReceiver);
		switch(nIdx) {
		case 0 :
			MasterData.INSTANCE.BuyPet(11,true);
			_GameManager.SendMessage("RefreshPet",SendMessageOptions.DontRequireReceiver);
			break;
		case 1 :
			Master.MINE	+= 50;
			PlayerPrefs.SetInt("MINE",Master.MINE);
			break;
		case 2 :
			MasterData.INSTANCE.SetRelic(2,false,0);
			break;
		case 3 :
			MasterData.INSTANCE.BuyWeapon(17,true);
			_Character.SendMessage("SetWeapon",SendMessageOptions.DontRequireReceiver);
			break;
		case 4 :
			MasterData.INSTANCE.SetRelic(3,false,0);
			break;
		case 5 :
			Master.MINE	+= 100;
			PlayerPrefs.SetInt("MINE",Master.MINE);
			break;
		case 6 :
			MasterData.INSTANCE.SetRelic(5,false,0);
			break;
		}
		_Go_Complete[nIdx].SetActive(true);
		_Btn_Get[nIdx].interactable	= false;
		// The claimed state persists through this mask alone, which is why SetEventList can
		// rebuild the panel from it.
		Master.GETEVENTREWARD		+= (int)Mathf.Pow(2,nIdx);
		PlayerPrefs.SetInt("GETEVENTREWARD",Master.GETEVENTREWARD);
	}

	public void Btn_EventPnl(bool bOn) {
		// The panel opens or closes only while Master.STAGELEVEL is 0 or less.
		if(Master.STAGELEVEL > 0) { return; }
		
		_SoundManager.SendMessage("PlaySound",1,SendMessageOptions.DontRequireReceiver);
		this.gameObject.SetActive(bOn);
	}
}
