/*
 * Animates a pet sprite by cycling frames, switching to a second frame set while _RIP is active.
 * On DontAttackMe the pet dashes right, plays four break frames, runs back to its start and asks
 * _Boss to recharge, with Master.LOCKBTN set for the whole attack. SpriteChange and DSpriteChange
 * hand over to each other through InvokeRepeating and share the nNum frame index.
 */
using UnityEngine;
using System.Collections;

public class Pet : MonoBehaviour {
	public GameObject _RIP;
	public bool isPet;
	public SpriteRenderer sRenderer;
	public float _CTime;
	public Sprite[] _Spr = new Sprite[2];
	public Sprite[] _DSpr = new Sprite[2];
	public GameObject _Boss;
	int nNum;

	void Start () {
		nNum = 0;
		Master.GO_PET = gameObject;
		InvokeRepeating ("SpriteChange",0,_CTime);
	}

	void SpriteChange()
	{
		// The switch starts the other cycle and cancels this one, yet this call still shows one
		// more normal frame.
		if (isPet && _RIP.activeSelf) {
			InvokeRepeating ("DSpriteChange", 0, _CTime);
			CancelInvoke ("SpriteChange");
		}
		if (++nNum >= _Spr.Length) {
			nNum = 0;
		}
		sRenderer.sprite = _Spr [nNum];
	}

	void DSpriteChange()
	{
		if (isPet && !_RIP.activeSelf) {
			InvokeRepeating ("SpriteChange",0,_CTime);
			CancelInvoke ("DSpriteChange");
		}
		sRenderer.sprite = _DSpr [nNum++];
		if (nNum >= _DSpr.Length) {
			nNum = 0;
		}
	}

	public void DontAttackMe(){
		
		if (!isPet) {
			return;
		}
		StartCoroutine ("PetAttack");
	}

	IEnumerator PetAttack(){
		
		Master.LOCKBTN = true;
		// Moves right at 30 units/s, one fixed step at a time, until x reaches 1.1.
		while (transform.localPosition.x < 1.1f) {
			transform.Translate (30f*Time.fixedDeltaTime,0,0);
			yield return new WaitForFixedUpdate ();
		}
		CancelInvoke ("SpriteChange");
		sRenderer.sprite = (Sprite)Resources.Load ("Effect/Img_HBreak1", typeof(Sprite));
		yield return new WaitForSeconds (0.03f);
		sRenderer.sprite = (Sprite)Resources.Load ("Effect/Img_HBreak2", typeof(Sprite));
		yield return new WaitForSeconds (0.03f);
		sRenderer.sprite = (Sprite)Resources.Load ("Effect/Img_HBreak3", typeof(Sprite));
		yield return new WaitForSeconds (0.03f);
		sRenderer.sprite = (Sprite)Resources.Load ("Effect/Img_HBreak4", typeof(Sprite));
		yield return new WaitForSeconds (0.03f);
		transform.localScale = new Vector3 (-1, 1, 1);
		InvokeRepeating ("SpriteChange",0,_CTime);
		// Translate ignores the flipped scale, so a negative step moves it back toward the start.
		while (transform.localPosition.x > -1f) {
			transform.Translate (-35f*Time.fixedDeltaTime, 0, 0);
			yield return new WaitForFixedUpdate ();
		}
		transform.localScale = new Vector3 (1, 1, 1);
		// Snaps to the exact start point, because the run back stops at the first step past -1.
		transform.localPosition = new Vector2(-1f,-2.85f);
		_Boss.SendMessage ("ReChargeSP", SendMessageOptions.DontRequireReceiver);
		Master.LOCKBTN = false;

	}
}
