/*
 * Calls Unity's AndroidJavaObject and AndroidJavaClass only through reflection, resolving them by
 * name in the assembly that defines RuntimePlatform. Setup must run before the instance Call
 * methods. Each call finds the first public method named Call or CallStatic with the requested
 * genericness and passes it the Java method name and the argument array. Generic versions close
 * that method over ReturnType, and static calls build a new AndroidJavaClass each time.
 */
using System;
using System.Net.Sockets;
using System.Reflection;
namespace PlayerIOClient.Internal
{
	//Replicates the UnityEngine.AndroidJavaObject class using normal reflection.
	//(The one in Unity throws exceptions in separately compiled libraries (not in final Unity project))
	class unity_android_rpc
	{
		object androidObject;
		public void Setup(string classname, params object[] args)
		{
			Type t = getUnityType("UnityEngine.AndroidJavaObject");
			// args is passed as one array element, so the constructor receives the class name and
			// an object[].
			androidObject = Activator.CreateInstance(t, new object[]{ classname, args });
		}

		public void Call(string method, params object[] args)
		{
			MethodInfo minfo = getMethod(androidObject.GetType(), "Call", false);
			minfo.Invoke(androidObject, new object[] { method, args });
		}

		public ReturnType Call<ReturnType>(string method, params object[] args)
		{
			MethodInfo minfo = getMethod(androidObject.GetType(), "Call", true).MakeGenericMethod(typeof(ReturnType));
			return (ReturnType) minfo.Invoke(androidObject, new object[] { method, args });
		}

		public static void CallStatic(string classname, string method, params object[] args)
		{
			Type t = getUnityType("UnityEngine.AndroidJavaClass");
			object curobj = Activator.CreateInstance(t, new object[]{ classname });
			MethodInfo minfo = getMethod(t, "CallStatic", false);
			minfo.Invoke(curobj, new object[] { method, args });
		}

		public static ReturnType CallStatic<ReturnType>(string classname, string method, params object[] args)
		{
			Type t = getUnityType("UnityEngine.AndroidJavaClass");
			object curobj = Activator.CreateInstance(t, new object[]{ classname });
			MethodInfo minfo = getMethod(t, "CallStatic", true).MakeGenericMethod(typeof(ReturnType));
			return (ReturnType) minfo.Invoke(curobj, new object[] { method, args });
		}

		/// <summary>
		/// Returns the first method from GetMethods that matches both name and genericness, or null
		/// if none does.
		/// </summary>
		static MethodInfo getMethod(Type t, string name, bool isGeneric = false)
		{
			MethodInfo[] min = t.GetMethods();
			for(int x = 0; x != min.Length; x++)
				if(min[x].Name.Equals(name) && min[x].IsGenericMethod == isGeneric)
					return min[x];
			return null;
		}

		static Type getUnityType(string type)
		{
			// Builds an assembly-qualified name. false makes Type.GetType return null instead of
			// throwing when the type is absent.
			return Type.GetType(type + ", " + typeof(UnityEngine.RuntimePlatform).Assembly.FullName, false);
		}
	}

}
