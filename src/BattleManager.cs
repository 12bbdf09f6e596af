/*
 * Holds a battle scene's references: enemy set, top stone, eight stones with renderers, and a
 * private 200-byte buffer.
 */
using UnityEngine;

public class BattleManager : MonoBehaviour {

	public GameObject _EnemySet;
	public GameObject _TopStone;
	public SpriteRenderer _TopStoneRenderer;
	public GameObject[] _Stone = new GameObject[8];
	public SpriteRenderer[] _StoneRenderer = new SpriteRenderer[8];
	private byte[] _towerSet = new byte[200];
	
	void OnEnable () {

	}
}
