using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Startup check of the build settings in OGKey, and a dump of them for the developer panel.
/// </summary>
public static class OGKeyUtil
{
	private static bool s_isInit = false;

	/// <summary>
	/// Reads OGKey first, so its static initialisation (which localises some strings through I2)
	/// runs before any service reads a key.
	/// </summary>
	public static void Init()
	{
		if (s_isInit) return;
		s_isInit = true;

		if (OGKey.EnableTechLogs) _PrintOGConstant();
	}

	/// <summary>
	/// Logs every static field of OGKey with its value.
	/// </summary>
	public static void _PrintOGConstant()
	{
		StringBuilder sb = new StringBuilder("[ OGKey ]\n");
		foreach (FieldInfo field in typeof(OGKey).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			sb.AppendFormat("{0} = {1}\n", field.Name, field.GetValue(null));
		}
		Debug.Log(sb.ToString());
	}
}
