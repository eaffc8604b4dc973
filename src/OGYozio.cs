using UnityEngine;

/// <summary>
/// STAND-IN for the Yozio install-attribution SDK: does nothing.
/// </summary>
public class OGYozio : Singleton<OGYozio>, IOGYozio
{
	public bool LogEnabled { get; set; }

	public void Init()
	{
	}
}
