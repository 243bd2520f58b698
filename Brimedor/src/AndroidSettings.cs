/*
 * On Awake, reads the Android manufacturer and model through the Java bridge and records a device
 * category in the static generation field, so every instance shares one value. Only a manufacturer
 * string exactly equal to "Acer" assigns a value. Other devices leave generation at the enum's
 * default, which is member 0, Acer_BeTouchE400.
 */
using UnityEngine;

public class AndroidSettings : MonoBehaviour {
	
	public static AndroidGeneration generation;
	
	/// <summary>
	/// Each maker gets its own numbered block (0, 100, 200, 300, 500), and unnumbered members count
	/// up from the block start. For example, Asus_PadPhone2 is 201 and HTC_OneS is 501.
	/// </summary>
	public enum AndroidGeneration
	{
					Acer_BeTouchE400,
					Acer_LiquidA1,
					Acer_LiquidE,
					Acer_LiquidEFerrari,
					Acer_LiquidMetal,
					Acer_LiquidGlow,
					Acer_AcerStreamS110,
					Acer_Unknown,
					Archos_Unknown = 100,
		
					// Asus
					Asus_PadPhone = 200,
					Asus_PadPhone2,
					Asus_PadPhoneUnknown,
					BN_NookColor = 300,
					BN_NookTablet ,
					BN_NookHD ,
					BN_NookHDPlus ,
					BN_NookUnknown,
		
		//HTC
					HTC_OneV = 500,
					HTC_OneS,
					HTC_OneX,
					HTC_OneXL,
					HTC_OnePlus,
					HTC_One,
					HTC_OneM8,
					HTC_OneMini,
					HTC_NexusOne,
					HTC_Dream,
					HTC_Magic,
					HTC_Legend ,
					HTC_Hero,
					HTC_G2Touch,
					HTC_DroidEris,
					HTC_Desire,
					HTC_DesireHD,
					HTC_DesireZ,
					HTC_DesireS,
					HTC_DesireC,
					HTC_DesireV,
					HTC_Inspire4G,
		
					HTC_IncredibleS,
					HTC_Sensation,
					HTC_SensationXE,
					HTC_SensationXL,
					HTC_Evo3D,
					HTC_Amaze4G,
					HTC_Vivid,
					HTC_Rezound,
					HTC_Explorer,
					HTC_Evo4GLTE,
					HTC_Butterfly,
					HTC_DroidDna,
					HTC_JButterfly,
					HTC_WildfireS,
					HTC_Unknown,
				}
	void Awake()
	{
			string manufacturer = GetNativeObject<string>("android.os.Build", "MANUFACTURER");
			string model = GetNativeObject<string>("android.os.Build", "MODEL");
			// Plain string equality, so the match is case-sensitive and exact.
			if (manufacturer == "Acer") 
			{
					generation = AndroidGeneration.Acer_Unknown;
			}
			else if (manufacturer == "Samsung" && model == "GalaxyS3") 
			{
			}
	}
	
	public T GetNativeObject<T>(string _AndroidClass, string _StringName)
	{
		AndroidJavaObject myJavaObject = new AndroidJavaObject(_AndroidClass);
		return myJavaObject.GetStatic<T>(_StringName);
	}
}
