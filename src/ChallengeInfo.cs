/// <summary>
/// The highest stage level at which a challenge (kChallengeId) was completed; 0 when never.
/// </summary>
[System.Serializable]
public class ChallengeInfo {
	public int challengeId;
	public int completeLv;
}
