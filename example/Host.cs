using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine;

/// <summary>
/// Plays the engine's part: builds the Intro, Game and Mine scenes from the outlines in Scenes,
/// joins each script's fields to the objects of the same name as the editor would, and runs the
/// typed commands (tap, key escape, pause, wait, show, quit).
/// </summary>
public class Host {
	static Dictionary<string, string> m_dicAlias = new Dictionary<string, string> {
		{ "_Pnl_Welcome", "_Pnl_WTG" }, { "_WelcomeAnim", "_Pnl_WTG" }, { "_Pnl_Comic", "_Pnl_Comics" },
		{ "_Pnl_UpdateNotice", "_UpdateNotice" }, { "_EffRenderer", "_Effect" }, { "_CoinRenderer", "_GetCoin" },
		{ "_MineRenderer", "_GetMine" }, { "_RelicDetail", "_Pnl_RelicDetail" },
		{ "Pet._RIP", "_Character/_RIP" }, { "BackButton._Bullet", "_Enemy/_Bullet" }
	};
	static Dictionary<string, Type> m_dicType = new Dictionary<string, Type>();
	List<GameObject> m_listScene;

	public bool Quit { get { return Application.isQuitting; } }

	public Host(string sSavePath) {
		Engine.Reset();
		PlayerPrefs.Open(sSavePath);
		foreach(Type type in typeof(GameManager).Assembly.GetTypes()) {
			if(typeof(Component).IsAssignableFrom(type)) m_dicType[type.Name] = type;
		}
		SceneManager.Register("Intro", () => Build(Scenes.INTRO));
		SceneManager.Register("Game", () => Build(Scenes.GAME));
		SceneManager.Register("Mine", () => Build(Scenes.MINE));
		SceneManager.LoadScene("Intro");
		Engine.Step();
		Engine.Step();
	}

	#region 씬 만들기
	void Build(string sOutline) {
		m_listScene = new List<GameObject>();
		string[] arLine = sOutline.Replace("\r", "").Split('\n');
		int nLine = 0;
		BuildLevel(arLine, ref nLine, 0, null);
		foreach(GameObject go in m_listScene.ToArray()) {
			foreach(Component comp in go.GetComponents<Component>()) {
				if(comp is MonoBehaviour) Join((MonoBehaviour)comp);
			}
		}
	}

	static int Indent(string sLine) {
		return sLine.Length - sLine.TrimStart(' ').Length;
	}

	/// <summary>
	/// One line an object: [-]name[*A-B] then component types, #tag, @x,y and field=value. A "-"
	/// starts it hidden; *A-B makes one copy for each index, whose IDX field takes the index.
	/// </summary>
	void BuildLevel(string[] arLine, ref int nLine, int nIndent, Transform parent) {
		while(nLine < arLine.Length) {
			string sLine = arLine[nLine];
			if(sLine.Trim().Length < 1) { nLine++; continue; }
			if(Indent(sLine) < nIndent) return;
			int nStart = ++nLine;
			string[] arToken = sLine.Trim().Split(' ');
			string sName = arToken[0].TrimStart('-');
			int nFrom = -1, nTo = -1;
			if(sName.Contains("*")) {
				string[] arRange = sName.Substring(sName.IndexOf('*') + 1).Split('-');
				sName = sName.Substring(0, sName.IndexOf('*'));
				nFrom = int.Parse(arRange[0]);
				nTo = int.Parse(arRange[1]);
			}
			for(int nIdx = nFrom; nIdx <= nTo; nIdx++) {
				GameObject go = Make(nIdx < 0 ? sName : sName + nIdx, arToken, nIdx, parent);
				nLine = nStart;
				BuildLevel(arLine, ref nLine, Indent(sLine) + 2, go.transform);
				if(nIdx < 0) break;
			}
		}
	}

	GameObject Make(string sName, string[] arToken, int nIdx, Transform parent) {
		bool bRect = Array.IndexOf(arToken, "RectTransform") > 0;
		GameObject go = new GameObject(sName, bRect ? new[] { typeof(RectTransform) } : new Type[0]);
		m_listScene.Add(go);
		go.transform.SetParent(parent, false);
		for(int i = 1; i < arToken.Length; i++) {
			string sToken = arToken[i];
			if(sToken.StartsWith("#")) go.tag = sToken.Substring(1);
			else if(sToken.StartsWith("@")) {
				string[] arXY = sToken.Substring(1).Split(',');
				go.transform.localPosition = new Vector2(float.Parse(arXY[0], CultureInfo.InvariantCulture), float.Parse(arXY[1], CultureInfo.InvariantCulture));
			}
			else if(sToken.Contains("=")) SetField(go, sToken.Split('=')[0], sToken.Split('=')[1]);
			else if(!bRect || sToken != "RectTransform") go.AddComponent(m_dicType[sToken]);
		}
		if(nIdx >= 0) {
			foreach(Component comp in go.GetComponents<Component>()) {
				foreach(FieldInfo field in comp.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if(field.Name.EndsWith("IDX") && field.FieldType == typeof(int)) field.SetValue(comp, nIdx);
				}
			}
		}
		go.SetActive(!arToken[0].StartsWith("-"));
		return go;
	}

	static void SetField(GameObject go, string sField, string sValue) {
		foreach(Component comp in go.GetComponents<Component>()) {
			FieldInfo field = comp.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(field != null) field.SetValue(comp, Convert.ChangeType(sValue, field.FieldType, CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Each empty field that names an object, a component or an asset is joined to the object of
	/// that name: first in the script's own object, then among objects that belong to no other
	/// script (a part of another script's object is named by its path in m_dicAlias). A name found
	/// nowhere gets a new object under the script's object, hidden for a GameObject and shown for
	/// a component.
	/// </summary>
	void Join(MonoBehaviour mb) {
		for(Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				Type typeElem = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
				if(!typeof(UnityEngine.Object).IsAssignableFrom(typeElem)) continue;
				if(!field.FieldType.IsArray) {
					if(field.GetValue(mb) == null) field.SetValue(mb, Resolve(mb, field.Name, typeElem));
					continue;
				}
				Array arValue = (Array)field.GetValue(mb);
				for(int i = 0; i < arValue.Length; i++) {
					if(arValue.GetValue(i) == null) arValue.SetValue(Resolve(mb, field.Name + i, typeElem), i);
				}
			}
		}
	}

	UnityEngine.Object Resolve(MonoBehaviour mb, string sField, Type type) {
		if(type == typeof(Sprite) || type == typeof(AudioClip)) {
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = mb.name + "." + sField;
			return asset;
		}
		string sName = m_dicAlias.ContainsKey(sField) ? m_dicAlias[sField] : sField;
		string sPart = mb.GetType().Name + "." + sField;
		GameObject go = m_dicAlias.ContainsKey(sPart) ? Find(m_dicAlias[sPart]) : null;
		go = go ?? Lookup(mb.gameObject, sName) ?? Lookup(mb.gameObject, sName.Replace("Renderer", "").Replace("Render", "")) ?? Lookup(mb.gameObject, sName.TrimStart('_'));
		if(go == null && type != typeof(GameObject) && mb.gameObject.GetComponent(type) != null) go = mb.gameObject;
		if(go == null) {
			go = new GameObject(sName);
			m_listScene.Add(go);
			go.transform.SetParent(mb.transform, false);
			go.SetActive(type != typeof(GameObject));
		}
		if(type == typeof(GameObject)) return go;
		return go.GetComponent(type) ?? go.AddComponent(type);
	}

	GameObject Lookup(GameObject goOwner, string sName) {
		GameObject goFree = null;
		foreach(GameObject go in m_listScene) {
			if(go.name != sName) continue;
			Transform owner = null;
			for(Transform t = go.transform.parent; t != null && owner == null; t = t.parent) {
				if(t == goOwner.transform) return go;
				if(t.GetComponent<MonoBehaviour>() != null) owner = t;
			}
			if(owner == null && goFree == null) goFree = go;
		}
		return goFree;
	}
	#endregion

	#region 명령
	/// <summary>
	/// Runs one typed command and returns what it prints.
	/// </summary>
	public string Run(string sCommand) {
		string[] arWord = sCommand.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(arWord.Length < 1) return "";
		switch(arWord[0]) {
			case "tap":
				if(arWord.Length < 3) break;
				return Tap(arWord[1], arWord[2], arWord.Length > 3 ? arWord[3] : null);
			case "key":
				if(arWord.Length > 1 && arWord[1] == "escape") {
					Engine.PressKey(KeyCode.Escape);
					return "";
				}
				break;
			case "pause":
				Engine.SendPause(true);
				Engine.Step();
				return "";
			case "wait":
				float fSeconds;
				if(arWord.Length < 2 || !float.TryParse(arWord[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds)) break;
				for(int i = (int)Math.Round(fSeconds / Time.fixedDeltaTime); i > 0 && !Quit; i--) Engine.Step();
				return "";
			case "show":
				return Show();
			case "quit":
				Application.Quit();
				return "";
		}
		return "unknown command: " + sCommand + "\n";
	}

	/// <summary>
	/// A button press: the method on the object's scripts, with the value, hidden object or not.
	/// </summary>
	string Tap(string sObject, string sMethod, string sValue) {
		GameObject go = Find(sObject);
		if(go == null) return "no object " + sObject + "\n";
		bool bCalled = false;
		object value = sValue;
		int nValue;
		bool bValue;
		if(int.TryParse(sValue, out nValue)) value = nValue;
		else if(bool.TryParse(sValue, out bValue)) value = bValue;
		foreach(Component comp in go.GetComponents<Component>()) {
			if(!(comp is MonoBehaviour) || Engine.Find(comp.GetType(), sMethod) == null) continue;
			bCalled = true;
			Engine.Call(comp, sMethod, value, sValue != null);
		}
		Engine.Step();
		return bCalled ? "" : "no " + sMethod + " on " + sObject + "\n";
	}

	/// <summary>
	/// The first object whose name or path (names from the root, joined by "/") is the one given
	/// or ends with it.
	/// </summary>
	public GameObject Find(string sName) {
		foreach(GameObject go in Engine.Objects) {
			string sPath = PathOf(go);
			if(sPath == sName || sPath.EndsWith("/" + sName)) return go;
		}
		return null;
	}

	static string PathOf(GameObject go) {
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// The screen: the scene's name, then each shown object by its path, with what it shows.
	/// </summary>
	public string Show() {
		StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + (Time.timeScale > 0f ? "" : " (paused)") + "\n");
		foreach(GameObject go in Engine.Objects) {
			if(go.transform.parent == null) ShowTree(sb, go);
		}
		return sb.ToString();
	}

	static void ShowTree(StringBuilder sb, GameObject go) {
		if(!go.activeSelf) return;
		sb.Append(PathOf(go));
		foreach(Component comp in go.GetComponents<Component>()) sb.Append(Describe(comp));
		sb.Append("\n");
		for(int i = 0; i < go.transform.childCount; i++) ShowTree(sb, go.transform.GetChild(i).gameObject);
	}

	static string Describe(Component comp) {
		if(comp is Text) return " \"" + ((Text)comp).text.Replace("\n", "\\n") + "\"";
		if(comp is Image) {
			Image img = (Image)comp;
			return (img.sprite != null ? " image=" + img.sprite.name : "") + (img.fillAmount < 1f ? " fill=" + img.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
		}
		if(comp is SpriteRenderer) return ((SpriteRenderer)comp).sprite != null ? " sprite=" + ((SpriteRenderer)comp).sprite.name : "";
		if(comp is Button) return ((Button)comp).interactable && ((Button)comp).enabled ? "" : " (off)";
		if(comp is Animator) return ((Animator)comp).state != null ? " anim=" + ((Animator)comp).state : "";
		if(comp is SkeletonAnimation) {
			SkeletonAnimation anim = (SkeletonAnimation)comp;
			List<string> listQueue = anim.state.GetQueue(0);
			return " spine=" + (listQueue.Count > 0 ? string.Join(">", listQueue) : anim.AnimationName);
		}
		if(comp is AudioSource) {
			AudioSource src = (AudioSource)comp;
			return (src.enabled ? "" : " off") + (src.clip != null ? " clip=" + src.clip.name : "") + (src.mute ? " mute" : "") + (src.pitch != 1f ? " pitch=" + src.pitch.ToString("0.000", CultureInfo.InvariantCulture) : "")
				+ (src.played.Count > 0 ? " played=" + src.played[src.played.Count - 1].name : "");
		}
		return "";
	}
	#endregion
}
