// Stand-in for Unity's bridge to the device's Java side (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy). The Java side is not here: each call is printed, and calls that return an
// object hand back a stand-in object for it, so the Android paths of the scripts run.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = className;
			Print("new " + className, args);
		}

		internal AndroidJavaObject(string description, bool returned) { this.description = description; }

		static void Print(string call, object[] args)
		{
			Console.WriteLine("[Java] " + call + "(" + string.Join(", ", (args ?? new object[] { null }).Select(Describe)) + ")");
		}

		static string Describe(object arg)
		{
			if (arg == null) return "null";
			if (arg is string s) return "\"" + s + "\"";
			if (arg is Array array) return "[" + string.Join(", ", array.Cast<object>().Select(Describe)) + "]";
			return arg.ToString();
		}

		T Answer<T>(string call, object[] args)
		{
			Print(description + "." + call, args);
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(description + "." + call + "()", true);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

		public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }

		public override string ToString() { return description; }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	/// <summary>
	/// A C# object that the Java side calls through an interface: Invoke calls the method of that
	/// name.
	/// </summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			GetType().GetMethod(methodName)?.Invoke(this, args);
			return null;
		}

		public override string ToString() { return javaInterface + " proxy"; }
	}
}
