// Stand-in for the Unity engine's player loop: MonoBehaviour with its lifecycle messages,
// coroutines and invokes, SendMessage, Time and the frame itself. Not the engine: Engine is the
// small host-facing part that example/ and the tests drive (Step, PressKey, SendPause, Reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool m_bAwoken, m_bOnEnabled, m_bStarted;

		/// <summary>
		/// Runs the method up to its first yield at once. None starts on an inactive object.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) {
			if(!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, methodName, (IEnumerator)Engine.Call(this, methodName, null, false));
			Engine.m_listCoroutine.Add(co);
			Engine.Resume(co);
			return co;
		}

		public void StopCoroutine(string methodName) {
			Engine.m_listCoroutine.RemoveAll(co => co.m_Owner == this && co.m_sName == methodName);
		}

		public void Invoke(string methodName, float time) {
			Engine.m_listInvoke.Add(new Engine.Invocation { m_Owner = this, m_sName = methodName, m_dDue = Time.m_dTime + time, m_fRepeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.m_listInvoke.Add(new Engine.Invocation { m_Owner = this, m_sName = methodName, m_dDue = Time.m_dTime + time, m_fRepeat = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.m_listInvoke.RemoveAll(inv => inv.m_Owner == this && inv.m_sName == methodName);
		}

		internal override Component Clone() {
			MonoBehaviour mb = (MonoBehaviour)base.Clone();
			mb.m_bAwoken = mb.m_bOnEnabled = mb.m_bStarted = false;
			return mb;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_fSeconds;

		public WaitForSeconds(float seconds) {
			m_fSeconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour m_Owner;
		internal string m_sName;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal double m_dDue;
		internal int m_nMark;

		internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine) {
			m_Owner = owner;
			m_sName = name;
			m_Routine = routine;
		}
	}

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public static class Time {
		internal static double m_dTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
	}

	/// <summary>
	/// The frame: one frame is one fixed step of 0.02 s. Start, the fixed step (physics and
	/// WaitForFixedUpdate, frozen while timeScale is 0), invokes, WaitForSeconds in scaled time,
	/// LateUpdate, then a scene load asked for during the frame.
	/// </summary>
	public static class Engine {
		internal class Invocation {
			internal MonoBehaviour m_Owner;
			internal string m_sName;
			internal double m_dDue;
			internal float m_fRepeat;
		}

		internal static List<GameObject> m_listObject = new List<GameObject>();
		internal static List<Coroutine> m_listCoroutine = new List<Coroutine>();
		internal static List<Invocation> m_listInvoke = new List<Invocation>();
		internal static bool m_bLoading;
		static int m_nFrame, m_nFixedStep;
		static Dictionary<string, MethodInfo> m_dicMethod = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Every object that lives now, in the order it was made.
		/// </summary>
		public static GameObject[] Objects { get { return m_listObject.ToArray(); } }

		/// <summary>
		/// A fresh process: every static field of the game and of these stand-ins is set back to
		/// its first value.
		/// </summary>
		public static void Reset() {
			foreach(Type type in typeof(Engine).Assembly.GetTypes()) {
				if(type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
				foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
				if(type.TypeInitializer == null) continue;
				// The runtime runs a type initializer only once, so it is called again from IL.
				DynamicMethod method = new DynamicMethod("Reset", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = method.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				method.Invoke(null, null);
			}
		}

		public static void Step() {
			m_nFrame++;
			foreach(MonoBehaviour mb in Behaviours()) {
				if(mb.m_bAwoken && !mb.m_bStarted && mb.enabled && mb.gameObject.activeInHierarchy) {
					mb.m_bStarted = true;
					Call(mb, "Start", null, false);
				}
			}
			if(Time.timeScale > 0f) {
				Time.m_dTime += Time.deltaTime;
				m_nFixedStep++;
				foreach(Rigidbody2D body in Components<Rigidbody2D>()) body.Simulate();
				ResumeAll(co => co.m_Wait is WaitForFixedUpdate && co.m_nMark < m_nFixedStep);
			}
			foreach(Invocation inv in m_listInvoke.ToArray()) {
				if(inv.m_dDue > Time.m_dTime + 1e-6 || !m_listInvoke.Contains(inv)) continue;
				if(inv.m_fRepeat < 0f) m_listInvoke.Remove(inv);
				else inv.m_dDue += Math.Max(inv.m_fRepeat, 0.001f);
				Call(inv.m_Owner, inv.m_sName, null, false);
			}
			ResumeAll(co => co.m_Wait is WaitForSeconds && co.m_dDue <= Time.m_dTime + 1e-6);
			ResumeAll(co => co.m_Wait == null && co.m_nMark < m_nFrame);
			foreach(MonoBehaviour mb in Behaviours()) {
				if(mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "LateUpdate", null, false);
			}
			Input.m_Up = KeyCode.None;
			SceneManagement.SceneManager.LoadPending();
		}

		/// <summary>
		/// The key is up in the next frame only, and that frame runs now.
		/// </summary>
		public static void PressKey(KeyCode key) {
			Input.m_Up = key;
			Step();
		}

		public static void SendPause(bool pause) {
			foreach(MonoBehaviour mb in Behaviours()) {
				if(mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", pause, true);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			return Components<MonoBehaviour>();
		}

		static List<T> Components<T>() where T : Component {
			List<T> list = new List<T>();
			foreach(GameObject go in m_listObject) {
				foreach(Component comp in go.m_listComp) {
					if(comp is T) list.Add((T)comp);
				}
			}
			return list;
		}

		static void ResumeAll(Predicate<Coroutine> due) {
			foreach(Coroutine co in m_listCoroutine.ToArray()) {
				if(m_listCoroutine.Contains(co) && due(co)) Resume(co);
			}
		}

		internal static void Resume(Coroutine co) {
			bool bMore;
			try {
				bMore = co.m_Routine != null && co.m_Routine.MoveNext();
			} catch(Exception e) {
				Debug.LogException(e);
				bMore = false;
			}
			if(!bMore) {
				m_listCoroutine.Remove(co);
				return;
			}
			co.m_Wait = co.m_Routine.Current;
			co.m_nMark = co.m_Wait is WaitForFixedUpdate ? m_nFixedStep : m_nFrame;
			if(co.m_Wait is WaitForSeconds) co.m_dDue = Time.m_dTime + ((WaitForSeconds)co.m_Wait).m_fSeconds;
		}

		/// <summary>
		/// Runs Awake once and OnEnable on a behaviour whose object is active. Nothing runs while
		/// a scene is being built.
		/// </summary>
		internal static void Wake(MonoBehaviour mb) {
			if(m_bLoading || mb.m_bDestroyed || !mb.gameObject.activeInHierarchy) return;
			if(!mb.m_bAwoken) {
				mb.m_bAwoken = true;
				Call(mb, "Awake", null, false);
			}
			if(mb.enabled && !mb.m_bOnEnabled && mb.gameObject.activeInHierarchy) {
				mb.m_bOnEnabled = true;
				Call(mb, "OnEnable", null, false);
			}
		}

		internal static void ChangeActive(GameObject go, bool bActive) {
			foreach(Component comp in go.m_listComp.ToArray()) {
				MonoBehaviour mb = comp as MonoBehaviour;
				if(mb == null) continue;
				if(bActive) {
					Wake(mb);
				} else {
					m_listCoroutine.RemoveAll(co => co.m_Owner == mb);
					if(mb.m_bOnEnabled) {
						mb.m_bOnEnabled = false;
						Call(mb, "OnDisable", null, false);
					}
				}
			}
			foreach(Transform child in go.transform.m_listChild.ToArray()) {
				if(child.gameObject.m_bActive) ChangeActive(child.gameObject, bActive);
			}
		}

		/// <summary>
		/// The objects just built for a scene wake in the order they were made.
		/// </summary>
		internal static void WakeAll(List<GameObject> listNew) {
			foreach(GameObject go in listNew) {
				foreach(Component comp in go.m_listComp.ToArray()) {
					if(comp is MonoBehaviour) Wake((MonoBehaviour)comp);
				}
			}
		}

		internal static void Forget(GameObject go) {
			foreach(Component comp in go.m_listComp) {
				comp.m_bDestroyed = true;
				m_listCoroutine.RemoveAll(co => co.m_Owner == comp);
				m_listInvoke.RemoveAll(inv => inv.m_Owner == comp);
			}
		}

		/// <summary>
		/// Nothing is sent to an inactive object. RequireReceiver with no receiver prints an error.
		/// </summary>
		internal static void Send(GameObject go, string sMethod, object value, bool bValue, SendMessageOptions options) {
			if(!go.activeInHierarchy) return;
			bool bFound = false;
			foreach(Component comp in go.m_listComp.ToArray()) {
				if(comp is MonoBehaviour && Find(comp.GetType(), sMethod) != null) {
					bFound = true;
					Call(comp, sMethod, value, bValue);
				}
			}
			if(!bFound && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + sMethod + " has no receiver!");
			}
		}

		public static MethodInfo Find(Type type, string sMethod) {
			string sKey = type.FullName + "." + sMethod;
			MethodInfo method;
			if(!m_dicMethod.TryGetValue(sKey, out method)) {
				for(Type t = type; t != null && method == null; t = t.BaseType) {
					foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(m.Name == sMethod && m.GetParameters().Length < 2) method = m;
					}
				}
				m_dicMethod[sKey] = method;
			}
			return method;
		}

		/// <summary>
		/// Calls the method by name, public or not, with the value or none. An exception is
		/// printed and the game goes on.
		/// </summary>
		public static object Call(Component target, string sMethod, object value, bool bValue) {
			MethodInfo method = Find(target.GetType(), sMethod);
			if(method == null) return null;
			ParameterInfo[] arParam = method.GetParameters();
			object[] arArg = new object[arParam.Length];
			if(arParam.Length > 0) {
				Type type = arParam[0].ParameterType;
				arArg[0] = bValue && value != null ? Convert.ChangeType(value, type) : (type.IsValueType ? Activator.CreateInstance(type) : null);
			}
			try {
				return method.Invoke(target, arArg);
			} catch(TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>
		/// After Instantiate: a copy's references to the original's own parts point at the copy's.
		/// </summary>
		internal static void Remap(Component comp, Dictionary<Object, Object> dicMap) {
			for(Type type = comp.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(comp);
					Object obj = value as Object;
					if(obj != null && dicMap.ContainsKey(obj)) field.SetValue(comp, dicMap[obj]);
					Object[] arObj = value as Object[];
					if(arObj == null) continue;
					arObj = (Object[])arObj.Clone();
					for(int i = 0; i < arObj.Length; i++) {
						if(arObj[i] != null && dicMap.ContainsKey(arObj[i])) arObj[i] = dicMap[arObj[i]];
					}
					field.SetValue(comp, arObj);
				}
			}
		}
	}
}
