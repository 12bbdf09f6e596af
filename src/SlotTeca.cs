/*
 * Shows one Teca entry picked by nIDX from MasterData: an owned one gets a full-colour image with
 * its description and bonus, an unowned one an image darkened to RGB 50 with its hint and short
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotTeca : MonoBehaviour {

	public int		nIDX;
	public Image	_Img_Teca;
	public Text		_Txt_Name;
	public Text		_Txt_Description;
	public Text		_Txt_Bonus;
	

	void OnEnable() {
		TecaInfo temp = MasterData.INSTANCE.getData_Teca (nIDX);
		_Img_Teca.sprite = (Sprite)Resources.Load ("Shop/ShopT"+nIDX, typeof(Sprite));	
		_Txt_Name.text = temp.NAME;

		if (temp.HAVE) {
			_Img_Teca.color = Color.white;
			_Txt_Description.text = temp.DESCRIPTION;
			_Txt_Bonus.text = temp.BONUS;
		} else {
			_Img_Teca.color = new Color32(50, 50, 50, 255);
			_Txt_Description.text = temp.HINT;
			_Txt_Bonus.text = temp.SIMPLE;
		}
	}
}
