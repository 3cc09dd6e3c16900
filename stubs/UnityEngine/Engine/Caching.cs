// Stand-in for UnityEngine.Caching: the asset bundle cache's disk limit, kept and unused.
using System;

namespace UnityEngine {

	public static class Caching {
		public static long maximumAvailableDiskSpace = long.MaxValue;
	}
}
