using UnityEngine;
using System.Collections;

/// <summary>
/// Behavior Designer action that keeps the enemy attacking until the player dies or the enemy is
/// dying or hurt.
/// </summary>
[BehaviorDesigner.Runtime.Tasks.TaskCategory("EnemyAI")]
public class EnemyAI_Attack : BehaviorDesigner.Runtime.Tasks.Action {
	
	private Enemy enemy;
	private MainSceneController sceneController;
	
	private Coroutine attackTask;
	
#region enemy life cycle
	
	// Use this for initialization
	public override void OnStart(){
		this.enemy = this.GetComponent<Enemy>();
		if (this.enemy.agent.enabled){
			this.enemy.agent.Stop();
		}
		this.sceneController = MainSceneController.current;
		
		// The coroutine runs on the enemy MonoBehaviour, so OnEnd must stop it.
		this.attackTask = this.enemy.StartCoroutine(this.doAttackTask());
	}
	
	// Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate(){
		
		if (this.sceneController.character.hp <= 0 ||
		    this.enemy.isDying ||
		    this.enemy.isHurting){
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
		
		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
	}
	
	public override void OnEnd ()
	{
		if (this.attackTask != null){
			this.enemy.StopCoroutine(this.attackTask);
		}
	}
	
	#endregion
	
#region logic
	
	IEnumerator doAttackTask(){
		while (true) {
			this.enemy.transform.LookAt(this.enemy.target.transform);
			this.enemy.model.attack();
			float period = 0;
			bool attackSuccess = false;
			// There is a 0.5 s wind-up before damage is dealt; being hurt or dying during it
			// cancels the hit.
			while (true) {
				period += Time.deltaTime;
				if (this.enemy.isDying || this.enemy.isHurting) {
					attackSuccess = false;
					break;
				}
				if (period >= 0.5f) {
					attackSuccess = true;
					break;
				}
				yield return 0;
			}
			if (attackSuccess) {
				switch (this.enemy.attackMode) {
				case Enemy.kAttackMode.bullet:
					this.attack_bullet();
					break;
				case Enemy.kAttackMode.melee:
				default:
					this.attack_melee();
					break;
				}
			}else {
				Debug.Log("硬直");
			}
			yield return new WaitForSeconds(this.enemy.attackInterval);
		}
	}
	
	private void attack_melee(){
		this.enemy.showAttackEffect();
		AudioPlayer.current.playSound("EnemyAttackMelee", 0.3f);
		this.sceneController.character.hurt(this.enemy.attackPower, this.enemy);
	}
	
	private void attack_bullet(){
		if (null == this.enemy.firePoint){
			return ;
		}
		var bullet = Skill_Bullet.create();
		if (bullet != null){
			
			bullet.transform.position = this.enemy.firePoint.position;
			bullet.transform.forward = this.enemy.getFireDirction();
			// Adds the character bit to the bullet's target mask.
			bullet.targetMask |= Skill.TargetBit.character;
			bullet.caster = this.enemy;
			bullet.damage = this.enemy.attackPower;
			bullet.range = 100.0f;
			bullet.speed = 0.13f;
			
			bullet.effectName = string.Format("Bullet_{0}", this.enemy.enemyType);
			bullet.cast();
		}
	}
	
	#endregion
}
