// Stand-in for the Android device behind Unity's Java bridge: it answers the calls that the game makes
// (the activity, the device's id and model, the UI thread, AlertDialog) and keeps the dialog shown.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}

		// As Unity's proxy does: the Java call reaches the C# method of the same name.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			GetType().GetMethod(methodName).Invoke(this, args);
			return null;
		}
	}

	public class AndroidJavaObject
	{
		public const string DeviceId = "stubdevice01";
		public static AndroidJavaObject shownDialog;
		private readonly string className;
		private string message;
		private readonly object[] buttons = new object[4];

		public AndroidJavaObject(string className, params object[] args) => this.className = className;

		public T Call<T>(string methodName, params object[] args) => (T)Answer(methodName, args);

		public void Call(string methodName, params object[] args) => Answer(methodName, args);

		public T CallStatic<T>(string methodName, params object[] args) => (T)Answer(methodName, args);

		public T GetStatic<T>(string fieldName) => (T)Answer(fieldName, null);

		private object Answer(string member, object[] args)
		{
			switch (member)
			{
				case "currentActivity":
				case "getContentResolver":
					return new AndroidJavaObject(member);
				case "getString":
					return DeviceId;
				case "MANUFACTURER":
					return "Stub";
				case "MODEL":
					return "Phone";
				// The runnable runs at once on the calling thread; on a device runOnUiThread posts
				// it to Android's UI thread when called from another thread.
				case "runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					return null;
				case "setMessage":
					message = (string)args[0];
					return this;
				case "setCancelable":
				case "create":
					return this;
				case "setPositiveButton":
				case "setNegativeButton":
					args.CopyTo(buttons, member == "setPositiveButton" ? 0 : 2);
					return this;
				case "show":
					shownDialog = this;
					return null;
			}
			throw new NotSupportedException(className + "." + member);
		}

		public override string ToString() => string.Format("\"{0}\" [{1}] [{2}]", message, buttons[0], buttons[2]);

		// The user presses a button of the shown dialog: its listener hears onClick(dialog, -1 for positive, -2 for negative).
		public static void Press(bool positive)
		{
			var dialog = shownDialog;
			shownDialog = null;
			((AndroidJavaProxy)dialog?.buttons[positive ? 1 : 3])?.Invoke("onClick", new object[] { dialog, positive ? -1 : -2 });
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
