using UnityEngine;

public class OGGameKey : MonoBehaviour
{
  #region PublicConstanst
  // if paid & free version add new 10 stage
  public static readonly int AddIOSNewStagesNumber = 10;
  public static readonly int AddAndroidNewStagesNumber = 10;
  public static readonly int maximumOfIq = 450;
  // If IQ greater or equal to this value show Genius IQ or out of stage show "You finish all the stages" & reset            
  public static readonly int GeniusIQLimit = 140;
  public static readonly int ExtendTimeLimitCostCoinValue = 150;
  #endregion

  #region dynamic key which based on static key

  public static int GeniusTimeLimitInMinute
  {
    get
    {
      if (GameHelper.IsOldUser(new string[] { "6.0", "5." }))
      {
        // Rounds up to the next multiple of 10, adding 10 even to exact multiples. For example,
        // 3000 s passed, 110 stages and stage 20 give (50 + 90) / 10 + 1 = 15, so 150.
        return (((int)OG.Datastore.GameDb.startNewRulePassedTimeInSecond / 60 + GM.StageData.TotalStageNum - GM.GameMgr.CurStageNum) / 10 + 1) * 10;
      }
      else
      {
        return 120;
      }
    }
  }

  #endregion
}
