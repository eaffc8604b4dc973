/*
 * Builds a fixed table of eight pricing and timing presets and hands one out by index. The
 * constructor fills the list in a set order. GetSet reads from that list, so a preset's index is
 * simply its position in the order of the Add calls. The list-valued settings are stored as
 * brace-wrapped, comma-separated integer strings that each end in -1, left unparsed here.
 */
using System.Collections.Generic;
using UnityEngine;


public class ABTesting
{
    /// <summary>
    /// Holds the eight presets built in the constructor, at indexes 0 to 7; reordering the Add
    /// calls changes which preset each index returns.
    /// </summary>
    public List<TestingVariable> Variables;
    public ABTesting()
    {
        Variables = new List<TestingVariable>();
        // Preset 0 is the base the others are compared against; each later preset changes only a
        // few of these seven values.
        var variant0 = new TestingVariable()
        {
            ClueCostCoinValueString = "{0,10,20,-1}",
            SolutionCostCoinValueString = "{20,20,30,40,50,60,70,80,90,90,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant0);

        // Differs from preset 0 only in its much higher solution cost list.
        var variant1 = new TestingVariable()
        {
            ClueCostCoinValueString = "{0,10,20,-1}",
            SolutionCostCoinValueString = "{500,500,600,700,800,900,1000,1100,1200,1200,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant1);

        // Raises both the clue and solution cost lists above preset 0.
        var variant2 = new TestingVariable()
        {
            ClueCostCoinValueString = "{10,30,60,-1}",
            SolutionCostCoinValueString = "{60,60,90,120,150,180,210,240,270,270,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant2);

        var variant3 = new TestingVariable()
        {
            ClueCostCoinValueString = "{30,60,100,-1}",
            SolutionCostCoinValueString = "{200,200,300,400,500,600,700,800,900,900,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant3);

        var variant4 = new TestingVariable()
        {
            ClueCostCoinValueString = "{50,100,150,-1}",
            SolutionCostCoinValueString = "{500,500,600,700,800,900,1000,1100,1200,1200,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant4);


        // Same costs as preset 0, but the daily bonus drops from 20 to 10 and the video reward
        // rises from 50 to 80.
        var variant5 = new TestingVariable()
        {
            ClueCostCoinValueString = "{0,10,20,-1}",
            SolutionCostCoinValueString = "{20,20,30,40,50,60,70,80,90,90,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 10,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 3,
            WatchVideoCoinValue = 80
        };
        Variables.Add(variant5);


        // Differs from preset 0 only in RewindStageNum, which is 8 instead of 3.
        var variant6 = new TestingVariable()
        {
            ClueCostCoinValueString = "{0,10,20,-1}",
            SolutionCostCoinValueString = "{20,20,30,40,50,60,70,80,90,90,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,3,5,5,5,8,8,8,10,10,10,30,30,30,60,60,60,120,180,300,600,-1}",
            DailyBonusCoinNormalValue = 20,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 8,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant6);


        // Uses a five-entry timing list instead of the 23-entry one, a daily bonus of 50, a
        // RewindStageNum of 0 and preset 1's high solution costs.
        var variant7 = new TestingVariable()
        {
            ClueCostCoinValueString = "{0,10,20,-1}",
            SolutionCostCoinValueString = "{500,500,600,700,800,900,1000,1100,1200,1200,-1}",
            DailyBonusCollectTimingStringInMinutes = "{3,3,5,10,-1}",
            DailyBonusCoinNormalValue = 50,
            ReviveCostCoinsValue = 50,
            RewindStageNum = 0,
            WatchVideoCoinValue = 50
        };
        Variables.Add(variant7);
    }
    /// <summary>
    /// Returns the preset at idx, so GetSet(0) gives preset 0; any idx at or past the end gives
    /// null, so callers must check the result.
    /// </summary>
    public TestingVariable GetSet(int idx)
    {
        // Compares idx with Count rather than 7, so presets added to the constructor are found
        // without changing this check; GetSet(8) gives null with the current eight.
        if (idx >= Variables.Count)
        {
            return null;
        }
        return Variables[idx];
    }
}
/// <summary>
/// Holds one preset's values as public fields; none of them is checked or converted in this class.
/// </summary>
public class TestingVariable
{
    /// <summary>
    /// Clue and solution costs use the same brace-wrapped, -1-terminated list format as the timing
    /// string below.
    /// </summary>
    public string ClueCostCoinValueString;
    public string SolutionCostCoinValueString;
    /// <summary>
    /// The minutes in this list are kept as text; the name gives minutes as the unit.
    /// </summary>
    public string DailyBonusCollectTimingStringInMinutes;
    public int DailyBonusCoinNormalValue;
    public int ReviveCostCoinsValue;
    public int RewindStageNum;
    public int WatchVideoCoinValue;
}
