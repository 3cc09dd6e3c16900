/*
 * A timed buff on a Player. On start it removes any buff of the same name from the target, joins
 * target.buffList, and runs a coroutine that heals over time until totalTime passes, then takes
 * itself out of the list and destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

public class Buff : MonoBehaviour 
{	
	public string buffName;
	public float attackFast;
	public float reduceHurt;
	public float dodge;
	public int hotHeal;
	public float hotCycle;
	public float elapsedTime;
	public float totalTime;
	public bool pursue;
	public bool immortal;

	public Player target;

	private IEnumerator _buffTask;

	#region Unity
	// Use this for initialization
	void Start () {
		if (Utils.isValidString(buffName)) {
			gameObject.name = buffName;
		}
		removeSameBuff();
		target.buffList.Add(this);
		_buffTask = buffTask();
		StartCoroutine(_buffTask);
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
		target.buffList.Remove(this);
		Destroy(gameObject);
	}

	void removeSameBuff()
	{
		Buff sameBuff = null;
		// The search runs before this buff is added to the list, so it can only find an older
		// buff.
		foreach (Buff buff in target.buffList) {
			if (buff.buffName == this.buffName) {
				sameBuff = buff;
				break;
			}
		}
		if (sameBuff != null) {
			sameBuff.removeSelf();
		}
	}

	IEnumerator buffTask()
	{
		float unitTime = 0;
		while (true) {
			yield return 0;
			elapsedTime += Time.deltaTime;
			unitTime += Time.deltaTime;
			// At most one heal happens per frame. Subtracting hotCycle keeps the overshoot, so
			// with hotCycle 1 and totalTime 3 the heals land near 1, 2 and 3 seconds. The last
			// heal comes before the break below.
			if (hotHeal > 0 && hotCycle > 0 && unitTime >= hotCycle) {
				((Character)target).heal(hotHeal);
				unitTime -= hotCycle;
			}
			if (elapsedTime >= totalTime) {
				break;
			}
		}
		removeSelf();
	}


}
