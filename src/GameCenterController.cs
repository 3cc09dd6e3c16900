/*
 * Wraps Unity's Social API for leaderboards and achievements through one static instance. Every
 * report method returns early unless isValid holds, which needs the iOS App Store publisher, and
 * the local user is authenticated, which init starts. Scores go to boards chosen by platform or
 * publisher, and achievements are merged from the platform's loaded list and a fixed table of
 * goals into achievementList.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class GameCenterController {

    /// <summary>
    /// A plain object, not a component, created on first use of the class and never replaced.
    /// </summary>
    public static GameCenterController current = new GameCenterController();
    public List<AchievementInfo> achievementList = new List<AchievementInfo>();

    public void init()
    {
        if (isValid())
        {
            // The callback only logs; each report re-checks localUser.authenticated instead.
            Social.localUser.Authenticate(didAuthenticate);
        }
    }

    public static bool isValid()
    { 
		kPublisher publisher = PublishController.getPublisher();
		if (publisher == kPublisher.iOSAppStore) {
			return true;
		} else {
			return false;
		}
    }

    void didAuthenticate(bool success)
    {
        Debug.Log("gamecenter authenticate done, success = " + success);
    }

    public void reportBestTime(int bestTime)
    {
        if (!isValid()) return;
        if (!Social.localUser.authenticated)
        {
            return;
        }
		// The board ID depends on the runtime platform; on any other platform nothing is sent.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Social.ReportScore(bestTime, "survive", didReportBestTime);
		}
		else if(Application.platform == RuntimePlatform.Android){
			Social.ReportScore (bestTime, "CgkIlbbtpvcbEAIQAQ", didReportBestTime);
		}
    }

    void didReportBestTime(bool success)
    {
        if (success)
        {
            Debug.Log("GameCenter report best time success!");
        }
        else
        {
            Debug.Log("GameCenter report best time failed!");
        }
    }

    public void reportHighCombo(int highCombo)
    {
        if (!isValid()) return;
        if (!Social.localUser.authenticated)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
		else if(Application.platform == RuntimePlatform.Android){
		}
    }

    void didReportHighCombo(bool success)
    {
    }

    public void reportStageLevel(int stageId, int level)
    {
        if (!isValid()) return;
        if (!Social.localUser.authenticated)
        {
            return;
        }
        switch (PublishController.getPublisher())
        {
		case kPublisher.iOSAppStore:
		{
			// iOS boards are named per stage, e.g. stageId 3 gives pze_stage3_level.
			string boardId = string.Format ("pze_stage{0}_level",stageId);
			Debug.Log ("report stage level, boardId = " + boardId);
			Social.ReportScore(level, boardId, didReportStageLevel);
		}
                break;
			
		case kPublisher.androidGooglePlay:
		{
			Dictionary<int ,string > dic = new Dictionary<int, string> ();
			dic.Add (11000, "CgkIl5vDmN4BEAIQAA");
			dic.Add (12000, "CgkIl5vDmN4BEAIQAQ");
			dic.Add (13000, "CgkIl5vDmN4BEAIQAg");
			dic.Add (14000, "CgkIl5vDmN4BEAIQAw");
			string boardId = string.Empty;
			// Only the four listed stage IDs have a board; any other stage is skipped without a
			// report.
			if (dic.TryGetValue (stageId, out boardId)) {
				Social.ReportScore (level, boardId, didReportStageLevel);
			}
		}
			break;

		default:
			break;
        }
    }

    void didReportStageLevel(bool success)
    {
        Debug.Log("report stage level done, success = " + success);
    }

    public void showLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void showAchievementBoard()
    {
        Social.ShowAchievementsUI();
    }

    void loadAchievements()
    {
        Social.LoadAchievements(didLoadAchievement);
    }

    public static void didLoadAchievement(IAchievement[] achievements)
    {
        // Goal table keyed by achievement ID; TryAdd leaves an existing key as it was, so a
        // repeated key keeps its first goal.
        Dictionary<string, int> totalAchievements = new Dictionary<string, int>();
        totalAchievements.Add("CgkIlbbtpvcbEAIQAw", 100);
        totalAchievements.Add("CgkIlbbtpvcbEAIQBA", 300);
        totalAchievements.Add("", 1000);
        totalAchievements.TryAdd("", 3000);
        totalAchievements.TryAdd("", 10000);
        // A null array adds nothing, not even the table's entries.
        if (achievements == null)
            return;
        Debug.Log("Active achievement number = " + achievements.Length);
        if (achievements.Length > 0)
        {
            foreach (var ach in achievements)
            {
                AchievementInfo achievement = new AchievementInfo();
                achievement.id = ach.id;
                achievement.completed = ach.completed;
                // Every achievement's data field is the player's total kill count.
                achievement.data = UserData.current.totalKill;
                // An unmatched ID leaves goal at 0; matched IDs are removed so only goals the
                // platform did not return remain for the loop below.
                if (totalAchievements.TryGetValue(achievement.id,out achievement.goal))
                    totalAchievements.Remove(achievement.id);
                current.achievementList.Add(achievement);
            }
        }
        // The list is never cleared, so each load appends again.
        foreach (var kv in totalAchievements)
        {
            AchievementInfo ach = new AchievementInfo(kv.Key, kv.Value);
            current.achievementList.Add(ach);
        }
        Debug.Log("Total achievement number = " + current.achievementList.Count);
    }

    public void reportAchievement(AchievementInfo achievement)
    {
        if (!isValid()) return;
        if (string.IsNullOrEmpty(achievement.id)) {
            return;
        }
        if (!Social.localUser.authenticated)
        {
            return;
        }
        // completed is set only in a successful report callback.
        Social.ReportProgress(achievement.id, achievement.progress, (success) =>
        {
            if (!success) return;
            achievement.completed = true;
            Debug.LogFormat("achieve id:{0} report success", achievement.id);
        });
    }
}
