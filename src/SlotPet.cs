/*
 * Drives one pet shop entry picked by nIDX. OnEnable reads the pet from MasterData, fills the
 * image and texts, and shows exactly one of Buy, Select or Release. The handlers then buy the pet
 * or change Master.LASTPET and save it to PlayerPrefs. They then use SendMessage to ask the game
 * manager to refresh and close the shop, reopening it when STAGELEVEL is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotPet : MonoBehaviour {

	public GameObject _SoundManager;
	public GameObject _GameManager;	

	public int		nIDX;
	public Image	_Img_Pet;
	public Text		_Txt_Name;
	public Text		_Txt_Description;
	public Text		_Txt_Bonus;
	public Button	_Btn_Buy;
	public Text		_Txt_Cost;	
	public Button	_Btn_Select;
	public Text		_Txt_Select;	
	public Button	_Btn_Release;
	public Text		_Txt_Release;
	/// <summary>
	/// Set by OnEnable only while the pet is unowned, and read by Btn_Buy.
	/// </summary>
	private int nCost;

	void OnEnable() {
		PetInfo temp = MasterData.INSTANCE.getData_Pet (nIDX);

		_Img_Pet.sprite = (Sprite)Resources.Load ("Shop/ShopP"+nIDX, typeof(Sprite));

		_Txt_Name.text = temp.NAME;
		_Txt_Description.text = temp.DESCRIPTION;
		_Txt_Bonus.text = temp.BONUS;
		// Hiding all three first lets the branch below show exactly one, whatever an earlier
		// enable left on.
		_Btn_Buy.gameObject.SetActive (false);
		_Btn_Select.gameObject.SetActive (false);
		_Btn_Release.gameObject.SetActive (false);

		// Language codes other than 0 and 1 leave the labels unchanged.
		switch (Master.LANGUAGE) {
			case 0:
				_Txt_Select.text = "선택";
				_Txt_Release.text = "해제";
				break;
			case 1:
				_Txt_Select.text = "Select";
				_Txt_Release.text = "Clear";
				break;
		}

		if (temp.HAVE) {
			// The current pet offers Release, and other owned pets offer Select.
			if(Master.LASTPET.Equals(nIDX)) {
				_Btn_Release.gameObject.SetActive (true);
			}
			else {
				_Btn_Select.gameObject.SetActive (true);
			}
		}
		else {
			_Btn_Buy.gameObject.SetActive (true);

			nCost = temp.COST;

			// Pets 9, 10 and 11 get no price text.
			if( !(nIDX.Equals(9) || nIDX.Equals(10) || nIDX.Equals(11)) ) {
				_Txt_Cost.text = nCost + "G";
			}
		}
	}

	//두루미 & 백조 & unknown은 골드로 못삼.
	public void Btn_Buy() {
		if(nIDX.Equals(9) || nIDX.Equals(10)) return;

		if(nIDX.Equals(11)) {
			_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("OpenEventPanel", SendMessageOptions.DontRequireReceiver);
		} else {
			_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);

			// When gold is short, only the click sound has played.
			if(Master.GOLD < nCost) return;

			MasterData.INSTANCE.BuyPet(nIDX, true);
			_GameManager.SendMessage("RefreshPet", SendMessageOptions.DontRequireReceiver);
			_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
			//로비 외치기
			if(Master.STAGELEVEL > 0) {
				_GameManager.SendMessage("Btn_Shop", true, SendMessageOptions.DontRequireReceiver);
			}

			// Runs after the purchase: Teca 4 is granted once USE_GOLD reaches 10000, unless it is
			// already owned.
			if (!MasterData.INSTANCE.getData_Teca (4).HAVE && Master.USE_GOLD >= 10000) {
				MasterData.INSTANCE.GetTeca (4, true);
				_GameManager.SendMessage("SetTeca", SendMessageOptions.DontRequireReceiver);
			}

			_GameManager.SendMessage("RefreshGold", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Btn_Select() {
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		Master.LASTPET = nIDX;
		PlayerPrefs.SetInt ("LASTPET", Master.LASTPET);

		_GameManager.SendMessage("RefreshPet", SendMessageOptions.DontRequireReceiver);
		_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
		//로비 외치기
		if(Master.STAGELEVEL > 0) {
			_GameManager.SendMessage("Btn_Shop", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Btn_Release() {
		_SoundManager.SendMessage("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		// Unlike Select, Release reopens the shop whatever STAGELEVEL is.
		Master.LASTPET = 0;
		PlayerPrefs.SetInt ("LASTPET", Master.LASTPET);

		_GameManager.SendMessage("RefreshPet", SendMessageOptions.DontRequireReceiver);
		_GameManager.SendMessage("Btn_Shop", false, SendMessageOptions.DontRequireReceiver);
		//로비 외치기
		_GameManager.SendMessage("Btn_Shop", true, SendMessageOptions.DontRequireReceiver);
	}
}
