// Stand-in for Unity's object model: Object, Component, MonoBehaviour, GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object Original)
		{
			// Only a GameObject can be copied here. Unity's Instantiate also accepts components,
			// which this cast rejects.
			GameObject Copy = ((GameObject)Original).Copy();
			Copy.name += "(Clone)";
			Copy.Wake();
			return Copy;
		}

		public static void Destroy(Object Target)
		{
			// Destruction takes effect at once and sends no OnDestroy. Unity defers it to the end
			// of the frame and calls OnDestroy.
			GameObject Gone = (GameObject)Target;
			if (Gone.activeInHierarchy) Gone.Disable();
			Gone.activeSelf = false;
			Gone.transform.Detach();
		}

		public static void DontDestroyOnLoad(Object Target)
		{
			((GameObject)Target).Kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool Awoken, Started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal Component CopyTo(GameObject Target)
		{
			Component Copy = (Component)MemberwiseClone();
			Copy.gameObject = Target;
			Copy.Awoken = Copy.Started = false;
			return Copy;
		}

		// Calls a message method by name, private ones too; an exception is printed, as Unity does.
		internal void Send(string Method, params object[] Args)
		{
			MethodInfo Info = GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (Info == null) return;
			try { Info.Invoke(this, Info.GetParameters().Length == 0 ? null : Args); }
			catch (TargetInvocationException E) { Console.WriteLine(E.InnerException); }
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator Routine)
		{
			// Runs the routine to its end at once, ignoring what it yields. Unity resumes it
			// across frames.
			while (Routine.MoveNext()) { }
		}

		/// <summary>
		/// Does nothing here, whereas Unity stops the named coroutine.
		/// </summary>
		public void StopCoroutine(string Name) { }
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool Kept;
		internal List<Component> Components = new List<Component>();

		public GameObject(string Name) : this(Name, false) { }

		internal GameObject(string Name, bool Asset)
		{
			name = Name;
			transform = new Transform { gameObject = this };
			if (!Asset) Player.Roots.Add(transform);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string Path)
		{
			int Slash = Path.IndexOf('/');
			foreach (Transform Root in Player.Roots.Where(R => R.name == (Slash < 0 ? Path : Path.Substring(0, Slash))))
			{
				Transform Found = Slash < 0 ? Root : Root.FindChild(Path.Substring(Slash + 1));
				if (Found != null && Found.gameObject.activeInHierarchy) return Found.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string Tag)
		{
			return Player.All().FirstOrDefault(G => G.tag == Tag && G.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T), true); }

		internal Component Add(Type Type, bool Awake)
		{
			Component Added = (Component)Activator.CreateInstance(Type);
			Added.gameObject = this;
			Components.Add(Added);
			if (Awake) Wake();
			return Added;
		}

		public T GetComponent<T>() where T : Component { return Components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.Children.Select(C => C.gameObject.GetComponentInChildren<T>()).FirstOrDefault(C => C != null);
		}

		public void SendMessage(string Method, object Value = null)
		{
			// Components without the method are skipped silently. Unity's SendMessage by default
			// logs an error when no component has it.
			foreach (Component C in Components.ToList()) C.Send(Method, Value);
		}

		public void SetActive(bool Value)
		{
			bool Was = activeInHierarchy;
			activeSelf = Value;
			// Activation here sends only Awake, while Unity also calls OnEnable.
			if (Value) Wake();
			else if (Was) Disable();
		}

		// Awake runs once for each component of an active object, when it is added or first active.
		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (Component C in Components.Where(C => !C.Awoken).ToList())
			{
				C.Awoken = true;
				C.Send("Awake");
			}
			foreach (Transform Child in transform.Children.ToList()) Child.gameObject.Wake();
		}

		internal void Disable()
		{
			foreach (Component C in Components.ToList()) C.Send("OnDisable");
			foreach (Transform Child in transform.Children.Where(C => C.gameObject.activeSelf).ToList()) Child.gameObject.Disable();
		}

		internal GameObject Copy()
		{
			GameObject Copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			Copy.transform.localScale = transform.localScale;
			Copy.transform.localPosition = transform.localPosition;
			Copy.Components = Components.Select(C => C.CopyTo(Copy)).ToList();
			foreach (Transform Child in transform.Children) Child.gameObject.Copy().transform.parent = Copy.transform;
			return Copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> Children = new List<Transform>();
		Transform Parent;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition;

		public Transform parent
		{
			get { return Parent; }
			set { Detach(); Parent = value; (value == null ? Player.Roots : value.Children).Add(this); }
		}

		internal void Detach()
		{
			(Parent == null ? Player.Roots : Parent.Children).Remove(this);
		}

		public int childCount { get { return Children.Count; } }

		public Transform GetChild(int Index) { return Children[Index]; }

		public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }

		public Transform FindChild(string Path)
		{
			Transform Found = this;
			foreach (string Part in Path.Split('/'))
			{
				Found = Found.Children.Find(C => C.name == Part);
				if (Found == null) break;
			}
			return Found;
		}
	}
}
