// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, Transform, RectTransform). Not the engine: it keeps the hierarchy, the active state
// and the components the way the scripts expect, and hands the lifecycle calls to Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string m_sName;
		internal bool m_bDestroyed;

		public virtual string name { get { return m_sName; } set { m_sName = value; } }

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.m_bDestroyed;
		}

		public override string ToString() {
			return name;
		}

		/// <summary>
		/// Copies a GameObject (or a component's GameObject) with its children and components.
		/// References that pointed at the original's own parts point at the copy's.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject goSrc = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>();
			GameObject goCopy = goSrc.CloneTree(null, dicMap);
			foreach(Object obj in dicMap.Values) {
				if(obj is Component) Engine.Remap((Component)obj, dicMap);
			}
			goCopy.transform.SetParent(goSrc.transform.parent, false);
			if(goCopy.activeInHierarchy) Engine.ChangeActive(goCopy, true);
			return original is Component ? dicMap[original] : goCopy;
		}

		public static void Destroy(Object obj) {
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if(go != null) go.DestroyTree();
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			go.transform.root.gameObject.m_bKeep = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] arObj = FindObjectsOfType(type);
			return arObj.Length > 0 ? arObj[0] : null;
		}

		/// <summary>
		/// Active objects only, as in Unity.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> list = new List<Object>();
			foreach(GameObject go in Engine.m_listObject.ToArray()) {
				if(!go.activeInHierarchy) continue;
				foreach(Component comp in go.m_listComp) {
					if(type.IsInstanceOfType(comp)) list.Add(comp);
				}
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> m_listComp = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bKeep;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object", params Type[] components) {
			this.name = name;
			Attach(Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform());
			Engine.m_listObject.Add(this);
			foreach(Type type in components) {
				if(type != typeof(RectTransform)) AddComponent(type);
			}
		}

		public Transform transform { get { return (Transform)m_listComp[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_bActive; } }

		public bool activeInHierarchy {
			get {
				for(Transform t = transform; t != null; t = t.parent) {
					if(!t.gameObject.m_bActive) return false;
				}
				return !m_bDestroyed;
			}
		}

		/// <summary>
		/// OnEnable or OnDisable runs on this object and on each child that is active itself,
		/// whenever the change turns them on or off in the hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			if(m_bActive == value) return;
			bool bWas = activeInHierarchy;
			m_bActive = value;
			if(bWas != activeInHierarchy) Engine.ChangeActive(this, !bWas);
		}

		Component Attach(Component comp) {
			comp.m_GameObject = this;
			m_listComp.Add(comp);
			return comp;
		}

		public Component AddComponent(Type type) {
			Component comp = Attach((Component)Activator.CreateInstance(type));
			if(comp is MonoBehaviour && activeInHierarchy) Engine.Wake((MonoBehaviour)comp);
			return comp;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			foreach(Component comp in m_listComp) {
				if(comp is T) return (T)(object)comp;
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			return m_listComp.Find(comp => type.IsInstanceOfType(comp));
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach(Component comp in m_listComp) {
				if(comp is T) list.Add((T)(object)comp);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() {
			if(!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if(found != null) return found;
			foreach(Transform child in transform.m_listChild) {
				found = child.gameObject.GetComponentInChildren<T>();
				if(found != null) return found;
			}
			return default(T);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.m_listObject.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindWithTag(tag);
		}

		public void SendMessage(string methodName) {
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			Engine.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value) {
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Engine.Send(this, methodName, value, true, options);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> dicMap) {
			GameObject go = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.m_bActive = m_bActive;
			go.tag = tag;
			dicMap[this] = go;
			dicMap[transform] = go.transform;
			go.transform.CopyFrom(transform);
			go.transform.SetParent(parent, false);
			for(int i = 1; i < m_listComp.Count; i++) {
				Component comp = m_listComp[i].Clone();
				go.Attach(comp);
				dicMap[m_listComp[i]] = comp;
			}
			foreach(Transform child in transform.m_listChild.ToArray()) {
				child.gameObject.CloneTree(go.transform, dicMap);
			}
			return go;
		}

		internal void DestroyTree() {
			if(m_bDestroyed) return;
			foreach(Transform child in transform.m_listChild.ToArray()) {
				child.gameObject.DestroyTree();
			}
			Engine.Forget(this);
			m_bDestroyed = true;
			transform.SetParent(null, false);
			Engine.m_listObject.Remove(this);
		}
	}

	public class Component : Object {
		internal GameObject m_GameObject;

		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public T GetComponent<T>() {
			return m_GameObject.GetComponent<T>();
		}

		internal virtual Component Clone() {
			Component comp = (Component)MemberwiseClone();
			comp.m_GameObject = null;
			return comp;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		Transform m_Parent;
		internal List<Transform> m_listChild = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent { get { return m_Parent; } }
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_listChild.Count; } }

		public Transform GetChild(int index) {
			return m_listChild[index];
		}

		/// <summary>
		/// A child's position is its parent's plus its own localPosition.
		/// </summary>
		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 vWorld = position;
			if(m_Parent != null) m_Parent.m_listChild.Remove(this);
			m_Parent = parent;
			if(parent != null) parent.m_listChild.Add(this);
			if(worldPositionStays) position = vWorld;
		}

		/// <summary>
		/// Moves along the object's own axes, turned by its z angle and its parents'. Scale does
		/// not flip the direction, as in Unity, where Translate goes through TransformDirection.
		/// </summary>
		public void Translate(float x, float y, float z) {
			float fAngle = 0f;
			for(Transform t = this; t != null; t = t.m_Parent) fAngle += t.localEulerAngles.z;
			double dRad = fAngle * Math.PI / 180.0;
			float fCos = (float)Math.Cos(dRad), fSin = (float)Math.Sin(dRad);
			localPosition += new Vector3(x * fCos - y * fSin, x * fSin + y * fCos, z);
		}

		internal void CopyFrom(Transform src) {
			localPosition = src.localPosition;
			localEulerAngles = src.localEulerAngles;
			localScale = src.localScale;
		}

		internal override Component Clone() {
			throw new NotSupportedException();
		}
	}

	public class RectTransform : Transform {
	}
}
