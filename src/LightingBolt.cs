/*
 * Draws a flickering bolt from this object to a target as a line of segNum segments. Every
 * interval seconds it re-jitters the inner points. Start sets up the line and starts the
 * coroutine, whose loop never ends on its own and stops only when the object is destroyed after
 * lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class LightingBolt : MonoBehaviour
{
    public Transform target;
    public LineRenderer line;
    
    public float interval;
    public float lifeTime;
    public int segNum;
    public float lineWidth;

    // Use this for initialization
    void Start()
    {
        // Without both references nothing is drawn and the object is never scheduled for
        // destruction.
        if (null == target || null== line) {
            return;
        }

        if (lineWidth <= 0) {
            lineWidth = 0.02f;
        }
        line.SetWidth(lineWidth, lineWidth);
        line.SetColors(Color.white, Color.white);
        // segNum segments need segNum + 1 points, e.g. 20 segments use points 0 to 20.
        line.numPositions = segNum + 1;
        StartCoroutine(doLightingTask());

        Destroy(gameObject, lifeTime); 
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator doLightingTask()
    {
        Vector3 dir = target.position - transform.position;
        // Direction and segment length are computed once, so the inner points keep this spacing
        // and direction; only the two end points are re-read on each pass.
        float segLen = dir.magnitude / segNum;
        dir.Normalize();
        transform.forward = dir;
        while (true) {
            line.SetPosition(0, transform.position);
            for (int i = 1; i < segNum; i++) {
                Vector3 p = transform.position + dir * segLen * i;
                // Each inner point is offset by up to 0.1 units along the local up and right axes,
                // which are perpendicular to dir because forward was set to it.
                p += transform.up * Random.Range(-0.1f, 0.1f);
                p += transform.right * Random.Range(-0.1f, 0.1f);
                line.SetPosition(i, p);
            }
            line.SetPosition(segNum, target.position);
            yield return new WaitForSeconds(interval);
        }
    }
}
