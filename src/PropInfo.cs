using System.Collections;

/// <summary>
/// A prop in the inventory with its count; the rest comes from the prop table.
/// </summary>
[System.Serializable]
public class PropInfo {
	public int propId;
	public int cnt;

	public PropInfo(int propId, int cnt) {
		this.propId = propId;
		this.cnt = cnt;
	}

	static PropManager manager {
		get { return CSVManager<PropManager>.sharedManager(); }
	}

	public string name {
		get { return manager.getName(propId); }
	}

	public string description {
		get { return manager.getDescription(propId); }
	}

	public int price {
		get { return manager.getPrice(propId); }
	}

	/// <summary>
	/// Seconds of cooldown after a use.
	/// </summary>
	public float useInterval {
		get {
			Hashtable data = manager.getDataInfo(propId);
			return data == null ? 0f : data.floatForKey("useInterval");
		}
	}

	/// <summary>
	/// Whether it is offered in the stage's inventory bar (the table's 1 or 0).
	/// </summary>
	public bool canUse {
		get {
			Hashtable data = manager.getDataInfo(propId);
			return data != null && data.boolForKey("canUse");
		}
	}
}
