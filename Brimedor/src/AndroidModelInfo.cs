/*
 * Service singleton that, on initialization, reads the device manufacturer and model from static
 * fields of android.os.Build through the Java bridge and keeps them in read-only properties.
 */
using UnityEngine;

public class AndroidModelInfo : ServiceSingleton<AndroidModelInfo>
	{
		protected override void InitializeService()
		{
			Manufacturer = GetNativeObject<string>("android.os.Build", "MANUFACTURER");
			Model = GetNativeObject<string>("android.os.Build", "MODEL");
		}

		public string Manufacturer { get; private set; }
		public string Model { get; private set; }

		/// <summary>
		/// Builds an instance of the named Java class and then reads the named static field from it
		/// as type T.
		/// </summary>
		public T GetNativeObject<T>(string _AndroidClass, string _StringName)
		{
			AndroidJavaObject myJavaObject = new AndroidJavaObject(_AndroidClass);
			return myJavaObject.GetStatic<T>(_StringName);
		}
	}
