/*
 * Reacts to bullets hitting a scene object, choosing the behaviour by ObjNum. Type 0 drops an item
 * box two units above itself and pushes it with addForce. Type 1 spawns an effect, pushes nearby
 * rigidbodies with an explosion, sends damage to enemies and destroys itself. objFlg limits either
 * action to the first hit, and each bullet hit plays the hit sound through soundController.
 */
using UnityEngine;

public class ObjController : MonoBehaviour {

	public GameObject soundController;
	public int hitAudio;

	public GameObject itemBox;
	public GameObject Effect;
	public int ObjNum = 0;

	public int exproveDamage;

	private bool objFlg = false;

	public Vector3 addForce;

	public float ExplosionRadius = 20; 
    public float ExplosionForce = 1000; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other) {
		// Object actions run only in the GAME step, while the hit sound below plays in any step.
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME){
			switch(ObjNum){
				case 0:
					if(other.gameObject.tag == "Bullet" && objFlg == false ){
						//箱おちる
						Vector3 createPos = new Vector3(transform.position.x,
		                                 transform.position.y + 2,
		                                 transform.position.z);
		
						GameObject obj = Instantiate(itemBox, createPos, itemBox.transform.rotation) as GameObject;
						obj.rigidbody.AddForce(addForce);
						objFlg = true;
					}
					break;
				case 1:
					if(other.gameObject.tag == "Bullet" && objFlg == false ){
						//爆発処理
						GameObject bangEffect = (GameObject) Instantiate(Effect,transform.position, transform.rotation );
	          			Destroy(bangEffect,1.5f);
						objFlg = true;
	          			ExplosionDamage();
						Destroy(gameObject);
					}
					break;
			}

		}
		if(other.gameObject.tag == "Bullet"){
			//サウンド再生
			soundController.SendMessage("SoundPlay",hitAudio);
		}
	}

	void ExplosionDamage() 
    { 
        // オブジェクトに爆発上に存在するすべての剛体リストを取得 
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, ExplosionRadius); 
        // OverlapSphere returns the colliders within ExplosionRadius; those without a rigidbody
        // and those tagged wall are skipped.
        for (int i = 0; i < hitColliders.Length; i++) { 
            Collider hit = hitColliders[i];
			if(!hit) continue;
			//吹き飛ばす

			if (hit.rigidbody &&   hit.gameObject.tag != "wall")
			{ 
					// The upwards modifier of 3 lifts targets as they are pushed, and the force
					// weakens with distance out to ExplosionRadius.
					hit.rigidbody.AddExplosionForce(ExplosionForce, transform.position, ExplosionRadius, 3.0F);
				if( hit.gameObject.tag == "Enemy"){
					// Damage is sent by message name, so the enemy needs a method called
					// ExprobedDamage to receive exproveDamage.
					hit.gameObject.SendMessage("ExprobedDamage", exproveDamage);
				}
			}
        }
	}



}
