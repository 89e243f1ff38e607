// Stand-in for the Unity player: the scene's roots, the frame loop, and the building of scenes
// and prefabs from their plain text lists (one object a line: path, then component class names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public static List<Transform> Roots = new List<Transform>();
		static Dictionary<string, Type> Types;

		public static IEnumerable<GameObject> All()
		{
			return Roots.ToList().SelectMany(Tree);
		}

		static IEnumerable<GameObject> Tree(Transform Node)
		{
			return new[] { Node.gameObject }.Concat(Node.Children.ToList().SelectMany(Tree));
		}

		// Start before an object's first Update (objects made in a Start too), then Update for every active object.
		public static void Frame()
		{
			List<Component> Waiting;
			while ((Waiting = Live().Where(C => !C.Started).ToList()).Count > 0)
			{
				foreach (Component C in Waiting.Where(C => C.gameObject.activeInHierarchy))
				{
					C.Started = true;
					C.Send("Start");
				}
			}
			foreach (Component C in Live().Where(C => C.gameObject.activeInHierarchy)) C.Send("Update");
			Input.Key = KeyCode.None;
		}

		static List<Component> Live()
		{
			return All().Where(G => G.activeInHierarchy).SelectMany(G => G.Components).ToList();
		}

		// A touch on an object, as NGUI hands it on: pressed, released, clicked.
		public static void Click(GameObject Target)
		{
			Target.SendMessage("OnPress", true);
			Target.SendMessage("OnPress", false);
			Target.SendMessage("OnClick");
		}

		internal static GameObject Build(string File, string PrefabName)
		{
			GameObject Root = PrefabName == null ? null : new GameObject(PrefabName, true);
			foreach (string[] Parts in System.IO.File.ReadAllLines(File).Select(L => L.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(P => P.Length > 0))
			{
				if (Parts[0] == "tag")
				{
					Root.tag = Parts[1];
					continue;
				}
				GameObject Node = Parts[0] == "." ? Root : Make(Root, Parts[0]);
				foreach (string Name in Parts.Skip(1)) Node.Add(FindType(Name), false);
			}
			return Root;
		}

		static GameObject Make(GameObject Root, string Path)
		{
			Transform Node = Root == null ? null : Root.transform;
			foreach (string Part in Path.Split('/'))
			{
				Transform Next = Node == null ? Roots.Find(R => R.name == Part && !R.gameObject.Kept) : Node.FindChild(Part);
				if (Next == null)
				{
					Next = new GameObject(Part, Root != null).transform;
					if (Node != null) Next.parent = Node;
				}
				Node = Next;
			}
			return Node.gameObject;
		}

		// Component classes are looked up in the assemblies beside the player that use the engine.
		static Type FindType(string Name)
		{
			if (Types == null)
			{
				string Engine = typeof(Component).Assembly.GetName().Name;
				Types = Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(Load)
					.Where(A => A != null && (A.GetName().Name == Engine || A.GetReferencedAssemblies().Any(N => N.Name == Engine)))
					.SelectMany(A => A.GetTypes()).Where(T => T.IsSubclassOf(typeof(Component)))
					.GroupBy(T => T.Name).ToDictionary(G => G.Key, G => G.First());
			}
			return Types[Name];
		}

		static Assembly Load(string File)
		{
			try { return Assembly.LoadFrom(File); }
			catch (BadImageFormatException) { return null; }
		}
	}
}
