// Stand-in for the Android host app behind AndroidJavaClass: every call is printed as
// "android: method(args)" and recorded; CallStatic<T> answers from android-host.json beside the
// program (method name -> JSON value), default(T) for a name not listed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private static JObject s_Answers;

        /// <summary>
        /// Every call made, as "method(args)".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public static JObject Answers
        {
            get
            {
                if (s_Answers == null)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "android-host.json");
                    s_Answers = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
                }
                return s_Answers;
            }
        }

        public AndroidJavaClass(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            JToken answer = Answers[methodName];
            if (answer == null || answer.Type == JTokenType.Null)
            {
                return default(T);
            }
            if (typeof(T) == typeof(string) && answer.Type != JTokenType.String)
            {
                // JSON objects and lists reach the game as the text the host would send.
                return (T)(object)answer.ToString(Formatting.None);
            }
            return answer.ToObject<T>();
        }

        private static void Record(string methodName, object[] args)
        {
            string call = methodName + "(" + string.Join(", ", Array.ConvertAll(args, arg => Convert.ToString(arg, CultureInfo.InvariantCulture))) + ")";
            Calls.Add(call);
            Console.WriteLine("android: " + call);
        }
    }
}
