// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: the Android device side. A plain
// stand-in: it logs each call and answers with plain values (a UUID for getUUID, else 0, false or "").
// The billing object (made with the public key and the name of the game object that gets its
// answers) takes no payment: each "purchase" is answered unpaid, as Java answers, through
// UnitySendMessage to that object's BuyItemInfo_CallBack on a later frame, with the JSON
// {"ret":"false","desc":"","sign":"","msg":…}. Only a test may make it answer paid (TestPaid).
using System;
using System.Collections.Generic;
using System.Text.Json;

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

		/// <summary>
		/// Set only by a test's own call, to reach the game's paid path: then a purchase answers paid
		/// ("ret":"true", the purchase data in desc). Nothing in the game, the host or a setting sets
		/// it, and Player.Reset clears it.
		/// </summary>
		public static bool TestPaid;

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
			if (methodName == "purchase" && m_Args.Length >= 2 && m_Args[1] is string receiver)
				Player.UnitySendMessage(receiver, "BuyItemInfo_CallBack", PurchaseAnswer(args));
		}

		/// <summary>The billing result for purchase(pid, requestCode, payload): unpaid unless a test set TestPaid.</summary>
		static string PurchaseAnswer(object[] args)
		{
			var answer = new Dictionary<string, string> { { "ret", "false" }, { "desc", "" }, { "sign", "" }, { "msg", "unpaid: the device stand-in takes no payment" } };
			if (TestPaid)
			{
				string pid = args.Length > 0 ? args[0].ToString() : "";
				string payload = args.Length > 2 ? args[2].ToString() : "";
				answer["ret"] = "true";
				answer["desc"] = JsonSerializer.Serialize(new Dictionary<string, string> { { "orderId", "TEST." + Guid.NewGuid().ToString("N") }, { "productId", pid }, { "developerPayload", payload } });
				answer["sign"] = "test-signature";
				answer["msg"] = "";
			}
			return JsonSerializer.Serialize(answer);
		}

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
