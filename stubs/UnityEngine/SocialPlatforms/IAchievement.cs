// Stand-in for UnityEngine.SocialPlatforms.IAchievement: one achievement's reported progress.
using System;

namespace UnityEngine.SocialPlatforms {

	public interface IAchievement {
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}
}
