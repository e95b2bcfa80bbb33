/*
 * Base weapon without behavior: reload and fire do nothing and bulletLoaded always reports false.
 * All three are virtual so derived weapons can supply them.
 */
using UnityEngine;
using ZalroRio;

public class Weapon : MonoBehaviour, IWeapon 
{
	[HideInInspector]
	public Transform arrowTransformReference;

	[HideInInspector]
	public Bullet loadedBullet;

	public virtual void ReloadBullet (ZalroRio.IBullet bullet)
	{	
	}
	
	public virtual void Fire ()
	{
	}
	
	public virtual bool bulletLoaded ()
	{
		return false;
	}
}
