/*
 * Holds a fixed table that pairs each play order with a three-digit sku string, and looks up saved
 * stage records by order. The constructor fills the table in play order, and TotalStageNum reports
 * the highest order index. Get and SetCurr read the current stage number from
 * GM.GameMgr.CurStageNum, then call the versions that take an int. Those search
 * OG.Datastore.GameDb.stages for the entry whose order matches and return null when none does. The
 * lookups go only through the saved records, not through StagesSetting, so the two agree only if
 * the saved orders match this table.
 */
using UnityEngine;

using System.Collections.Generic;


public class StageData
{
	/// <summary>
	/// Assigned once in the constructor. The list field cannot be replaced, but its contents can
	/// still be changed by callers.
	/// </summary>
	public readonly List<StageSetting> StagesSetting;

	public StageData()
	{
		// Entries are added with order 0, 1, 2 and so on without gaps, so StagesSetting[i].order
		// equals i for every entry. Any insertion must renumber all later orders to keep that
		// true.
		List<StageSetting> sttagesSettings = new List<StageSetting>();
		// The sku sets which stage goes at each position in play. Skus are not in numeric order,
		// and each of the 112 skus appears once.
		sttagesSettings.Add (new StageSetting (){order = 0,sku = "017"}); //017
		sttagesSettings.Add (new StageSetting (){order = 1,sku = "088"}); //088
        sttagesSettings.Add (new StageSetting (){order = 2,sku = "081"}); //081
        sttagesSettings.Add (new StageSetting (){order = 3,sku = "021"}); //021
        sttagesSettings.Add (new StageSetting (){order = 4,sku = "036"}); //036
        sttagesSettings.Add (new StageSetting (){order = 5,sku = "028"}); //028
        sttagesSettings.Add (new StageSetting (){order = 6,sku = "097"}); //097
        sttagesSettings.Add (new StageSetting (){order = 7,sku = "041"}); //041
        sttagesSettings.Add (new StageSetting (){order = 8,sku = "060"}); //060
        sttagesSettings.Add (new StageSetting (){order = 9,sku = "042"}); //042
        sttagesSettings.Add (new StageSetting (){order = 10,sku = "001"}); //001
        sttagesSettings.Add (new StageSetting (){order = 11,sku = "083"}); //083
        sttagesSettings.Add (new StageSetting (){order = 12,sku = "004"}); //004
        sttagesSettings.Add (new StageSetting (){order = 13,sku = "002"}); //002
        sttagesSettings.Add (new StageSetting (){order = 14,sku = "102"}); //102
        sttagesSettings.Add (new StageSetting (){order = 15, sku = "078" }); //078
        sttagesSettings.Add (new StageSetting (){order = 16,sku = "029"}); //029
        sttagesSettings.Add (new StageSetting (){order = 17,sku = "005"}); //005
        sttagesSettings.Add (new StageSetting (){order = 18,sku = "008"}); //008
		sttagesSettings.Add (new StageSetting (){order = 19,sku = "077"}); //077
		sttagesSettings.Add (new StageSetting (){order = 20,sku = "033"}); //033
		sttagesSettings.Add (new StageSetting (){order = 21,sku = "031"}); //031
		sttagesSettings.Add (new StageSetting (){order = 22,sku = "096"}); //096
		sttagesSettings.Add (new StageSetting (){order = 23,sku = "019"}); //019
		sttagesSettings.Add (new StageSetting (){order = 24,sku = "057"}); //057
		sttagesSettings.Add (new StageSetting (){order = 25,sku = "032"}); //032
		sttagesSettings.Add (new StageSetting (){order = 26,sku = "010"}); //010
		sttagesSettings.Add (new StageSetting (){order = 27,sku = "094"}); //094
		sttagesSettings.Add (new StageSetting (){order = 28,sku = "073"}); //073
		sttagesSettings.Add (new StageSetting (){order = 29,sku = "085"}); //085
		sttagesSettings.Add (new StageSetting (){order = 30,sku = "046"}); //046
		sttagesSettings.Add (new StageSetting (){order = 31,sku = "006"}); //006
		sttagesSettings.Add (new StageSetting (){order = 32,sku = "035"}); //035
		sttagesSettings.Add (new StageSetting (){order = 33,sku = "018"}); //018
		sttagesSettings.Add (new StageSetting (){order = 34,sku = "051"}); //051
		sttagesSettings.Add (new StageSetting (){order = 35,sku = "053"}); //053
		sttagesSettings.Add (new StageSetting (){order = 36,sku = "090"}); //090
		sttagesSettings.Add (new StageSetting (){order = 37,sku = "089"}); //089
		sttagesSettings.Add (new StageSetting (){order = 38,sku = "024"}); //024
		sttagesSettings.Add (new StageSetting (){order = 39,sku = "011"}); //011
		sttagesSettings.Add (new StageSetting (){order = 40,sku = "023"}); //023
		sttagesSettings.Add (new StageSetting (){order = 41,sku = "059"}); //059
		sttagesSettings.Add (new StageSetting (){order = 42,sku = "068"}); //068
		sttagesSettings.Add (new StageSetting (){order = 43,sku = "069"}); //069
		sttagesSettings.Add (new StageSetting (){order = 44,sku = "026"}); //026
		sttagesSettings.Add (new StageSetting (){order = 45,sku = "034"}); //034
		sttagesSettings.Add (new StageSetting (){order = 46,sku = "003"}); //003
		sttagesSettings.Add (new StageSetting (){order = 47,sku = "012"}); //012
		sttagesSettings.Add (new StageSetting (){order = 48,sku = "050"}); //050
		sttagesSettings.Add (new StageSetting (){order = 49,sku = "080"}); //080
		sttagesSettings.Add (new StageSetting (){order = 50,sku = "047"}); //047
		sttagesSettings.Add (new StageSetting (){order = 51,sku = "030"}); //030
		sttagesSettings.Add (new StageSetting (){order = 52,sku = "061"}); //061
		sttagesSettings.Add (new StageSetting (){order = 53,sku = "082"}); //082
		sttagesSettings.Add (new StageSetting (){order = 54,sku = "043"}); //043
		sttagesSettings.Add (new StageSetting (){order = 55,sku = "070"}); //070
		sttagesSettings.Add (new StageSetting (){order = 56,sku = "009"}); //009
		sttagesSettings.Add (new StageSetting (){order = 57,sku = "071"}); //071
		sttagesSettings.Add (new StageSetting (){order = 58,sku = "038"}); //038
		sttagesSettings.Add (new StageSetting (){order = 59,sku = "045"}); //045
		sttagesSettings.Add (new StageSetting (){order = 60,sku = "013"}); //013
		sttagesSettings.Add (new StageSetting (){order = 61,sku = "093"}); //093
		sttagesSettings.Add (new StageSetting (){order = 62,sku = "027"}); //027
		sttagesSettings.Add (new StageSetting (){order = 63,sku = "087"}); //087
		sttagesSettings.Add (new StageSetting (){order = 64,sku = "025"}); //025
		sttagesSettings.Add (new StageSetting (){order = 65,sku = "065"}); //065
		sttagesSettings.Add (new StageSetting (){order = 66,sku = "056"}); //056
		sttagesSettings.Add (new StageSetting (){order = 67,sku = "095"}); //095
		sttagesSettings.Add (new StageSetting (){order = 68,sku = "015"}); //015
		sttagesSettings.Add (new StageSetting (){order = 69,sku = "067"}); //067
		sttagesSettings.Add (new StageSetting (){order = 70,sku = "049"}); //049
		sttagesSettings.Add (new StageSetting (){order = 71,sku = "076"}); //076
		sttagesSettings.Add (new StageSetting (){order = 72,sku = "039"}); //039
		sttagesSettings.Add (new StageSetting (){order = 73,sku = "020"}); //020
		sttagesSettings.Add (new StageSetting (){order = 74,sku = "098"}); //098
		sttagesSettings.Add (new StageSetting (){order = 75,sku = "074"}); //074
		sttagesSettings.Add (new StageSetting (){order = 76,sku = "022"}); //022
		sttagesSettings.Add (new StageSetting (){order = 77,sku = "079"}); //079
		sttagesSettings.Add (new StageSetting (){order = 78,sku = "037"}); //037
		sttagesSettings.Add (new StageSetting (){order = 79,sku = "052"}); //052
		sttagesSettings.Add (new StageSetting (){order = 80,sku = "048"}); //048
        // From order 81 the skus run above 100. The numbering only needs to continue from the
        // previous order.
        sttagesSettings.Add(new StageSetting() { order = 81, sku = "114" }); //114
        sttagesSettings.Add(new StageSetting() { order = 82, sku = "112" }); //112
        sttagesSettings.Add(new StageSetting() { order = 83, sku = "117" }); //117
        sttagesSettings.Add (new StageSetting (){order = 84, sku = "111"}); //111
        sttagesSettings.Add (new StageSetting (){order = 85, sku = "116"}); //116
        sttagesSettings.Add (new StageSetting (){order = 86, sku = "110"}); //110
        sttagesSettings.Add (new StageSetting (){order = 87, sku = "108"}); //108
        sttagesSettings.Add (new StageSetting (){order = 88, sku = "105"}); //105
        sttagesSettings.Add (new StageSetting (){order = 89, sku = "086"}); //086
        sttagesSettings.Add (new StageSetting (){order = 90, sku = "092"}); //092
        sttagesSettings.Add (new StageSetting() { order = 91, sku = "040" }); //040
        sttagesSettings.Add (new StageSetting() { order = 92, sku = "113" }); //113
        sttagesSettings.Add (new StageSetting() { order = 93, sku = "115" }); //115
        sttagesSettings.Add (new StageSetting() { order = 94, sku = "066" }); //066
        sttagesSettings.Add (new StageSetting() { order = 95, sku = "062" }); //062
        sttagesSettings.Add (new StageSetting() { order = 96, sku = "063" }); //063
        sttagesSettings.Add (new StageSetting() { order = 97, sku = "054" }); //054
        sttagesSettings.Add (new StageSetting() { order = 98, sku = "064" }); //064
        sttagesSettings.Add (new StageSetting() { order = 99, sku = "103" }); //103
        sttagesSettings.Add (new StageSetting() { order = 100, sku = "107" }); //107
        sttagesSettings.Add (new StageSetting() { order = 101, sku = "118" }); //118
        sttagesSettings.Add (new StageSetting() { order = 102, sku = "132" }); //132
        sttagesSettings.Add (new StageSetting() { order = 103, sku = "121" }); //121
        sttagesSettings.Add (new StageSetting() { order = 104, sku = "119" }); //119
        sttagesSettings.Add (new StageSetting() { order = 105, sku = "123" }); //123
            sttagesSettings.Add (new StageSetting() { order = 106, sku = "127" }); //127
            sttagesSettings.Add (new StageSetting() { order = 107, sku = "126" }); //126
            sttagesSettings.Add (new StageSetting() { order = 108, sku = "129" }); //129
            sttagesSettings.Add (new StageSetting() { order = 109, sku = "130" }); // 130
            sttagesSettings.Add (new StageSetting() { order = 110, sku = "120" }); // 120
            sttagesSettings.Add (new StageSetting() { order = 111, sku = "131"}); //131
             
              // The local list is assigned to the readonly field only after every entry is added,
              // so other code never sees a partly built table.
              StagesSetting = sttagesSettings;
	}
	
	/// <summary>
	/// Returns the highest order index, not the count. With 112 entries (orders 0 to 111) it
	/// returns 111, and an empty list would give -1.
	/// </summary>
	public int TotalStageNum
	{
		get {return StagesSetting.Count-1;}
	}
	
	/// <summary>
	/// One row of the table. A row created without an sku keeps "000", and one without an order
	/// keeps 0.
	/// </summary>
	public class StageSetting
	{
		public int order;
		public string sku = "000";

	}
	
	/// <summary>
	/// Defaults: sku "000" and likeUrl as an empty string.
	/// </summary>
	public class StageRemote
	{
		public string sku = "000";

		public string likeUrl = string.Empty;

	}
	
	/// <summary>
	/// Uses the stage number held by GM.GameMgr, so the result follows whichever stage is current
	/// at call time.
	/// </summary>
	public GameDb.Stage Get()
	{
		int index = GM.GameMgr.CurStageNum;
		
		return Get(index);
	}
	
	/// <summary>
	/// Returns the saved record whose order equals curStageNum, or null. An order outside the saved
	/// list, such as -1 or one past the last, gives null rather than an exception.
	/// </summary>
	public GameDb.Stage Get(int curStageNum)
	{
		
		GameDb.Stage stage = new GameDb.Stage();

        // List.Find returns the first match, so if two saved records shared an order, the earlier
        // one would win.
        stage = OG.Datastore.GameDb.stages.Find (x => x.order == curStageNum);
				
		// Callers must check for null; for example, Stage001 reads isSolved straight from the
		// result.
		if (stage == null) 
		{
			return null;
		} 
		
		return stage;
	}
	
	/// <summary>
	/// Callers change fields on the returned record, as Stage001 does when setting isSolved after a
	/// first clear.
	/// </summary>
	public GameDb.Stage SetCurr()
	{
		int index = GM.GameMgr.CurStageNum;
		
		return Set(index);
	}
	
	public GameDb.Stage Set(int curStageNum)
	{
        // Exists is checked before Find, so the result is either the matching record or an
        // explicit null.
        if (OG.Datastore.GameDb.stages.Exists (x => x.order == curStageNum)) {
            return OG.Datastore.GameDb.stages.Find (x => x.order == curStageNum);
        }
				
		return null;
	}


}
