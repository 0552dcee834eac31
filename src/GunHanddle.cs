using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public WeaponController weapon;

	// Use this for initialization
	void Start () {
		weapon = this.transform.GetComponentInChildren(typeof(WeaponController)).GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Both buttons are polled while held, so each call repeats every frame the button stays
		// down.
		if(Input.GetButton("Fire1")){
			if(weapon){
				weapon.LaunchWeapon(); 
			}
		}
		if(Input.GetButton("Fire2")){
			if(weapon){
				weapon.SwitchWeapon();
			}
		}
	}
	
}
