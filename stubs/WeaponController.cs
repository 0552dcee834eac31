// Stand-in for the weapon kit's launcher: the current weapon's bullet is made at the launcher
// while ammo lasts. No bullet flies; the host delivers hits.
using UnityEngine;

public class WeaponController : MonoBehaviour {
	/// <summary>The bullet prefab of each weapon.</summary>
	public GameObject[] WeaponLists = new GameObject[0];
	public int CurrentWeapon;
	public int AmmoMax = 30;
	public int Ammo = 30;

	public void LaunchWeapon(int index){
		CurrentWeapon = index;
		LaunchWeapon();
	}

	public void LaunchWeapon(){
		if(Ammo > 0){
			Ammo--;
			Instantiate(WeaponLists[CurrentWeapon], transform.position, transform.rotation);
		}
	}

	public void SwitchWeapon(){
		CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
	}

	public void AmmoMaxDo(){
		Ammo = AmmoMax;
	}
}
