/*
 * Marks its GameObject to survive scene loads from the moment it awakes.
 */
using UnityEngine;

public class NotDestroy : MonoBehaviour {
    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
