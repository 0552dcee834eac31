/*
 * Activates one weapon object by index and deactivates the rest. Index 2 also keeps weapon 0
 * active, and every index except 3 is sent AmmoMaxDo.
 */
using UnityEngine;

public class WeaponMaster : MonoBehaviour {

	public GameObject[] weapon;

	// Use this for initialization
	void Start () {
	
	}

	void ChangeWeapon(int num){
		for(int i=0;i<weapon.Length;i++){
			weapon[i].SetActive(false);
		}
		weapon[num].SetActive(true);
		if(num == 2){
			weapon[0].SetActive(true);
		}
		if(num != 3){
			weapon[num].SendMessage("AmmoMaxDo");
		}
	}
}
