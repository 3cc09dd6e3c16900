// Stand-in for the Java class java.util.HashMap (with its entrySet and Map.Entry): a real map.
using System.Collections.Generic;

namespace java.util {

	internal class HashMap {
		internal class Entry {
			private readonly object key;
			private readonly object value;

			public Entry(object key, object value) {
				this.key = key;
				this.value = value;
			}

			public object getKey() {
				return key;
			}

			public object getValue() {
				return value;
			}
		}

		internal class EntrySet {
			private readonly object[] entries;

			public EntrySet(object[] entries) {
				this.entries = entries;
			}

			public int size() {
				return entries.Length;
			}

			public object[] toArray() {
				return (object[])entries.Clone();
			}
		}

		private readonly Dictionary<object, object> map = new Dictionary<object, object>();

		public object put(object key, object value) {
			object old;
			map.TryGetValue(key, out old);
			map[key] = value;
			return old;
		}

		public object get(object key) {
			object value;
			return key != null && map.TryGetValue(key, out value) ? value : null;
		}

		public int size() {
			return map.Count;
		}

		public EntrySet entrySet() {
			List<object> entries = new List<object>();
			foreach (KeyValuePair<object, object> pair in map) {
				entries.Add(new Entry(pair.Key, pair.Value));
			}
			return new EntrySet(entries.ToArray());
		}
	}
}
