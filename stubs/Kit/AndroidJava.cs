// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass): there is
// no Java side; every object made and call asked for is recorded in AndroidJava.Calls and logged. The one
// proxy that answers is the payment one: "requestPayment"(sku, callbackObjectName) sends
// OnPaymentResult("<sku>,Failed") to that GameObject: every request is answered unpaid.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaCall
    {
        public string ClassName;
        public string Method; // "<init>" for a new object, the field name for GetStatic
        public object[] Args;
        public override string ToString() { return ClassName + "." + Method + "(" + string.Join(", ", Args) + ")"; }
    }

    public static class AndroidJava
    {
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

        internal static void Record(string className, string method, object[] args)
        {
            AndroidJavaCall call = new AndroidJavaCall { ClassName = className, Method = method, Args = args ?? new object[0] };
            Calls.Add(call);
            Debug.Log("Android: " + call);
        }
    }

    public class AndroidJavaObject
    {
        public string className { get; }

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            AndroidJava.Record(className, "<init>", args);
        }

        private protected AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            AndroidJava.Record(className, methodName, args);
            if (methodName == "requestPayment") AnswerPayment((string)args[0], (string)args[1]);
        }

        // The game asks only for UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            AndroidJava.Record(className, fieldName, null);
            return (T)(object)new AndroidJavaObject("android.app.Activity");
        }

        private static void AnswerPayment(string sku, string callbackObjectName)
        {
            Debug.Log("Android: payment " + sku + " answered Failed");
            GameObject.Find(callbackObjectName).SendMessage("OnPaymentResult", sku + ",Failed");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            AndroidJava.Record(className, "<class>", null);
        }
    }
}
