// Stand-in for the game's native SDK class reached through AndroidJavaClass (a billing and sign-in
// service, not rebuilt). It answers as a phone with sound on and nobody signed in, and it never
// takes a payment: GooglePay and DoPay answer "failed" to the object "sdk" (method OnSDKMessage),
// as the native side does with UnitySendMessage. Only a test may make it answer otherwise.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        internal static string payAnswer;

        public AndroidJavaClass(string className) { }

        /// <summary>For tests only: the answer the next payments get.</summary>
        public static void AnswerPaymentsForTest(string answer) { payAnswer = answer; }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Convert.ChangeType(Invoke(methodName), typeof(T));
        }

        object Invoke(string methodName)
        {
            switch (methodName)
            {
                case "GetSdktype":
                case "getSdktype":
                    return 6;
                case "GetMusic":
                    return true;
                case "GetUserID":
                case "GetCPID":
                    return "";
                case "Login":
                    Debug.Log("SDK Login: nobody signed in");
                    return null;
                case "ExitGame":
                    Application.Quit();
                    return null;
                case "GooglePay":
                case "DoPay":
                    string answer = payAnswer;
                    Engine.Post(() => GameObject.Find("sdk").SendMessage("OnSDKMessage", answer));
                    return null;
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
        }

        public void Dispose() { }
    }
}
