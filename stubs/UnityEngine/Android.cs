// Stand-in for the Android side (ads, toast, home key): a call prints its name and arguments.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string Method, params object[] Args)
		{
			Console.WriteLine("Android: " + Method + "(" + string.Join(", ", Args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string Name) { }

		public T GetStatic<T>(string Field) where T : new() { return new T(); }
	}
}
