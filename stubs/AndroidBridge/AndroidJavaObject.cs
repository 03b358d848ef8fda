// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject): a small model of the device, a phone that is not a TV.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // A phone: UiModeManager.getCurrentModeType() answers Configuration.UI_MODE_TYPE_NORMAL.
        private const int UI_MODE_TYPE_NORMAL = 1;
        private const int UI_MODE_TYPE_TELEVISION = 4;

        // The static fields the device has, by class name.
        private static readonly Dictionary<string, Dictionary<string, object>> staticFields = new Dictionary<string, Dictionary<string, object>>
        {
            { "com.unity3d.player.UnityPlayer", new Dictionary<string, object> { { "currentActivity", new AndroidJavaObject("android.app.Activity") } } },
            { "android.content.Context", new Dictionary<string, object> { { "UI_MODE_SERVICE", "uimode" } } },
            { "android.content.res.Configuration", new Dictionary<string, object> { { "UI_MODE_TYPE_TELEVISION", UI_MODE_TYPE_TELEVISION } } }
        };

        private readonly string className;
        private readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T GetStatic<T>(string fieldName)
        {
            Dictionary<string, object> fields;
            object field;
            if (!staticFields.TryGetValue(className, out fields) || !fields.TryGetValue(fieldName, out field))
            {
                // Unity raises AndroidJavaException for a missing Java field or method, while this
                // stub throws InvalidOperationException carrying the Java error text.
                throw new InvalidOperationException("java.lang.NoSuchFieldError: no static field '" + fieldName + "' in class " + className);
            }
            // A java.lang.String field read as an object.
            if (typeof(T) == typeof(AndroidJavaObject) && field is string)
            {
                field = new AndroidJavaObject("java.lang.String", field);
            }
            return (T)field;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.app.Activity" && methodName == "getSystemService" && args.Length == 1 && Text(args[0]) == "uimode")
            {
                return (T)(object)new AndroidJavaObject("android.app.UiModeManager");
            }
            if (className == "android.app.UiModeManager" && methodName == "getCurrentModeType")
            {
                // Fixed answer: a real UiModeManager reports the device's current mode, but in
                // this stub the game always sees a normal device and never a TV.
                return (T)(object)UI_MODE_TYPE_NORMAL;
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: no method '" + methodName + "' in class " + className);
        }

        private static string Text(object arg)
        {
            AndroidJavaObject javaObject = arg as AndroidJavaObject;
            if (javaObject != null)
            {
                return javaObject.className == "java.lang.String" ? (string)javaObject.args[0] : null;
            }
            return arg as string;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
