/*
 * Keeps a character's weapons and names their container "Weapons". Only the first weapon added
 * starts active; later ones are added inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalroRio;

public class WeaponManager :GameComponentList<Weapon>
{
	Weapon _currentWeapon;
	
	public Weapon CurrentWeapon {
		get {
			// Caches the first active child Weapon found, which by Add's rule is the first weapon
			// added.
			if(_currentWeapon == null)
				_currentWeapon = GetComponentInChildren <Weapon >();
			return _currentWeapon;
		}
	}
	
	override protected void OnSpawned()
	{
		base.OnSpawned();
		container.name = "Weapons";
	}

	public override void Add (Weapon weapon)
	{
		base.Add (weapon);
		
		// Only the first weapon stays active: adding a second makes Length 2, so it is
		// deactivated.
		bool active = (Components.Length == 1);
		weapon.gameObject.SetActive (active);
		
		CDebug.Log ("WeaponManager: {0} Added",weapon.name);
	}

	public override void Remove (Weapon weapon)
	{		
		CDebug.Log ("WeaponManager: {0} Removed", weapon.name);
		base.Remove (weapon);
	}

	public void ChangeWeapon ()
	{
		
	}
}
