/*
 * Shows a seven-slot reward panel that unlocks by collected pumpkin count in Master.EVENTOBJ, at
 * thresholds 10, 50, 100, 200, 400, 700 and 1000. A claimed slot is stored as bit i of
 * Master.GETEVENTREWARD, the same field and PlayerPrefs key the attendance panel uses. OnEnable
 * shows the count and rebuilds button states from that mask. Btn_GetReward grants gold, a pet or a
 * weapon, marks the slot, saves the mask and refreshes the gold display.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventPumpkin : MonoBehaviour {
	public GameObject		_SoundManager;
	public GameObject		_GameManager;
	public GameObject		_Character;
	public Text				_Txt_HavePumpkin;
	
	/// <summary>
	/// Indexed by slot 0 to 6, matching bit i of the reward mask.
	/// </summary>
	public Button[]			_Btn_Get		= new Button[7];
	public GameObject[]		_Go_Complete	= new GameObject[7];
	
	void OnEnable() {
		_Txt_HavePumpkin.text	= Master.EVENTOBJ.ToString();
		SetEventList();
	}
	
	void SetEventList() {
		int			nCount;
		for(int i=0; i<7; ++i) {
			// Slot i maps to bit value 2^i; for example, slot 5 is 32.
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
	/// True when Master.EVENTOBJ reaches the slot's threshold; for example, 250 pumpkins unlocks
	/// slots 0 to 3. Any index outside 0 to 6 is false.
	/// </summary>
	bool CheckGetBtn(int nIdx) {
		switch(nIdx) {
		case 0 :
			if(Master.EVENTOBJ >= 10) {
				return true;
			} else {
				return false;
			}
		case 1 :
			if(Master.EVENTOBJ >= 50) {
				return true;
			} else {
				return false;
			}
		case 2 :
			if(Master.EVENTOBJ >= 100) {
				return true;
			} else {
				return false;
			}
		case 3 :
			if(Master.EVENTOBJ >= 200) {
				return true;
			} else {
				return false;
			}
		case 4 :
			if(Master.EVENTOBJ >= 400) {
				return true;
			} else {
				return false;
			}
		case 5 :
			if(Master.EVENTOBJ >= 700) {
				return true;
			} else {
				return false;
			}
		case 6 :
			if(Master.EVENTOBJ >= 1000) {
				return true;
			} else {
				return false;
			}
		default :
			return false;
		}
	}
	
	public void Btn_GetReward(int nIdx) {
		// A claimed slot returns early, because adding its bit again would carry into the next
		// slot's bit.
		if(_Go_Complete[nIdx].activeSelf) {
			return;
		}
		_SoundManager.SendMessage("PlaySound",4,SendMessageOptions.DontRequireReceiver);
		switch(nIdx) {
		case 0 :
			// Each gold reward updates Master.GOLD and saves it to PlayerPrefs at once.
			Master.GOLD	+= 300;
			PlayerPrefs.SetInt("GOLD",Master.GOLD);
			break;
		case 1 :
			Master.GOLD	+= 1000;
			PlayerPrefs.SetInt("GOLD",Master.GOLD);
			break;
		case 2 :
			MasterData.INSTANCE.BuyPet(9,true);
			_GameManager.SendMessage("RefreshPet",SendMessageOptions.DontRequireReceiver);
			break;
		case 3 :
			Master.GOLD	+= 2500;
			PlayerPrefs.SetInt("GOLD",Master.GOLD);
			break;
		case 4 :
			MasterData.INSTANCE.BuyWeapon(16,true);
			_Character.SendMessage("SetWeapon",SendMessageOptions.DontRequireReceiver);
			break;
		case 5 :
			Master.GOLD	+= 5000;
			PlayerPrefs.SetInt("GOLD",Master.GOLD);
			break;
		case 6 :
			MasterData.INSTANCE.BuyPet(10,true);
			_GameManager.SendMessage("RefreshPet",SendMessageOptions.DontRequireReceiver);
			break;
		}
		_Go_Complete[nIdx].SetActive(true);
		_Btn_Get[nIdx].interactable	= false;
		// Adds the bit and persists the mask, so the slot stays claimed after a restart.
		Master.GETEVENTREWARD		+= (int)Mathf.Pow(2,nIdx);
		PlayerPrefs.SetInt("GETEVENTREWARD",Master.GETEVENTREWARD);
		// Sent after every claim, including pet and weapon rewards.
		_GameManager.SendMessage("RefreshGold",SendMessageOptions.DontRequireReceiver);
	}
	
	public void Btn_EventPnl(bool bOn) {
		// The panel opens or closes only while Master.STAGELEVEL is 0 or less.
		if(Master.STAGELEVEL > 0) { return; }
		_SoundManager.SendMessage("PlaySound",1,SendMessageOptions.DontRequireReceiver);
		this.gameObject.SetActive(bOn);
	}
}
