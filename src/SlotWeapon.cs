/*
 * Drives one weapon shop entry picked by nIDX. OnEnable fills the texts from MasterData, works out
 * the price, and shows one of Buy, Select or Equip. The handlers buy or select the weapon, send
 * SetWeapon to the character, and ask the game manager to refresh gold and close the shop,
 * reopening it when STAGELEVEL is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotWeapon : MonoBehaviour {

	public GameObject _SoundManager;
	public GameObject _GameManager;
	public GameObject _Character;

	public int		nIDX;
	public Image	_Img_Weapon;
	public Text		_Txt_Name;
	public Text		_Txt_Description;
	public Text		_Txt_Bonus;
	public Button	_Btn_Buy;
	public Text		_Txt_Cost;	
	public Button	_Btn_Select;
	public Text		_Txt_Select;	
	public Button	_Btn_Equip;
	public Text		_Txt_Equip;	
	/// <summary>
	/// Price set by OnEnable for an unowned weapon and read by Btn_Buy.
	/// </summary>
	private int nCost;

	void OnEnable() {
		WeaponInfo temp = MasterData.INSTANCE.getData_Weapon (nIDX);

		_Img_Weapon.sprite = (Sprite)Resources.Load ("Shop/ShopW"+nIDX, typeof(Sprite));

		_Txt_Name.text = temp.NAME;
		_Txt_Description.text = temp.DESCRIPTION;

		switch (Master.LANGUAGE) {
			case 0:
				_Txt_Bonus.text = "공격력 " + temp.POWER;
				_Txt_Select.text = "선택";
				_Txt_Equip.text = "장착중";

				// Weapons 16 and 17 show their power as a range up to 100.
				if(nIDX.Equals(16) || nIDX.Equals(17)) {
					_Txt_Bonus.text += " ~ 100";
				}
				break;
			case 1:
				_Txt_Bonus.text = "Power " + temp.POWER;
				_Txt_Select.text = "Select";
				_Txt_Equip.text = "Equip";

				if(nIDX.Equals(16) || nIDX.Equals(17)) {
					_Txt_Bonus.text += " ~ 100";
				}
				break;
		}

		_Btn_Buy.gameObject.SetActive (false);
		_Btn_Select.gameObject.SetActive (false);
		_Btn_Equip.gameObject.SetActive (false);

		if (temp.HAVE) {
			// The weapon in LASTWEAPON shows Equip, and other owned weapons show Select.
			if(Master.LASTWEAPON.Equals(nIDX)) {
				_Btn_Equip.gameObject.SetActive (true);
			}
			else {
				_Btn_Select.gameObject.SetActive (true);
			}
		}
		else {
			_Btn_Buy.gameObject.SetActive (true);

			if (MasterData.INSTANCE.getData_Teca (4).HAVE) {
				// Owning Teca 4 takes 10% off and the cast drops the fraction, so a cost of 1005
				// becomes 904; the price is then tinted dark red.
				nCost = (int)(temp.COST * 0.9);
				_Txt_Cost.color = new Color32(143, 29, 29, 255);
			}
			else {
				nCost = temp.COST;
			}

			// Weapons 16 and 17 get no price text.
			if(!(nIDX.Equals(16) || nIDX.Equals(17))) {
				_Txt_Cost.text = nCost + "G";
			}
		}
	}

	//특별키나 백신은 골드로 못삼
	public void Btn_Buy() {
		if(nIDX.Equals(16)) return;

		if(nIDX.Equals(17)) {
			_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("OpenEventPanel", SendMessageOptions.DontRequireReceiver);
		} else {

			_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);

			// When gold is short, only the click sound has played.
			if(Master.GOLD < nCost) return;

			MasterData.INSTANCE.BuyWeapon(nIDX, true);
			_Character.SendMessage("SetWeapon", SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("RefreshGold", SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
			//로비 외치기
			if(Master.STAGELEVEL > 0) {
				_GameManager.SendMessage("Btn_Shop", true, SendMessageOptions.DontRequireReceiver);
			}
			//총-현금용, 검-다리검용
			if(nIDX.Equals(2)) {
				MasterData.INSTANCE.GetTeca(1, true);
				_GameManager.SendMessage("SetTeca", SendMessageOptions.DontRequireReceiver);
			} else if(!MasterData.INSTANCE.getData_Teca(4).HAVE && Master.USE_GOLD >= 10000) {
				MasterData.INSTANCE.GetTeca(4, true);
				_GameManager.SendMessage("SetTeca", SendMessageOptions.DontRequireReceiver);
			}

			_GameManager.SendMessage("RefreshGold", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Btn_Select() {
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		Master.LASTWEAPON = nIDX;
		// Saving under LASTWEAPON keeps the choice across sessions.
		PlayerPrefs.SetInt ("LASTWEAPON", Master.LASTWEAPON);

		_Character.SendMessage("SetWeapon", SendMessageOptions.DontRequireReceiver);
		_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
		//로비 외치기
		if(Master.STAGELEVEL > 0) {
			_GameManager.SendMessage("Btn_Shop", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
