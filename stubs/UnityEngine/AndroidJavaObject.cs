// Part of the stand-in for the Unity engine: the Android Java bridge, standing in for the device.
// The activity answers GetKeyId with this build's own key and Pay as unpaid, through the message the
// device sends back to the plug-in's object on the next frame; other calls are logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The signing key of this build (a stand-in build, so not a key the game accepts).
        public const string KeyId = "standin-build-key";

        // Every Call made on any Java object: method name and arguments.
        public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        // Only a test sets this, to have Pay answered as paid.
        public static bool PayAnswersPaid;

        const string PluginObject = "PayObject";

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            switch (methodName)
            {
                case "GetKeyId":
                    return (ReturnType)(object)KeyId;
                case "GetPackeName":
                    return (ReturnType)(object)Application.bundleIdentifier;
                case "Pay":
                    string payCode = args.Length > 3 ? args[3] as string : null;
                    Reply.Send(PluginObject, PayAnswersPaid ? "PaySuccessAndroid" : "PayFailedAndroid", PayAnswersPaid ? payCode : "unpaid");
                    break;
            }
            Debug.Log("AndroidJava: Call " + methodName);
            return default(ReturnType);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
            }
            return default(FieldType);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return m_ClassName;
        }

        // Sends the device's answer (UnitySendMessage) one frame later.
        class Reply : MonoBehaviour
        {
            string m_Target;
            string m_Method;
            string m_Message;

            public static void Send(string target, string method, string message)
            {
                Reply reply = new GameObject("AndroidJavaReply").AddComponent<Reply>();
                reply.m_Target = target;
                reply.m_Method = method;
                reply.m_Message = message;
            }

            void Update()
            {
                GameObject target = GameObject.Find(m_Target);
                if (target != null)
                {
                    target.SendMessage(m_Method, m_Message);
                }
                else
                {
                    Debug.LogWarning("AndroidJava: no object " + m_Target + " for " + m_Method);
                }
                Destroy(gameObject);
            }
        }
    }
}
