/*
 * Drives one gangster: each frame Update picks the animation for the current GangsterStateCS value
 * and then runs that state's AI, so a state change made by the AI is animated on the next frame.
 * Static counters shared by all gangsters cap how many are fighting, wandering or hiding, and
 * state changes move a gangster between those counters. Line-of-sight tests decide when to shoot,
 * chase or engage. Player hits arrive through ApplyDamage, and the last death of a wave starts the
 * next wave or level.
 */
using UnityEngine;

/// <summary>
/// DoAi has no case for Reload or Die. Reload ends in ReloadComplete or ApplyDamage, and nothing
/// leaves Die.
/// </summary>
public enum GangsterStateCS
{
Idle = 0, Fighting,Reload, Die,ReadyFight,Hide,FindingPlayer,RandomWalk
}

/// <summary>
/// DoPlay derives the reload clip from the current FIGHTINGCS pose rather than choosing it at
/// random.
/// </summary>
public enum RELOADCS
{
stand_reload,
run_reload,
crouch_reload
}

/// <summary>
/// In these sub-enums each value's name is the clip name sent to playAnimByName, and None means no
/// variant is chosen yet.
/// </summary>
public enum IDLECS
{
None,Idle,Idle1
}
public enum FIGHTINGCS
{
/// <summary>
/// Order matters: random picks use the integer range from shoot or run_shoot through crouch_shoot.
/// </summary>
None,shoot, walk_shoot,run_shoot,crouch_shoot
}
public enum DIECS
{
None,die,die1,die2,die3,die4
}
public enum READYFIGHTCS
{
None ,readyfight, readyfight_1
}
public enum HIDECS
{
None,hide1,hide
}
public enum FINDINGPLAYERCS
{
None,run,walk
}
public enum RANDOMWALKCS
{
None,run,walk
}

public class GangsterCS : MonoBehaviour
{
	private CharacterController cc;

	public GameObject fireEffect; 
	private ParticleSystem fireEffectParticleSystem;
	
	public GangsterStateCS gState;
	public IDLECS gIdle;
	public FIGHTINGCS gFighting;
	private DIECS gDie;
	public RELOADCS gReload;
	public FINDINGPLAYERCS gFindingPlayer;
	public READYFIGHTCS gReadyFight; 
	public HIDECS gHide; 
	public RANDOMWALKCS gRandomWalk;

	/// <summary>
	/// Health starts at 100, and the enemy bar is shown as 1% per point.
	/// </summary>
	private float gBlood = 100.0f;//血量
	public GameObject bfObj;

	/// <summary>
	/// Start overwrites both fields from GameData.terroristsIntelligent.
	/// </summary>
	private float defense = 1f;//防御
	private float attackforce = 3.0f;//攻击力
	private float hitPlayRandom = 0.5f;

	private NavMeshAgent man; 
	private Transform moveTarget = null;
	private Transform hideTarget = null;
	private Transform randomWalkTarget = null;

	public static GameObject[] gangsterPoints;//寻路点
	public static GameObject[] hidePoints;//hide点
	private int rewardCoins;
	
	public static GameObject playerObj;
	/// <summary>
	/// Zero means no timer is running. FindingPlayer and Fighting both use this field, with
	/// TIMELONG as the duration.
	/// </summary>
	private float starTime = 0;//开始某件事的时间
	private float TIMELONG = 10.5f;
	
	private float beginShootTime = 0;
	private float shootTimeInterval = 0.1f;
	
	/// <summary>
	/// ShootGun decrements this count and ReloadComplete refills it from bc.
	/// </summary>
	private float bulletsPerClip = 30.0f;//可射击子弹数量
	private float bc = 30.0f;

	/// <summary>
	/// These are the quotas for each role, and the has* counters count current holders. Hide and
	/// ReadyFight share the hide counter, while FindingPlayer and Reload stay counted as fighting.
	/// </summary>
	public static int fightingGCount;
	public static int randomWalkGCount;
	public static int hideGCount;
	
	public static int hasFightingGCount;
	public static int hasRandomWalkGCount;
	public static int hasHideGCount;

	private float intervalShootingTime;
	/// <summary>
	/// This static aim point is found by the name towardto, and every sight test and turn targets
	/// it.
	/// </summary>
	public static Transform towardPlayer;

	private void setGunProperty2 ()
	{
		// Sets the seconds between shots, fixed for each gangster at 0.1 to 0.25.
		shootTimeInterval = Random.Range(0.1f,0.25f);
	
	}

	void Start ()
	{
		cc = GetComponent<CharacterController>();

		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();

		bulletsPerClip = bc;

		// These arrays are static, so only the first Start fills them and later gangsters reuse
		// them. The tag includes GameData.curMapPos.
		if(gangsterPoints == null)
		{
			gangsterPoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMapPos);
		}
		if(hidePoints == null)
		{
			hidePoints = GameObject.FindGameObjectsWithTag("GangstersHidePoint"+GameData.curMapPos);
		}	
	
		Debug.Log(GameData.curMapPos);
	
		man = GetComponent<NavMeshAgent>();
	
	//随即身体着色
		BfTexture();
		
		// Stats scale with intelligence t, are clamped, and are then randomized below their cap.
		// Example with t = 5: defense 0.25, attack cap 4.75 (so attackforce is 2 to 4.75),
		// hit-chance cap 0.325.
		int t = (int)GameData.terroristsIntelligent;
		float def = 0.3f - t * 0.01f;
		if(def < 0.2f)
			def = 0.2f;
		defense = def;

		// moveFight and moveToMoveFight are static, so each gangster's Start overwrites the values
		// every gangster sees.
		moveFight = t * 0.02f + 0.1f;
		if(moveFight > 0.5f)
			moveFight = 0.5f;
		moveFight  = Random.Range(0.1f,moveFight);
		moveToMoveFight = t * 0.05f + 0.1f ;
		if(moveToMoveFight >= 0.8f)
			moveToMoveFight = 0.8f;
		moveToMoveFight  = Random.Range(0.1f,moveToMoveFight);

		attackforce = t * 0.15f + 4.0f;
		if(attackforce > 45f)
			attackforce = 45f;
		attackforce = Random.Range(2f,attackforce);

		hitPlayRandom = 0.3f + t * 0.005f;
		if(hitPlayRandom > 0.8f)
			hitPlayRandom = 0.8f;
		hitPlayRandom = Random.Range(0.3f,hitPlayRandom);
		
	
		// Lower defense gives a bigger reward. At the 0.2 floor, reached once t exceeds 10, 4 /
		// 0.2 gives 20 coins.
		rewardCoins = (int)(4.0f/defense);
	
		setGunProperty2();
	}
	private float DoPlayTime;

	void Update ()
	{
		// After game over, every living gangster is forced into RandomWalk each frame without
		// touching the role counters.
		if(Player.bGameOver  && gState!=GangsterStateCS.Die)
		{
			gState = GangsterStateCS.RandomWalk;
		
		}
		DoPlay();
		DoAi();
	}
	private float DoNavTime;
	
	public Transform headobj;//用于射线检测角色是否被遮挡的obj
	public Transform gBody;

	private static float moveFight = 0.3f;//移动中开枪的几率
	private static float moveToMoveFight = 0.15f;//移动到移动开枪
	private int findingPlayerCount = 0;//没有找到player的次数
	private Vector3 preGpos; //用于记录一次位置
	public LayerMask layerMask;
	void DoAi()
	{
		// Keeps a waypoint ready for moving fight poses and waypoint chases, choosing a gangster
		// point or a hide point 50/50.
		if(!moveTarget)
		{		
			GameObject obj = null;
			if(Random.value > 0.5f)
			{
				obj = gangsterPoints[Random.Range(0,gangsterPoints.Length)];
			}
			else
			{
				obj = hidePoints[Random.Range(0,hidePoints.Length)];
			}
			if(obj)
			{
				moveTarget = obj.transform;
			}
		}
	
		// Roles fill in the order fighting, random walk, hide. Only the first open quota is
		// considered this frame, even if this gangster cannot take it.
		if(hasFightingGCount < fightingGCount)
		{
			if(gState == GangsterStateCS.Idle || gState == GangsterStateCS.ReadyFight)
			{
				// ReadyFight still holds a hide slot, so moving to Fighting releases it.
				if(gState == GangsterStateCS.ReadyFight)
				{
					hasHideGCount--;
				}
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
			}
		}
		else if(hasRandomWalkGCount < randomWalkGCount)
		{
			if(gState == GangsterStateCS.Idle)
			{
				gState = GangsterStateCS.RandomWalk;
				hasRandomWalkGCount++;
			}
		}
		else if(hasHideGCount < hideGCount)
		{
			if(gState == GangsterStateCS.Idle)
			{
				gState = GangsterStateCS.Hide;
				hasHideGCount++;
			}		
		}
	 		
	
		switch(gState)
		{
		case GangsterStateCS.Idle:
			DoIdleAi();
			break;
		
		case GangsterStateCS.Fighting:
			DoFightingAi();
			break;
		
		case GangsterStateCS.Hide:
			DoHideAi();
			break;
		
		case GangsterStateCS.ReadyFight :
			DoReadyFightAi();
			break;
		case GangsterStateCS.FindingPlayer:
			DoFindingPlayerAi();
			break;
		case GangsterStateCS.RandomWalk:
			DoRandowWalkAi();
			break;
		}
	}


	
	void DoFindingPlayerAi()
	{
		if(!playerObj)
		{
			playerObj = GameObject.Find("_Player");
			
		}
		
		
		// Each search leg lasts 3 to 5 s. When it ends, the waypoint is dropped so DoAi picks a
		// new one next frame.
		if(starTime == 0)
		{
			starTime = Time.time;
			TIMELONG = Random.Range(3f,5f);
		}
		
		
		
		if(Time.time - starTime >= TIMELONG)
		{
			moveTarget = null;
			starTime = 0;
			findingPlayerCount++;
			// preGpos is written every frame, so this compares with the previous frame's position.
			// If the gangster has not moved, it goes back to waypoints with a fresh count.
			if(preGpos.Equals(transform.position))//上次的位置和这一次是一样的位置，说明路被阻塞，此时移动方式改变
			{
				bUseMoveTarget = true;
				moveTarget = null;
				starTime = 0;
				findingPlayerCount =0;
			}
		}
		preGpos = transform.position;
	
		// Once three legs expire with waypoints in use, the chase targets the player's position
		// instead.
		switch(gFindingPlayer)
		{
		case FINDINGPLAYERCS.run:
			if(bUseMoveTarget  && findingPlayerCount < 3)//使用寻路使用moveTarget，否则使用Player作为目标点寻路
			{
				if(moveTarget)
				{
					man.SetDestination(moveTarget.position);
				}
			}
			else
			{
				if(playerObj)
				{
					man.SetDestination(playerObj.transform.position);
				}
			}
			man.speed=3.5f;
			if(FindPlayer())
			{
				// FindingPlayer already holds a fighting slot, so no counter changes. Setting None
				// makes DoPlay pick a fresh pose.
				gState = GangsterStateCS.Fighting ;
				gFighting = FIGHTINGCS.None ;
				findingPlayerCount = 0;
			}
			break;
		
		case FINDINGPLAYERCS.walk:
			if(bUseMoveTarget && findingPlayerCount < 3)//使用寻路使用moveTarget，否则使用Player作为目标点寻路
			{
				if(moveTarget)
				{
					man.SetDestination(moveTarget.position);
				}
			}
			else
			{
				if(playerObj)
				{
					man.SetDestination(playerObj.transform.position);
				}
			}
			man.speed=1.7f;
			if(FindPlayer())
			{
				gState = GangsterStateCS.Fighting ;
				gFighting = FIGHTINGCS.None ;
				findingPlayerCount = 0;
			}
			break;
		}
	
	}
	void DoHideAi()
	{
		if(!hideTarget)
		{
			hideTarget = hidePoints[Random.Range(0,hidePoints.Length)].transform;
		}
		man.SetDestination(hideTarget.position);
		if(gHide == HIDECS.hide1)
		{
			man.speed =3.5f;
		}
		else
		{
			man.speed = 1.7f;
		}
	
		// Arriving within 1 m turns Hide into ReadyFight, which keeps the hide slot.
		if(Vector3.Distance(transform.position,man.destination) < 1.0f)
		{
			gState = GangsterStateCS.ReadyFight ;
			hideTarget = null;
		}
		
		if(FindPlayer())
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward); 
			Vector3 toOther = towardPlayer.position - transform.position;

			// Engages only when the player is in front (positive dot product), and ignores a
			// player behind.
			if (Vector3.Dot (fwd, toOther) > 0.0f)
			{
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
			}
		}
	}
	void DoRandowWalkAi()
	{
		if(!randomWalkTarget)
		{
			GameObject obj = null;
			if(Random.value > 0.5f)
			{
				obj = gangsterPoints[Random.Range(0,gangsterPoints.Length)];
			}
			else
			{
				obj = hidePoints[Random.Range(0,hidePoints.Length)];
			}
			randomWalkTarget = obj.transform;
		}
		man.SetDestination(randomWalkTarget.position);

		if(gRandomWalk == RANDOMWALKCS.run)
		{
			man.speed =3.5f;
		}
		else
		{
			man.speed = 1.7f;
		}
		
		// Reaching a point clears the target so the next frame picks another, which means random
		// walking never ends by itself.
		if(Vector3.Distance(transform.position,man.destination) < 1.0f)
		{
			randomWalkTarget = null;
		}
		
		// This check keeps wanderers from re-engaging after game over, since Update forces
		// RandomWalk then.
		if(!Player.bGameOver && FindPlayer())
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward); 
			Vector3 toOther = towardPlayer.position - transform.position;
			if (Vector3.Dot (fwd, toOther) > 0.0f)
			{
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasRandomWalkGCount--;
			}
		}
	
	}

	void DoReadyFightAi()
	{

		man.Stop();
		if(FindPlayer())
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward); 
			Vector3 toOther = towardPlayer.position - transform.position;

			if (Vector3.Dot (fwd, toOther) > 0.0f)
			{
			
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
		
			}
		}
	}
	bool bUseMoveTarget = true;
	void DoFightingAi()
	{
		switch(gFighting)
		{
		case FIGHTINGCS.walk_shoot:
		case FIGHTINGCS.run_shoot:
			man.SetDestination(moveTarget.position);
			if(gFighting == FIGHTINGCS.walk_shoot)
			{
				man.speed = 1.8f;
			}
			else
			{
				man.speed=3.5f;
			}
			if(Distance2Pos(transform.position,man.destination) < 1.0f)
			{
				// Random.Range with ints excludes the upper bound, so this yields run_shoot or
				// crouch_shoot. run_shoot heads for a new waypoint, while crouch_shoot holds for
				// the 5.1 to 10.1 s set here.
				gFighting = (FIGHTINGCS)Random.Range((int)FIGHTINGCS.run_shoot,(int)FIGHTINGCS.crouch_shoot+1);
			
				moveTarget = null;
				starTime = Time.time;
				TIMELONG = Random.Range(5.1f,10.1f);
			}
			break;
		
		default:
			// Stationary poses hold for 5.5 to 10.5 s. Then None lets DoPlay roll a new pose,
			// which may be a moving one.
			man.Stop();
			
			
			if(starTime == 0)
			{
				starTime = Time.time;
				TIMELONG = Random.Range(5.5f,10.5f);
			}
			
			
			
			if(Time.time - starTime >= TIMELONG)
			{
				
				gFighting = FIGHTINGCS.None;
				starTime = 0;
			}
			break;
		}
	
		TowardPlayerQuick();

	
		// FindPlayer2 switches to FindingPlayer when the view is blocked. A shot is tried only
		// when TowardPlayer reports the turn has settled.
		if(FindPlayer2())
		{
			if(!TowardPlayer())//只有在对准的情况下才可以射击
			{
				ShootGun();
			}
		}
	}

	void DoIdleAi()
	{
		if(FindPlayer())
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward); 
			Vector3 toOther = towardPlayer.position - transform.position;

			if (Vector3.Dot (fwd, toOther) > 0.0f)
			{
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
			
			}
			else
			{
				// A player seen from behind gets a 50/50 response: an r of 5 to 9 fights, and 0 to
				// 4 hides.
				int r = Random.Range(0,10);
				
				if(r >= 5)
				{
					gState = GangsterStateCS.Fighting;
					hasFightingGCount++;
				}
				else
				{
					gState = GangsterStateCS.Hide;
					hasHideGCount++;
				
				}
 			}
		}
	}

	/// <summary>
	/// Picks a random variant only while the sub-state is None, so a chosen pose persists until
	/// code resets it to None.
	/// </summary>
	void DoPlay()//选中动画，根据当前状态
	{
		switch (gState)
		{
		case GangsterStateCS.Idle:
			if(gIdle == IDLECS.None)
			{
				gIdle = (IDLECS)Random.Range((int)IDLECS.Idle,(int)IDLECS.Idle1+1);
			}
						
			PlayIdle();
			break;
		
		case GangsterStateCS.Fighting:
			if(gFighting == FIGHTINGCS.None)
			{
				gFighting = (FIGHTINGCS)Random.Range((int)FIGHTINGCS.shoot,(int)FIGHTINGCS.crouch_shoot+1);
			}
		
			PlayFight();
		
			break;
			
		case GangsterStateCS.Reload:
			// Moving poses map to run_reload, crouch_shoot to crouch_reload, and everything else
			// to stand_reload.
			switch(gFighting)
			{
				case FIGHTINGCS.run_shoot:
				case FIGHTINGCS.walk_shoot:
					gReload = RELOADCS.run_reload;
					break;
				case FIGHTINGCS.shoot:
					gReload = RELOADCS.stand_reload;
					break;
				case FIGHTINGCS.crouch_shoot:
					gReload = RELOADCS.crouch_reload;
					break;
				default:
					gReload = RELOADCS.stand_reload;
					break;
			}
			PlayReload();
			break;
			
		case GangsterStateCS.Die:
			// The death clip is chosen and sent once, and nothing is sent after that.
			if(gDie == DIECS.None)
			{
				gDie = (DIECS)Random.Range((int)DIECS.die,(int)DIECS.die4+1);
				PlayDie2();
				
			}
			break;
		case GangsterStateCS.ReadyFight:
			if(gReadyFight == READYFIGHTCS.None)
			{
				gReadyFight = (READYFIGHTCS)Random.Range((int)READYFIGHTCS.readyfight,(int)READYFIGHTCS.readyfight_1+1);
			}
			PlayReadyFight();
			break;
		case GangsterStateCS.Hide:
			if(gHide == HIDECS.None)
			{
				gHide = (HIDECS)Random.Range((int)HIDECS.hide1,(int)HIDECS.hide+1);
			}
			PlayHide();
			break;
		case GangsterStateCS.FindingPlayer:
			if(gFindingPlayer == FINDINGPLAYERCS.None)
			{
				gFindingPlayer = (FINDINGPLAYERCS)Random.Range((int)FINDINGPLAYERCS.run,(int)FINDINGPLAYERCS.walk+1);
			}
			PlayFindPlayer();
			break;
		case GangsterStateCS.RandomWalk:
			if(gRandomWalk == RANDOMWALKCS.None)
			{
				gRandomWalk = (RANDOMWALKCS)Random.Range((int)RANDOMWALKCS.run,(int)RANDOMWALKCS.walk+1);
			}
			PlayRandomWalk();
			break;
		}
	}
	/// <summary>
	/// Each Play method skips sending when the clip name is unchanged. The check compares names
	/// only, so RandomWalk run after FindingPlayer run does not restart the clip.
	/// </summary>
	string prePlayAnimName = string.Empty;//避免动输入的动画重置
	void PlayIdle()
	{
		if(prePlayAnimName.Equals(string.Empty + gIdle))
		{
		
			return;
		}
		prePlayAnimName = string.Empty + gIdle;
		if(gIdle != IDLECS.None)
		{
			// The message goes to this GameObject's components, and nothing happens if none of
			// them has playAnimByName.
			SendMessage("playAnimByName",string.Empty + gIdle,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void PlayFight()
	{
		string strAnimFight = string.Empty + gFighting;
		if(prePlayAnimName.Equals(strAnimFight))
		{
		
			return;
		}
		prePlayAnimName = strAnimFight;
		
		if(gFighting != FIGHTINGCS.None)
		{
		
			SendMessage("playAnimByName",strAnimFight,SendMessageOptions.DontRequireReceiver);
			
		}
	}

	void PlayReadyFight()
	{
		if(prePlayAnimName.Equals(string.Empty + gReadyFight))
		{
			
			return;
		}
		prePlayAnimName = string.Empty + gReadyFight;
		if(gReadyFight != READYFIGHTCS.None)
		{
			SendMessage("playAnimByName",string.Empty + gReadyFight,SendMessageOptions.DontRequireReceiver);
		}
		
	}

	void PlayHide()
	{
	
		if(prePlayAnimName.Equals(string.Empty + gHide))
		{
			return;
		}
		prePlayAnimName = string.Empty + gHide;
		
		if(gHide != HIDECS.None)
		{
			SendMessage("playAnimByName",string.Empty + gHide,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void PlayReload()
	{
		if(prePlayAnimName.Equals(string.Empty + gReload))
		{
			return;
		}
		prePlayAnimName = string.Empty + gReload;
		
		SendMessage("playAnimByName",string.Empty + gReload,SendMessageOptions.DontRequireReceiver);
	}
	
	void PlayDie2()
	{
		if(prePlayAnimName.Equals(string.Empty + gDie))
		{
			return;
		}
		prePlayAnimName = string.Empty + gDie;
		if(gDie != DIECS.None)
		{
			SendMessage("playAnimByName",string.Empty + gDie,SendMessageOptions.DontRequireReceiver);
		}
	}

	void PlayFindPlayer()
	{
	
		if(prePlayAnimName.Equals(string.Empty + gFindingPlayer))
		{
			return;
		}
		
		prePlayAnimName = string.Empty + gFindingPlayer;
		
		if(gFindingPlayer != FINDINGPLAYERCS.None)
		{
			SendMessage("playAnimByName",string.Empty + gFindingPlayer,SendMessageOptions.DontRequireReceiver);
		}
	}

	void PlayRandomWalk()
	{
	
		if(prePlayAnimName.Equals(string.Empty + gRandomWalk))
		{
			return;
		}
		
		prePlayAnimName = string.Empty + gRandomWalk;
		
		if(gRandomWalk != RANDOMWALKCS.None)
		{
			SendMessage("playAnimByName",string.Empty + gRandomWalk,SendMessageOptions.DontRequireReceiver);
		}
	}


	
	void BfTexture()
	{
		// Range(0,3) returns 0, 1 or 2, one value per texture.
		int randomNum = Random.Range(0,3);
		switch(randomNum)
		{
		case 0:
			bfObj.renderer.material.mainTexture = (Texture)Resources.Load("arctic");
			break;
		case 1:
			bfObj.renderer.material.mainTexture = (Texture)Resources.Load("arctic_2");
			break;
		case 2:
			bfObj.renderer.material.mainTexture = (Texture)Resources.Load("arctic_3");
			break;
		default:
			bfObj.renderer.material.mainTexture = (Texture)Resources.Load("arctic");
			break;
		
		}
	}
	float Distance2Pos(Vector3 pos1,Vector3 pos2)
	{
		// The Vector3 parameters are copies, so flattening y leaves the caller's values intact and
		// the result is horizontal distance.
		pos1.y = pos2.y = 0;
		return Vector3.Distance(pos1,pos2);
	}

	void ShootGun()
	{
		// The first call only starts the timer, so the first shot comes one interval later.
		if(beginShootTime == 0)
		{
			beginShootTime = Time.time;
		}
		
		if(Time.time - beginShootTime >= shootTimeInterval)
		{
			// Sight is checked again at firing. If the view is blocked, the timer is not reset, so
			// the next call retries at once.
			if(!FindPlayer())
			{
				return;
			}
		
			fireEffectParticleSystem.Play();
			
			if(!playerObj)
			{
				playerObj = GameObject.Find("_Player");
		
			}
			
			//打中的概率
			if(Random.value <= hitPlayRandom)
			{
				// A hit sends attackforce to the player's ApplyDamage and draws a tracer to the
				// aim point.
				if(playerObj)
				{
					playerObj.SendMessage("ApplyDamage",attackforce,SendMessageOptions.DontRequireReceiver);
				
					Instantiate(GameSniper.gameSniperScript.lineEf,fireEffect.transform.position,Quaternion.LookRotation(-fireEffect.transform.position + towardPlayer.position));
				}
			}
			else
			{
				// A miss aims the tracer at a point up to 2 units off in x and y, and no damage is
				// sent.
				Vector3 playerPos = towardPlayer.position;
				playerPos.y += Random.Range(-2f,2f);
				playerPos.x += Random.Range(-2f,2f);
				Transform b = Instantiate(GameSniper.gameSniperScript.lineEf,fireEffect.transform.position,Quaternion.LookRotation(-fireEffect.transform.position + playerPos))as Transform;
				
				}
			bulletsPerClip--;
			
			beginShootTime = Time.time;
			

			SendMessage("M4a1ShootSound");
		}
		
		// This check runs on every call. At zero the gangster enters Reload, which DoAi does not
		// run, so firing stops until ReloadComplete.
		if(bulletsPerClip <= 0)
		{
			gState = GangsterStateCS.Reload;
			beginShootTime = 0;
			
				SendMessage("M4a1ClipSound");

		}
	}
	
	void TowardPlayerQuick()
	{

		if(!towardPlayer)
		{
			towardPlayer = GameObject.Find("towardto").transform;
		}
		Quaternion rot = Quaternion.LookRotation( towardPlayer.position - transform.position , Vector3.up );
		
		Vector3 tempEu;
		tempEu = transform.rotation.eulerAngles;
		// deltaTime * 180 reaches 1 once deltaTime is at least 1/180 s, and Slerp clamps t, so at
		// such frame rates the turn is instant.
		transform.rotation = Quaternion.Slerp( transform.rotation , rot , Time.deltaTime * 180);
		
		Vector3 tempEu2;
		tempEu2 = transform.eulerAngles;
		// Zeroing pitch and roll keeps the body upright, turning only around y even when the aim
		// point is higher or lower.
		tempEu2.x = tempEu2.z = 0;
		transform .eulerAngles = tempEu2;
	}
	
	bool TowardPlayer()//转向指定方向
	{
	
		if(!towardPlayer)
		{
			towardPlayer = GameObject.Find("towardto").transform;
		}
		Quaternion rot = Quaternion.LookRotation( towardPlayer.position - transform.position , Vector3.up );

		Vector3 tempEu,tempEu2;
		tempEu = transform.rotation.eulerAngles;
		transform.rotation = Quaternion.Slerp( transform.rotation , rot , Time.deltaTime * 5);
		
		// This is the yaw change for this frame. Above 0.2 degrees the turn counts as unfinished
		// and the caller holds fire.
		Vector3 dir = tempEu - transform.rotation.eulerAngles;
		
		tempEu2 = transform.eulerAngles;
		tempEu2.x = tempEu2.z = 0;
		transform .eulerAngles = tempEu2;
	
		if(Mathf.Abs(dir.y) > 0.2f)
		{
			return true;
		}
		return false;
	
	}

	
	bool FindPlayer2()//射线检测
	{
		
		if(!towardPlayer)
		{
			towardPlayer = GameObject.Find("towardto").transform;
		}
		Vector3 posToPlayer = towardPlayer.position;
		RaycastHit hit;

		// The view is blocked only if the first collider on layerMask between headobj and the aim
		// point is not named _Player. No hit counts as a clear view.
		if(Physics.Linecast (headobj.position,posToPlayer,out hit,layerMask))
		{

			if(hit.collider.gameObject.name != "_Player" )
			{ 
				
				gState = GangsterStateCS.FindingPlayer;
				// On maps other than 3 the chase targets the player directly. On map 3 it does so
				// when a roll of 1 to 99 is at most terroristsIntelligent + 50; for example,
				// intelligence 10 passes on 60 of 99 rolls.
				if(GameData.curMapPos != 3){
					bUseMoveTarget = false;
				}else if(Random.Range(1,100) <= GameData.terroristsIntelligent + 50){
					bUseMoveTarget = false;
				}else{
					bUseMoveTarget = true;
				}
	
				return false;
			}
			else
			{
				
				return true;
			}
		}
		else
		{
			
			return true;
		}
		
	}
	/// <summary>
	/// Runs the same test as FindPlayer2 without changing state. It is used for engaging and for
	/// the final check before firing.
	/// </summary>
	bool FindPlayer()//射线检测
	{
		
		if(!towardPlayer)
		{
			towardPlayer = GameObject.Find("towardto").transform;
		}
		Vector3 posToPlayer = towardPlayer.position;
		RaycastHit hit;
		
		if(Physics.Linecast (headobj.position,posToPlayer,out hit,layerMask))
		{
			
			if(hit.collider.gameObject.name != "_Player" )
			{ 
				return false;
			}
			else
			{
				
				return true;
			}
		}
		else
		{
			
			return true;
		}
		
	}
	
	/// <summary>
	/// The fighting slot was kept through Reload, so no counter changes here.
	/// </summary>
	void ReloadComplete()
	{
		
		if(gState != GangsterStateCS.Die)
		{
			bulletsPerClip = bc;
			gState = GangsterStateCS.Fighting;
		}
	}
	
	public void ApplyDamage (bool bHitHead)
	{
		if(gState != GangsterStateCS.Die)
		{
			// Being hit forces Fighting. The old role's slot is released, and a fighting slot is
			// taken unless the state was FindingPlayer or Reload, which already hold one.
			if(gState != GangsterStateCS.Fighting)
			{
				if(gState == GangsterStateCS.Hide || gState == GangsterStateCS.ReadyFight)
				{
					hasHideGCount--;
				}
				else if(gState == GangsterStateCS.RandomWalk)
				{
					hasRandomWalkGCount--;
				}
				if(gState != GangsterStateCS.FindingPlayer && gState != GangsterStateCS.Reload)
				{
					hasFightingGCount++;
				}
				gState = GangsterStateCS.Fighting;
			}

			Killed(bHitHead);
		}
	}

	public void Killed(bool bHitHead)
	{
	
		//显示blood
		
		if(bHitHead)
		{
			// Damage is the selected gun's attack power times defense, doubled on a head hit. For
			// example, power 100 with defense 0.25 takes 25 per body hit, so four body hits or two
			// head hits kill.
			gBlood = gBlood - 2f * GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
		}
		else
		{
			gBlood = gBlood - GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
		}
		
		
		if(gBlood > 0)
		{
			EnemyBlood.enemyBloodScript.showEnemyBlood(0.01f * gBlood);
			GameSoundController2.gameSoundController2Script.PlayHit();
		}
		else
		{
			
			GameData.kills ++;

			gBlood = 0;
			if(bHitHead)
			{
				// The cast truncates, so 16 coins becomes (int)20.8 = 20.
				rewardCoins = (int)(1.3f * rewardCoins);
				EnemyBlood.enemyBloodScript.showKillEnemyMsg("Headshot! +"+rewardCoins+" coins");
				GameSoundController2.gameSoundController2Script.PlayNiceSound();
			}
			else
			{
				EnemyBlood.enemyBloodScript.showKillEnemyMsg("+"+rewardCoins+" coins");
			}
		
			EnemyBlood.enemyBloodScript.showEnemyBlood(0);
			GameSoundController.gameSoundControllerScript.MoneyTakeSound();
			GameData.saveCoinCount(GameData.coinCount + rewardCoins);
			GameData.rewardCoins += rewardCoins;
			GameData.getScore += rewardCoins * 2;
			// Retagging keeps this body out of the Gangsters lookup below, so the last kill of a
			// wave finds an empty array.
			gameObject.tag = "GangstersDeath";
			man.Stop();
			
			GameData.gCountKilled_DefaultMode++;
			
			// ApplyDamage sets Fighting before calling this, so on that path the fighting slot is
			// always released.
			if(gState == GangsterStateCS.Fighting || gState == GangsterStateCS.Reload)
			{
				hasFightingGCount --;
			}
			
			gState = GangsterStateCS.Die;
			
			Destroy(GetComponent("NavMeshAgent"));
			
			
			GameSoundController.gameSoundControllerScript.PlayGDie();
			GameObject[] arr = GameObject.FindGameObjectsWithTag("Gangsters");
			// At wave end, enough total kills loads the next level 1 s later through Invoke.
			// Otherwise a new wave is made.
			if(arr.Length == 0)
			{
				if(GameData.gCountKilled_DefaultMode >= GameData.needKillCount)
				{
					//下一波
					Invoke("MakeNextLevel",1.0f);
				}
				else
				{
					
					GangsterManagerS.gangsterManagerSScript.makeGangstersWaveDefaultMode();//生产下一个波浪
				}
			}
		}
	}
	
	void MakeNextLevel()
	{
		
		GangsterManagerS.gangsterManagerSScript.makeGangstersLevel();
	}
	
	/// <summary>
	/// Clears only the current role counters. The quotas, waypoint arrays and aim point keep their
	/// values.
	/// </summary>
	public static void ResetGangster()
	{
		hasFightingGCount = 0;
		hasHideGCount = 0;
		hasRandomWalkGCount = 0;
	}
}
