// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: the Android device side. A plain
// stand-in: it logs each call and answers with plain values (a UUID for getUUID, else 0, false or "").
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly string s_Uuid = Guid.NewGuid().ToString();
		protected readonly string m_ClassName;
		protected readonly object[] m_Args;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			m_Args = args;
			Debug.Log("device: new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args) { Log(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Log(methodName, args); return Answer<ReturnType>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Log(methodName, args); return Answer<ReturnType>(methodName); }

		void Log(string methodName, object[] args) { Debug.Log("device: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }

		static ReturnType Answer<ReturnType>(string methodName)
		{
			if (typeof(ReturnType) == typeof(string)) return (ReturnType)(object)(methodName == "getUUID" ? s_Uuid : "");
			return default(ReturnType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
