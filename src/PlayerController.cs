/*
 * Player-specific controller that shows a full-screen effect while a magic named "Frenzy" is on
 * the character. OnMagicAdded and OnMagicRemoved receive the messages that Magics sends upward.
 */
using UnityEngine;

public class PlayerController : GameCharacterController {

	private LayerMask hitLayer; 
	
	private RaycastHit hit = new RaycastHit();
	
	private float fireRange = 30f;
	
	private bool reloadable = true;
	
	protected override void Awake ()
	{
		base.Awake ();

		
		// Bit mask selecting only the Default layer.
		hitLayer = 1 << LayerMask.NameToLayer("Default");

	}

	protected virtual void Start () {
		
	}
		
	
	protected override void OnCharacterAttached ()
	{
		base.OnCharacterAttached ();

	}
	
	void OnMagicAdded(Magic magic)
	{	
		if(magic.data.Name == "Frenzy")
		{
			// Id 99 pairs this attach with the detach in OnMagicRemoved on the same screen point.
			Effect.AttachEffect("FrenzyScreenFX", "[local]Prefabs/BattleFXs/Physics",
			                    UnitySingletonPersistent<BattleManager>.Instance.screenFXPoint, 99);
		}
	}

	void OnMagicRemoved(Magic magic)
	{					
		if(magic.data.Name == "Frenzy")
		{
			Effect.DetachEffect(UnitySingletonPersistent<BattleManager>.Instance.screenFXPoint, 99);
		}
	}


	#region MonoBehaviour

	public override string ToString ()
	{
		return string.Format ("[PlayerController: stats={0}]", (stats!=null)?stats.ToString ():string.Empty);
	}


	#endregion
}
