/*
 * A timed debuff on an Enemy that can slow it and deal damage over time. Start attaches an
 * optional effect prefab as a child, removes conflicting debuffs from the target, registers in
 * target.debuffList and starts a coroutine. The coroutine tints the target's material, applies the
 * slow, deals damage every dotCycle, and at totalTime restores speed and colour and destroys
 * itself. The speed multiplier is set from the strongest moveSlow in the list, both when a slow
 * starts and when it ends.
 */
using UnityEngine;
using System.Collections;

public class Debuff : MonoBehaviour 
{	
	public string debuffName;
	public string effectName;
	public float moveSlow;
	public int dotDamage;
	public float dotCycle;
	public float elapsedTime;
	public float totalTime;
	public bool frozen;
	
	public Enemy target;
	public GameObject effect;
	
	private IEnumerator _debuffTask;
	
	#region Unity
	// Use this for initialization
	void Start () {
		GameObject effectPrefab = CommonUI.loadPrefabFromAssetBundle("Effects", effectName);
		if (effectPrefab != null) {
			effect = Instantiate(effectPrefab);
			CommonUI.addChild(gameObject, effect);
			effect.name = "Effect";
		}
		if (Utils.isValidString(debuffName)) {
			gameObject.name = debuffName;
		}
		removeSameDebuff();
		target.debuffList.Add(this);
		_debuffTask = debuffTask();
		StartCoroutine(_debuffTask);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	protected void OnDestroy()
	{
	}
	#endregion
	
	public void removeSelf()
	{
		target.debuffList.Remove(this);
		Destroy(gameObject);
	}
	
	void removeSameDebuff()
	{
		ArrayList removeList = new ArrayList();
		foreach (Debuff debuff in target.debuffList) {
			if (debuff.debuffName == this.debuffName) {
				removeList.Add(debuff);
			} else if (moveSlow > 0 && debuff.moveSlow > 0 && debuff.moveSlow <= moveSlow) {
				removeList.Add (debuff);
			}
		}
		foreach (Debuff rm in removeList) {
			rm.removeSelf();
		}
	}
	
	IEnumerator debuffTask()
	{
		// The target must have a SkinnedMeshRenderer in its children, because its material is
		// tinted at the start and reset to white at the end.
		Material mat = target.GetComponentInChildren<SkinnedMeshRenderer>().material;
		if (moveSlow > 0) {
			// This debuff is already in the list, so with slows 0.3 and 0.5 present the multiplier
			// is 1-0.5 = 0.5.
			target.setMoveSpeedMultiplier(1-strongestSlow());
			mat.SetColor("_Color", NGUITools.ParseColor("2A7AFFFF", 0));
		}
		if (dotDamage > 0) {
			mat.SetColor("_Color", NGUITools.ParseColor("FF8080FF", 0));
		}
		float unitTime = 0;
		while (true) {
			yield return 0;
			elapsedTime += Time.deltaTime;
			unitTime += Time.deltaTime;
			// Damage works like Buff's heal: at most one tick per frame, with the leftover time
			// carried into the next cycle.
			if (dotDamage > 0 && dotCycle > 0 && unitTime >= dotCycle) {
				target.hurtOnce(dotDamage, false, false);
				unitTime -= dotCycle;
			}
			if (elapsedTime >= totalTime) {
				break;
			}
		}
		if (moveSlow > 0) {
			// Back to the strongest slow still on the enemy, or full speed.
			target.debuffList.Remove(this);
			target.setMoveSpeedMultiplier(1-strongestSlow());
			mat.SetColor("_Color", Color.white);
		}
		if (dotDamage > 0) {
			mat.SetColor("_Color", Color.white);
		}
		removeSelf();
	}
	
	float strongestSlow()
	{
		float slow = 0;
		foreach (Debuff debuff in target.debuffList) {
			slow = Mathf.Max(slow, debuff.moveSlow);
		}
		return slow;
	}
	
}
