/*
 * Runs the ball-matching board that drives battle skills. Once BattleManager reports ready, it
 * fills a stack of pooled balls; while a battle runs, it turns pointer drags into selections
 * through BallSelection. Releasing a chain of three or more, or tapping a single tap-style ball,
 * casts a skill whose id and strength depend on the ball type and chain size, pops the used balls
 * and refills the stack to MAX_STACK_BALLS_COUNT. Battle start and end notifications toggle the
 * ready flag that gates Update, and spawning runs as a coroutine that adds one ball per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public sealed class BallController : MonoBehaviour
{
	/// <summary>
	/// Target size of the stack; every refill spawns the gap between this and the current child
	/// count of ballStack.
	/// </summary>
	public static int MAX_STACK_BALLS_COUNT = 40;
	
    public int specialBallCondition = 6;

	private BallSelection ballSelection;
	private ComboManager	comboManager;
	private Transform spawnPoint;
	private Transform _ballStack;
	private Camera _stackCamera;
	private Transform ballShaker;
	
	private bool ready = false;
	
	private static string 	ballAssetUrl = "[local]Prefabs/Balls";

	private static string[] ballAssetNameList = { "Fire Ball", "Ice Ball", "Lightning Ball", "Poison Ball", 
		"Dark Ball", "Healing Ball", "Frenzy Ball", "MortalStrike Ball"};
    
	/// <summary>
	/// Base skill ids, indexed by (int)Ball.Type in CastSkill just as ballAssetNameList is indexed
	/// in SpawnBall, so both arrays must follow the enum order.
	/// </summary>
	private int[] skills = { 20100, 20300, 20500, 20400, 20200, 20601, 20002, 20003 };
	/// <summary>
	/// Looked up by tag on first access and then cached; PopBall detaches balls from it, so its
	/// childCount counts only live balls.
	/// </summary>
	public Transform ballStack
	{
		get
		{
			if( _ballStack == null )
			{
				_ballStack = GameObject.FindWithTag( Tags.Stack ).transform;
			}
			
			return _ballStack;
			
		}
	}
	
	public Camera stackCamera
	{
		get
		{
			if(_stackCamera == null)
			{
				_stackCamera = GameObject.Find( "Stack Camera" ).GetComponent<Camera>();	
			}
			
			return _stackCamera;
		}
	}
	
	/// <summary>
	/// Maps a special ball to the type it pulls in: MortalStrike to Poison, Meteor to Fire, Frenzy
	/// to MortalStrike; every other type falls back to Fire.
	/// </summary>
	public static Ball.Type GetRelationBall( Ball.Type type )
	{	
		switch(type)
		{
		case Ball.Type.MortalStrike :
			return Ball.Type.Poison;
		
		case Ball.Type.Meteor :
			return Ball.Type.Fire;
			
		case Ball.Type.Frenzy :
			return Ball.Type.MortalStrike;
		}
		
		return Ball.Type.Fire;
	}
	
	/// <summary>
	/// Runs as a coroutine so it can poll BattleManager each frame; the first full stack is spawned
	/// only after that manager is ready.
	/// </summary>
	private IEnumerator Start()
	{
		spawnPoint = GameObject.Find( "Ball Spawn Point" ).transform;
		ballShaker = GameObject.Find( "Ball Shaker" ).transform;
		
		comboManager = GetComponent<ComboManager>();
        ballSelection = GetComponent<BallSelection>();
		
		
		// The observer names match OnBattleStarted and OnBattleEnded below, which receive these
		// notifications.
		NotificationCenter.DefaultCenter().AddObserver (this.gameObject, GameMonoMessage.OnBattleStarted.ToString());
		NotificationCenter.DefaultCenter().AddObserver (this.gameObject, GameMonoMessage.OnBattleEnded.ToString());
		// wait the BattleManager until battle scenario start
		while( !UnitySingletonPersistent<BattleManager>.Instance.ready )
		{
			yield return null;
		}
		
		SpawnBalls( MAX_STACK_BALLS_COUNT, 0 );
		
		yield return null;
	}
	
	void OnBattleStarted( Notification notification )
	{
		ready = true;
	}
	
	void OnBattleEnded( Notification notification )
	{
		// Clearing ready stops Update from reading input, and deselecting drops any chain left
		// half-drawn.
		ready = false;
		ballSelection.DeselectAll();
	}
	
	private void Update()
	{
		// when battle not started
		if( !ready )
			return;
		
        // While the button is held, the ball under the pointer is offered to the selection every
        // frame; no input is taken unless timeScale is exactly 1.
        if (Input.GetButton("Fire1") && Time.timeScale == 1.0f)
        {
			// get perceived target
			GameObject hitObject = GetMouseGameObject();
			
            if (Ball.IsBall(hitObject))
            {
				Ball ball = hitObject.GetComponent<Ball>();

				// Dragging is blocked once the chain starts with a tap-style ball, so that ball
				// stays a single tap.
				if( ballSelection.headBall == null || !ballSelection.headBall.tabStyle)
					if(ballSelection.IsSelectable(ball) && ballSelection.Select(ball))
					{
						UnitySingletonPersistent<SoundManager>.Instance.ballTab.Play();
						UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage(GameMonoMessage.OnBallSelected.ToString(), ballSelection);
					}
            }
        }
		
        // release mouse button
        if (Input.GetButtonUp("Fire1") && Time.timeScale == 1.0f)
        {
            int chainCount = ballSelection.balls.Count;
			
			// Chains shorter than three cast nothing unless they are a lone tap-style ball.
			if( chainCount >= 3 )
			{
				CastSkill( ballSelection.headBall.type, chainCount, 0 ); 
				
				UnitySingletonPersistent<SoundManager>.Instance.ballExplosion.Play();
				
				// PopBalls clears the list it is given after despawning, and it must run before
				// the refill so ballStack.childCount already excludes the popped balls.
				PopBalls( ballSelection.balls );
						
				// A chain of 3 gives 0, 4 gives 10, 6 gives 30, and 13 or more is clamped to 100
				// percent chance of one special ball.
				int specialRatio = GetSpecialBallRatio(chainCount);
				if( Random.Range(0, 100) < specialRatio )
				{
					// One fewer normal ball is requested because the special ball fills the last
					// slot; with 35 balls left, 4 normal plus 1 special restore 40.
					SpawnBalls( MAX_STACK_BALLS_COUNT - ballStack.childCount - 1, 1 );
				}
				else
				{
					SpawnBalls( MAX_STACK_BALLS_COUNT - ballStack.childCount, 0 );	
				}

				SendMessage( GameMonoMessage.OnCombo.ToString() );
			}
			else
			{
				// when ball was tapped ( not an iteration style )
				if( chainCount == 1 && ballSelection.headBall.tabStyle )
				{
					Ball tabBall = ballSelection.headBall; 
					List<Ball> relationBalls = null;
					if( tabBall.type == Ball.Type.Frenzy )
					{
						// A tapped Frenzy ball takes every non-tap-style ball within 3 units;
						// other tapped types take the balls of their related type.
						relationBalls = FindBallsInDistance( tabBall, 3.0f );
					}
					else
					{
						relationBalls = FindRelationBalls( tabBall );
					}
					
					// A tap always casts at chain size 3, the base skill level, and passes the
					// number of extra popped balls as explosionCount.
					CastSkill( tabBall.type, 3, relationBalls.Count );
					PopBall(tabBall);
					PopBalls( relationBalls );
					SpawnBalls(MAX_STACK_BALLS_COUNT - ballStack.childCount, 0);
								
					SendMessage( GameMonoMessage.OnCombo.ToString() );
					UnitySingletonPersistent<SoundManager>.Instance.ballExplosion.Play();
				}
				
				ballSelection.DeselectAll();
			}
								
			UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage( GameMonoMessage.OnBallSelected.ToString(), ballSelection );
        }
	}

	
	private int GetSpecialBallRatio(int count) 
	{
		if( count < 4 )
			return 0;
		
		return Mathf.Clamp(10 + (count-4) * 10, 0, 100);
	}
	
    public void SpawnBalls(int count, int specialCount)
    {
        // The two counts travel in one BallSpawnInfo because a coroutine started by name takes a
        // single argument.
        StartCoroutine( "BallSpawner", new BallSpawnInfo(count, specialCount) );
    }

    private IEnumerator BallSpawner(BallSpawnInfo info)
    { 
		// Special balls come first: 40 percent MortalStrike, 30 percent Meteor, 30 percent Frenzy.
		for( int i=0; i<info.specialCount; ++i )
		{
            int randomNumber = Random.Range(0, 100);
            if (randomNumber < 40)
                SpawnBall(Ball.Type.MortalStrike);
			else if (randomNumber < 70)
				SpawnBall(Ball.Type.Meteor);
			else
				SpawnBall(Ball.Type.Frenzy);
			
			yield return null;
		}
		
        for (int i = 0; i < info.count; ++i)
        {
            // The int overload of Random.Range excludes its upper bound, so normal balls only take
            // enum values 0 through 4.
            Ball.Type type = (Ball.Type)Random.Range(0, 5);
            SpawnBall(type);
			
			yield return null;
        }
    }

    private void SpawnBall(Ball.Type type)
    {
		Transform _ball = UnitySingletonPersistent<Pools>.Instance.Spawn(ballAssetNameList[(int)type], ballAssetUrl, ballStack);
		// Consecutive balls drop on alternating sides of the spawn point, further out as the index
		// grows: index 3 lands 1.05 units right, index 4 lands 1.4 units left.
		_ball.position = spawnPoint.position + (spawnPosIndex%2==0?Vector3.left:Vector3.right) * spawnPosIndex * 0.35f;
		
		// The index runs 0 to 10 and then wraps; being static, it is shared by every
		// BallController.
		if( (++spawnPosIndex) > 10 )
			spawnPosIndex = 0;
    }
	
	private static int spawnPosIndex = 0;
	
	private void PopBalls( List<Ball> balls )
	{
		if( balls == null )
			return ;
		
		foreach( Ball ball in balls )
		{
			PopBall(ball);
		}
		
		balls.Clear();
	}
	
	private void PopBall(Ball ball)
	{
		ball.Pop();
        UnitySingletonPersistent<Pools>.Instance.Despawn(ball.transform);
        // Detaching from ballStack at once keeps childCount accurate for the refill that follows
        // in the same frame.
        ball.transform.parent = null;
	}

	private void CastSkill( Ball.Type type, int connectionCount, int explosionCount )
	{
		// base skill id
		int skillID = skills[(int)type] + Mathf.Min(connectionCount-3, 6); // max plusID -> 6, not exceed 20006 index 
		
		// /////////////////////
		// cast skill
		Skill newSkill = Skill.Spawn(skillID);
		
		// Skills with a non-Normal weapon type are cast by the player hero, the rest by the
		// knight.
		if (newSkill.BaseData.weaponType != WeaponType.Normal)
		{
			newSkill.caster = hero;
		}
		else
		{
			newSkill.caster = UnitySingletonPersistent<CharacterManager>.Instance.knight;
		}
		
		// A dead caster ends the cast before any data or target is set.
		if( newSkill.caster.IsDead() )
			return;
		
		// determines whether the skill will critical or not
		bool isCritical = Random.Range(0, 100) < criticalRate;
		
		// criticalRate is compared as a percentage, so a rate of 25 crits on about a quarter of
		// casts.
		switch( type )
		{
		case Ball.Type.MortalStrike:
			// MortalStrike and Meteor scale their first SetData value with the balls popped
			// alongside the tap, by 10 and 7 each; Meteor also always crits.
			newSkill.SetData(explosionCount * 10, 0, isCritical, newSkill.BaseData.damageType);
			break;
		case Ball.Type.Meteor:
			isCritical = true;
			newSkill.SetData(explosionCount * 7, 0, isCritical, newSkill.BaseData.damageType);
			break;
			
		default:
			newSkill.SetData(0, 0, isCritical, newSkill.BaseData.damageType);
			break;
		}
		
		// find target for this skill
		if( type == Ball.Type.Frenzy ) // need focused target
		{
			newSkill.targetInfo.target = UnitySingletonPersistent<CharacterManager>.Instance.player;
		}
		else if( newSkill.BaseData.healAmount > 0 ) // need to target my side
		{
			newSkill.targetInfo.target = UnitySingletonPersistent<CharacterManager>.Instance.GetFocusHero();
		}
		else // default
		{
			newSkill.targetInfo.target = newSkill.caster.GetMainTarget();
		}
		
		// With no target found, the skill is neither cast nor announced to the UI.
		if( newSkill.targetInfo.target != null )
		{
			newSkill.caster.CastSkill( newSkill );
			UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage( 
					GameMonoMessage.OnSkillShouting.ToString(), newSkill );
		}
	}

    private GameObject GetMouseGameObject()
    {
        // The pointer is mapped through the stack camera, then OverlapPoint picks the 2D collider
        // under that point, yielding null when none is hit.
        Vector3 mousePos = stackCamera.ScreenToWorldPoint(Input.mousePosition);
        Collider2D collider = Physics2D.OverlapPoint(mousePos);
        return (collider) ? collider.gameObject : null;
    }

	public void ShakeBalls()
	{
		StartCoroutine(_ShakeBalls());
	}
	
	private IEnumerator _ShakeBalls()
	{
		float t = 0.0f;
		
		// t grows by 1.5 per second, so the shaker moves between the two fixed positions in about
		// two thirds of a second.
		while( t < 1.0f )
		{
			ballShaker.position = Vector3.Lerp(new Vector3(0, -55.36679f, 19.08862f), new Vector3(0, -30.08854f, 19.08862f), t);
			t += 1.5f * Time.deltaTime;
			yield return null;
		}

		yield return null;	
	}
	
	private List<Ball> __FindRelationBalls( Ball tabBall )
	{
		Ball.Type type = GetRelationBall(tabBall.type);
		List<Ball> balls = FindBallWithType(type);
		
		balls.Add( tabBall );
		
		return balls;
	}
	
	private List<Ball> FindRelationBalls( Ball tabBall )
	{
		List<Ball> balls = new List<Ball>();
		Ball[] ball_list =  ballStack.GetComponentsInChildren<Ball>();
		
		foreach(Ball ball in ball_list)
		{
			switch( tabBall.type )
			{				
			case Ball.Type.MortalStrike:
				if(ball.type == Ball.Type.Poison )
				{
					balls.Add( ball );
				} 
				break;
				
			case Ball.Type.Meteor:
				if(ball.type == Ball.Type.Fire )
				{
					balls.Add( ball );
				} 
				break;
			case Ball.Type.Frenzy:
				if(ball.type == Ball.Type.MortalStrike || ball.type == Ball.Type.Meteor )
				{
					balls.Add( ball );
				} 
				break;
						
			}
		}
		
		return balls;
	}
	
	private List<Ball> FindBallWithType( Ball.Type type )
	{
		List<Ball> balls = new List<Ball>();
		// Matches balls whose type is GetRelationBall(type), not type itself.
		Ball.Type relType = GetRelationBall(type);
		Ball[] ball_list =  ballStack.GetComponentsInChildren<Ball>();
		
		foreach(Ball ball in ball_list)
		{
			if(ball.type == relType )
			{
				balls.Add( ball );
			}
		}
		
		return balls; 
	}
	
	private List<Ball> FindBallsInDistance( Ball centerBall, float radius )
	{
        List<Ball> balls = new List<Ball>();

        if (centerBall == null)
            return balls;

		Transform centerTransform = centerBall.transform;
		// Squared lengths are compared so no square root is needed; a radius of 3 means a squared
		// distance under 9.
		float sqrRadius = radius * radius;
		
		Ball[] ball_list =  ballStack.GetComponentsInChildren<Ball>();
		foreach( Ball ball in ball_list )
		{
			float dist = (centerTransform.position - ball.transform.position).sqrMagnitude ;
			// maximum distance between balls squared radius
			if( !ball.tabStyle && dist < sqrRadius )
			{
				// Only non-tap-style balls are kept, so the tapped center ball, which is tap-style
				// whenever Update calls this, is popped separately.
				balls.Add (ball);				
			}
		}
		
		return balls;
	}
	
	public GameCharacter hero
	{
		get 
		{
			return UnitySingletonPersistent<CharacterManager>.Instance.player;
		}
	}
	
	public int criticalRate
	{
		get 
		{
			if( hero != null )
			{
				// The hero's critical rate is adjusted with the combo's bonus critical rate and
				// truncated to an int; with no player the rate is 0.
				return (int)hero.stats.criticalHitRate.AdjustedValue(comboManager.comboInfo.bonusCriticalRate,1.0f);
			}
			return 0;
		}
	}
}
