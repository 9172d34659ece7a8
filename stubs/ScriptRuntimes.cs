// Stand-in for the parts of Unity's script runtimes that the scripts call (Boo.Lang and
// UnityScript.Lang ship with Unity; no package serves them here).
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value) { return System.Convert.ToInt32(value); }
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array.</summary>
	public class Array
	{
		readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
		public void push(object value) { items.Add(value); }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void RemoveAt(int index) { items.RemoveAt(index); }
	}
}
