using UnityEngine;
using UnityEngine.UI;

public class UISpriteChanger : MonoBehaviour {

	public Image	_Img_UI;
	public float	_CTime;
	public Sprite[]	_Spr = new Sprite[2];
	private bool	bFirst;
	
	void OnEnable () {
		bFirst = true;
		// Swaps between the two sprites every _CTime seconds, starting at once with _Spr[0]. The
		// swaps of an earlier enable are cancelled first so they do not stack.
		CancelInvoke ("SpriteChange");
		InvokeRepeating ("SpriteChange", 0f, _CTime);
	}
	
	private void SpriteChange() {
		if (bFirst) {
			_Img_UI.sprite = _Spr[0];
		} else {
			_Img_UI.sprite = _Spr[1];
		}
		
		bFirst = !bFirst;
	}
}
