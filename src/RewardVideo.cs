/*
 * Sets up the reward confirmation popup from Master.REWARDTYPE. Types above 10 get the news header
 * image and the others get the video one. The type then picks the buff image and a message in
 * language 0 or 1, with types 1 to 3 and 11 to 13 sharing rewards pairwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideo : MonoBehaviour {

	public Image 		_Img_ADType;
	public Image		_Img_RewardImg;
	public Text			_Txt_RewardMsg;
	public Text			_Txt_Cancel;
	public Text			_Txt_Ok;

	void OnEnable () {
			switch(Master.LANGUAGE) {
			case 0: _Txt_Ok.text = "확인"; _Txt_Cancel.text = "취소"; break;
			case 1: _Txt_Ok.text = "Yes"; _Txt_Cancel.text = "No"; break;
			}
			if(Master.REWARDTYPE > 10)	_Img_ADType.sprite = (Sprite)Resources.Load ("UI/Img_RewardNews", typeof(Sprite));
			else	_Img_ADType.sprite = (Sprite)Resources.Load ("UI/Img_RewardVideo", typeof(Sprite));

			int nTemp = 0;

			// Any type not listed keeps whatever image and message the popup last showed.
			switch(Master.REWARDTYPE) {
				case 1 :
				case 11 :
					// The attack bonus grows by 3 per level of relic 2, so level 2 gives 16.
					nTemp = 10 + (MasterData.INSTANCE.getData_Relic(2).LEVEL * 3);
					_Img_RewardImg.sprite = (Sprite)Resources.Load ("Shop/Buff01", typeof(Sprite));
					switch(Master.LANGUAGE) {
					case 0: _Txt_RewardMsg.text = "신나는 광고보고~ <color=#FFF461FF>공격력 + "+nTemp+"</color> 받아가세요!"; break;
					case 1: _Txt_RewardMsg.text = "Play Video~ <color=#FFF461FF>Power + "+nTemp+"</color> Take!"; break;
					}
					break;
				case 2 :
				case 12 :
					_Img_RewardImg.sprite = (Sprite)Resources.Load ("Shop/Buff02", typeof(Sprite));
					switch(Master.LANGUAGE) {
					case 0: _Txt_RewardMsg.text = "신나는 광고보고~ <color=#FFF461FF>보호막</color> 받아가세요!"; break;
					case 1: _Txt_RewardMsg.text = "Play Video~ <color=#FFF461FF>Shield</color> Take!"; break;
					}
					break;
				case 3 :
				case 13 :
					_Img_RewardImg.sprite = (Sprite)Resources.Load ("Shop/Buff03", typeof(Sprite));
					switch(Master.LANGUAGE) {
					case 0: _Txt_RewardMsg.text = "신나는 광고보고~ <color=#FFF461FF>자동 부활</color> 받아가세요!"; break;
					case 1: _Txt_RewardMsg.text = "Play Video~ <color=#FFF461FF>Auto Resurrection</color> Take!"; break;
					}
					break;
				case 4 :
					// The coin reward grows by 20 per level of relic 3, so level 1 gives 120.
					nTemp = 100 + (MasterData.INSTANCE.getData_Relic(3).LEVEL * 20);
					_Img_RewardImg.sprite = (Sprite)Resources.Load ("Shop/Buff04", typeof(Sprite));
					switch(Master.LANGUAGE) {
					case 0: _Txt_RewardMsg.text = "신나는 광고보고~ <color=#FFF461FF>코인 "+nTemp+"개</color> 받아가세요!"; break;
					case 1: _Txt_RewardMsg.text = "Play Video~ <color=#FFF461FF>Coin "+nTemp+"</color> Take!"; break;
					}
					break;
			}
	}
}
