using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-wired references to a model's body parts, mount point and per-action effect objects.
/// The nested classes are serializable so Unity shows them as editable groups.
/// </summary>
public class ModelSkeleton : MonoBehaviour {
	
	// 动物
	[System.Serializable]
	public class Animal{
		public GameObject head;
		public GameObject body;
		public GameObject leftArm;
		public GameObject rightArm;
		public GameObject leftHand;
		public GameObject rightHand;
		public GameObject leftFoot;
		public GameObject rightFoot;
		public GameObject leftLeg;
		public GameObject rightLeg;
	}
	
	// 坐骑
	[System.Serializable]
	public class Mount{
		public GameObject hangPoint;
	}
	
	// 动画效果
	[System.Serializable]
	public class Effect{
		public GameObject always;
		public GameObject idle;
		public List<GameObject> attackList;
		public GameObject hurt;
		public GameObject walk;
		public GameObject die;
		
		public AttackOrb attackOrb;
		
		[System.Serializable]
		public class AttackOrb{
			public float	jumpPower;
			public Vector3  dstOffset;
			public float	preDelay;
			public float	duration;
			public float	lateDelay;
			public GameObject node;
			public GameObject charge;
			public GameObject flying;
			public GameObject hit;
		}
	}
	
	
	public Animal	animal;
	public Mount	mount;
	public Effect effect;
	
	
	
#region unity lifecycle
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
#endregion
	
}
