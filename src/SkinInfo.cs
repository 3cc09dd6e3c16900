/// <summary>
/// A skin in the profile. Only the id and the unlock are saved; the rest comes from the skin table.
/// </summary>
[System.Serializable]
public class SkinInfo {
	public int skinId;
	public bool unlock;

	public SkinInfo(int skinId) {
		this.skinId = skinId;
	}

	static SkinManager manager {
		get { return CSVManager<SkinManager>.sharedManager(); }
	}

	public string skinName {
		get { return manager.getName(skinId); }
	}

	public string description {
		get { return manager.getDescription(skinId); }
	}

	public int unlockPrice {
		get { return manager.getUnlockPrice(skinId); }
	}

	public int unlockRmb {
		get { return manager.getUnlockRmb(skinId); }
	}

	public int hpMax {
		get { return manager.getHpMax(skinId); }
	}

	public float walkSpeed {
		get { return manager.getWalkSpeed(skinId); }
	}

	public float runSpeed {
		get { return manager.getRunSpeed(skinId); }
	}

	public int agility {
		get { return manager.getAgility(skinId); }
	}

	public int mechanic {
		get { return manager.getMechanic(skinId); }
	}

	public int luck {
		get { return manager.getLuck(skinId); }
	}
}
