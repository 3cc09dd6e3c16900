/// <summary>
/// A leaderboard-service achievement: data counts towards goal.
/// </summary>
public class AchievementInfo {
	public string id;
	public bool completed;
	public int data;
	public int goal;

	public AchievementInfo() {
	}

	public AchievementInfo(string id, int goal) {
		this.id = id;
		this.goal = goal;
	}

	/// <summary>
	/// Percent done, 0 to 100.
	/// </summary>
	public double progress {
		get {
			if (goal <= 0) {
				return completed ? 100.0 : 0.0;
			}
			return System.Math.Min(100.0, data * 100.0 / goal);
		}
	}
}
