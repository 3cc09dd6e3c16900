using System.Collections.Generic;

/// <summary>
/// A stage in the profile. Only the progress is saved; the name and prices come from the stage
/// table.
/// </summary>
[System.Serializable]
public class StageInfo {
	public int stageId;
	public bool unlock;
	public int highLevel;
	public List<ChallengeInfo> challengeList = new List<ChallengeInfo>();

	public StageInfo(int stageId) {
		this.stageId = stageId;
	}

	public string stageName {
		get { return CSVManager<StageManager>.sharedManager().getName(stageId); }
	}

	public int unlockPrice {
		get { return CSVManager<StageManager>.sharedManager().getUnlockPrice(stageId); }
	}

	public int unlockRmb {
		get { return CSVManager<StageManager>.sharedManager().getUnlockRmb(stageId); }
	}

	/// <summary>
	/// A challenge never asked for before is added with completeLv 0.
	/// </summary>
	public ChallengeInfo getChallengeInfo(int challengeId) {
		ChallengeInfo info = challengeList.Find((ChallengeInfo c) => c.challengeId == challengeId);
		if (info == null) {
			info = new ChallengeInfo();
			info.challengeId = challengeId;
			challengeList.Add(info);
		}
		return info;
	}
}
