/*
 * Aims and fires an AI object. With no target, it scans every tag in TargetTag for the nearest
 * tagged object and picks a random weapon index. With a target, it turns toward it and fires while
 * facing it, and drops the target 3 seconds after picking it so that a new search runs.
 */
using UnityEngine;

public class AILook : MonoBehaviour {

	public string[] TargetTag = new string[]{"Enemy"};
	
	int indexWeapon;
	GameObject target;
	WeaponController weapon;
	
	float timeAIattack;
	
	// Use this for initialization
	void Start () {
		weapon = this.GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(target){
			//ターゲットがあったら
			
			//回転を取得
			Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);
			//自分の回転に設定
			transform.rotation = Quaternion.Lerp(transform.rotation,targetRotation,Time.deltaTime * 3.0f);
			
			//ターゲットが正面向いてるかどうか？
			Vector3 to = (target.transform.position - transform.position).normalized;
			float dot = Vector3.Dot(to, transform.forward);
			// Both vectors are unit length, so dot is the cosine of the angle between them, and
			// above 0.9 means within about 26 degrees of forward.
			if(dot > 0.9f && weapon){
				weapon.LaunchWeapon(indexWeapon);
			}
			
			if(Time.time > timeAIattack + 3){
				target = null;
			}
			
		}else{
			// Starts very large so that the first object found becomes the candidate.
			float nearestDis =  int.MaxValue;
			for(int u = 0; u < TargetTag.Length;u++){
				if(GameObject.FindGameObjectsWithTag(TargetTag[u]).Length > 0){
					GameObject[] targets = GameObject.FindGameObjectsWithTag(TargetTag[u]);
					for(int i = 0;i<targets.Length;i++){
						float tmpDis = Vector3.Distance(targets[i].transform.position,transform.position);
						if(nearestDis > tmpDis){
							nearestDis = tmpDis;
							target =  targets[i];
							if(weapon){
								// The weapon is redrawn each time a nearer object replaces the
								// candidate, so only the final pick counts.
								indexWeapon = Random.Range(0, weapon.WeaponLists.Length);
							}
							
							timeAIattack = Time.time;
						}
					}
				}
			}
		}
	}
}
