using UnityEngine;

/// <summary>
/// Shared access to the game's managers. StageData exists from the first touch of GM, since
/// OGEngineDmz.Init builds the saved stages from it before GameMgr.Init runs. GameMgr and SceneMgr
/// are found in the scene on first use, since OGGameKey reads GM.GameMgr.CurStageNum while the
/// plug-ins start, and found again once the cached one is destroyed.
/// </summary>
public static class GM
{
	public static readonly StageData StageData = new StageData();

	private static GameMgr m_gameMgr;
	private static SceneMgr m_sceneMgr;

	public static GameMgr GameMgr
	{
		get
		{
			if (m_gameMgr == null)
			{
				m_gameMgr = Object.FindObjectOfType<GameMgr>();
			}
			return m_gameMgr;
		}
	}

	public static SceneMgr SceneMgr
	{
		get
		{
			if (m_sceneMgr == null)
			{
				m_sceneMgr = Object.FindObjectOfType<SceneMgr>();
			}
			return m_sceneMgr;
		}
	}
}
