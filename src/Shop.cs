/*
 * Shows the gold total and switches among the weapon, pet and totem shop tabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
	public GameObject	_SoundManager;
	
	public ScrollRect	_SR_Shop;
	
	public GameObject	_Btn_Weapon;
	public RectTransform _RT_Weapon;
	public GameObject	_Btn_Pet;
	public RectTransform _RT_Pet;
	public GameObject	_Btn_Totem;
	public RectTransform _RT_Totem;

	public Text		_Txt_Gold;

	void OnEnable () 
	{
		_Txt_Gold.text = Master.GOLD.ToString ();
	}

	public void Btn_TabChange(int nTab)
	{
		_SoundManager.SendMessage ("PlaySound", 1, SendMessageOptions.DontRequireReceiver);
		// Each tab hides its own button and shows its list, while the other two do the opposite.
		// The ScrollRect then points at the shown list so scrolling moves it. Any other number
		// only plays the sound.
		switch(nTab)
		{
			case 1://웨폰 탭
			{
				_Btn_Weapon.SetActive(false);
				_RT_Weapon.gameObject.SetActive(true);
				_Btn_Totem.SetActive(true);
				_RT_Totem.gameObject.SetActive(false);
				_Btn_Pet.SetActive(true);
				_RT_Pet.gameObject.SetActive(false);
				_SR_Shop.content = _RT_Weapon;	
			}
				break;
			case 2://펫 탭
			{
				_Btn_Weapon.SetActive(true);
				_RT_Weapon.gameObject.SetActive(false);
				_Btn_Totem.SetActive(true);
				_RT_Totem.gameObject.SetActive(false);
				_Btn_Pet.SetActive(false);
				_RT_Pet.gameObject.SetActive(true);
				_SR_Shop.content = _RT_Pet;
			}
				break;
			case 3://토템 탭
			{
				_Btn_Weapon.SetActive(true);
				_RT_Weapon.gameObject.SetActive(false);
				_Btn_Totem.SetActive(false);
				_RT_Totem.gameObject.SetActive(true);
				_Btn_Pet.SetActive(true);
				_RT_Pet.gameObject.SetActive(false);
				_SR_Shop.content = _RT_Totem;
			}
				break;
		}
	}
}
