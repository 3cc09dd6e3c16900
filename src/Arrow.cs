/*
 * Flies a projectile on a ballistic arc from where shoot is called to one unit above its target,
 * then damages the target's Enemy and destroys itself. shoot starts a coroutine that recomputes
 * the whole arc each frame from the fixed origin and the elapsed time, so a moving target bends
 * the path. A hit effect is left behind for one second.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {
    public GameObject model;
    public GameObject overlord;
    public Transform target;
    public Vector3 dstPos;
    public float speed;
    public int damage;
    public float g;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Replaces any existing model; if the prefab is missing the arrow still flies, just without a
    /// visual.
    /// </summary>
    public void initModel(string modelName)
    {
        if (model != null)
        {
            GameObject.Destroy(model);
        }
        GameObject modelPrefab = CommonUI.loadPrefabFromAssetBundle("Effects", modelName);
        if (null == modelPrefab)
        {
            return;
        }
        model = GameObject.Instantiate(modelPrefab);
        CommonUI.addChild(gameObject, model);
    }

    public void shoot() {
        // target must be set before this call; the aim point sits one unit above it.
        dstPos = target.position + new Vector3(0f, 1f, 0f);
        StartCoroutine(doPersueTask());
    }

    IEnumerator doPersueTask()
    {
        Vector3 origin = this.transform.position;
        float t = 0f;
        while (gameObject.activeSelf)
        {
            // While the target exists the aim point follows it; once it is gone the arrow finishes
            // at the last point.
            if (null != target)
            {
                dstPos = target.position + new Vector3(0f, 1f, 0f);
            }
            float distance = Vector3.Distance(dstPos, origin);
            // Flight time is recomputed every frame, e.g. 10 units at speed 5 gives 2 seconds.
            float totalTime = distance / speed;
            if (t >= totalTime)
            {
                transform.position = dstPos;
                hitTarget();
                break;
            }
            {
                Vector3 p0 = new Vector3(origin.x, dstPos.y, origin.z);
                Vector3 deltaX = dstPos - p0;
                float distanceX = deltaX.magnitude;
                float deltaY = dstPos.y - origin.y;
                //xz面水平速度
                float vx = distanceX / totalTime;
                //y初速度
                float vy0 = deltaY / totalTime - 0.5f * g * totalTime;
                //当前t时间y坐标
                float curY = vy0 * t + 0.5f * g * t * t;
                Vector3 curPos = p0 + deltaX.normalized * vx * t;
                curPos.y = origin.y + curY;
                transform.position = curPos;
                Vector3 vxz = deltaX.normalized * vx;
                float vy = vy0 + g * t;
                Vector3 curSpeed = vxz + new Vector3(0f, vy, 0f);
                // Points the arrow along its current velocity.
                transform.forward = curSpeed;
            }
            yield return 0;
            t = t + Time.deltaTime;
        }
    }

    void hitTarget()
    {
        playHitEffect();
        AudioPlayer.current.playSound("HitEnemy");
        if (target != null)
        {
            Enemy enemy = target.GetComponentInParent<Enemy>();
            if (enemy != null)
            {
                enemy.hurtOnce(damage);
            }
        }
        GameObject.Destroy(this.gameObject);
    }

    void playHitEffect()
    {
        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "HitEnemyEffect");
        if (prefab != null)
        {
            GameObject effectObj = GameObject.Instantiate(prefab);
            CommonUI.addChild(gameObject, effectObj);
            // Unparented so the effect stays at the hit point after the arrow is destroyed, and is
            // removed one second later.
            effectObj.transform.parent = null;
            GameObject.Destroy(effectObj, 1f);
        }
    }
}
