/*
 * Drives an enemy through two steps each frame: DoPlay picks a random sub-animation for the
 * current ZombieState and sends its name, and DoAi chooses and carries out the state. Each enemy
 * counts itself into shared GangsterCS quotas for fighting, hiding and random walking, and DoAi
 * promotes Idle and ReadyFight enemies to Fighting only while the fight count is below its quota.
 * Sight tests run a Linecast from headobj to a shared transform found as "towardto". ApplyDamage
 * and Killed handle hits, rewards, death, and starting the next wave or level once no
 * Gangsters-tagged enemy remains.
 */
using UnityEngine;

/// <summary>
/// ReadyFight is an enemy waiting at a reached hide point; FindingPlayer is a chase started when a
/// fighting enemy loses its close line to the player.
/// </summary>
public enum ZombieState
{
	Idle = 0, Fighting, Die, ReadyFight, Hide, FindingPlayer, RandomWalk
}

/// <summary>
/// In each sub-animation enum the names other than None are sent as clip names through their string
/// form; None means nothing chosen yet, and DoPlay draws from value 1 upward.
/// </summary>
public enum IDLEZB
{
	None, idle
}
public enum FIGHTINGZB
{
	None, attack
}
public enum DIEZB
{
	None, death, death1, death2
}
public enum READYFIGHTZB
{
	None, idle
}
public enum HIDEZB
{
	None, run, walk
}
public enum FINDINGPLAYERZB
{
	None, run, walk
}
public enum RANDOMWALKZB
{
	None, run, walk
}


public class Zombie : MonoBehaviour {
	private CharacterController cc;
	
	public ZombieState zState;
	
	public IDLEZB zIdle;
	
	public FIGHTINGZB zFighting;
	
	private DIEZB zDie;
	
	public FINDINGPLAYERZB zFindingPlayer;
	
	public READYFIGHTZB zReadyFight;
	
	public HIDEZB zHide;

    public RANDOMWALKZB zRandomWalk;
	
	private NavMeshAgent man;
	
	private Transform moveTarget;
	
	private Transform hideTarget;

    private Transform randomWalkTarget;
	
	/// <summary>
	/// Health out of 100; showEnemyBlood receives it as a 0-1 fraction.
	/// </summary>
	private float zBlood = 100;
	
	private int rewardCoins;

	private float defense = 1f;
	
	private float attackforce = 3;
	
	private float starTime;
	
	private float beginShootTime;
	
	//AI需要的变量
	private float DoPlayTime;
	
	private float DoNavTime;
	
	public Transform headobj;
	
	private float intervalShootingTime;
	
	/// <summary>
	/// Seconds before a chase leg ends and its move target is dropped; re-rolled between 3 and 10
	/// at each new leg.
	/// </summary>
	private float TIMELONG = 10.5f;
	
	/// <summary>
	/// Chase legs finished; after 3 running or 2 walking legs the enemy heads straight for the
	/// player.
	/// </summary>
	private int findingPlayerCount;
	
	private float shootTimeInterval = 1;
	
	private float hitPlayRandom = 0.5f;
	
	public LayerMask layerMask;
	
	/// <summary>
	/// When true, early chase legs head for a patrol or hide point instead of the player.
	/// </summary>
	private bool bUseMoveTarget = true;
	
	/// <summary>
	/// Last animation name sent, so each Play method sends a name only when it changes.
	/// </summary>
	private string prePlayAnimName=string.Empty;
	
	void  Start (){
		cc=GetComponent<CharacterController>();
		
		// The point lists are static and filled by the first enemy to start, using tags numbered
		// by map; DoAi indexes them, so they must not be empty.
		if(GangsterCS.gangsterPoints==null){
			GangsterCS.gangsterPoints=GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMapPos);
		}
		
		if(GangsterCS.hidePoints==null){
			GangsterCS.hidePoints=GameObject.FindGameObjectsWithTag("GangstersHidePoint"+GameData.curMapPos);
		}
		
		man=GetComponent<NavMeshAgent>();
		
		//根据敌人等级来设置防御系数
		int lv=(int)GameData.terroristsIntelligent;
		
		// Defense multiplies incoming damage: level 0 gives 0.3, falling 0.01 per level to the
		// floor of 0.2 from level 10.
		float rDefnse=0.3f-lv*1e-2f;
		
		if(rDefnse<0.2f){
			rDefnse=0.2f;
		}
		
		defense=rDefnse;
		
		//根据敌人等级来设置攻击力
		attackforce=3.0f*(lv*0.15f+4);
		
		// Attack is 12 at level 0 (3*4) and rises 0.45 per level; the cap of 45 applies from level
		// 74.
		if(attackforce>45){
			attackforce=45;
		}
		
		// The bound reaches its 0.8 cap at level 100, and a value is then drawn between 0.45 and
		// that bound.
		hitPlayRandom=0.3f+lv*0.005f;
		
		if(hitPlayRandom>0.8f){
			hitPlayRandom=0.8f;
		}
		
		hitPlayRandom=Random.Range(0.45f,hitPlayRandom);
		
		// Tougher enemies pay more: 4/0.3 gives 13 coins, 4/0.2 gives 20.
		rewardCoins= (int)(4/defense);
	}
	
	void  Update (){
		// After game over every living enemy is forced into RandomWalk each frame, which also ends
		// any fighting.
		if(Player.bGameOver==true&&zState!=ZombieState.Die){
			zState=ZombieState.RandomWalk;
		}
		
		// Animation is chosen from the state before DoAi changes it, so a new state's clip starts
		// on the next frame.
		DoPlay();
		
		DoAi();
	}
	
	void  DoAi (){
		// Picks a shared patrol or hide point with even odds as the chase destination; a finished
		// chase leg clears it so a new one is picked here.
		if(!moveTarget){
			GameObject tg;
			if(Random.value>0.5f){
				tg=GangsterCS.gangsterPoints[Random.Range(0,GangsterCS.gangsterPoints.Length)];
			}else{
				tg=GangsterCS.hidePoints[Random.Range(0,GangsterCS.hidePoints.Length)];
			}
			
			if(tg){
				moveTarget=tg.transform;
			}
		}
		
		
		// Promotion to Fighting comes first; only when the fight quota is full do Idle enemies
		// fill the random-walk quota and then the hide quota. A ReadyFight enemy leaving its hide
		// frees a hide slot.
		if(GangsterCS.hasFightingGCount<GangsterCS.fightingGCount){
			if(zState==ZombieState.Idle||zState==ZombieState.ReadyFight){
				if(zState==ZombieState.ReadyFight){
					GangsterCS.hasHideGCount--;
				}
				zState=ZombieState.Fighting;
				
				GangsterCS.hasFightingGCount++;
			}
		}else if(GangsterCS.hasRandomWalkGCount<GangsterCS.randomWalkGCount&&zState==ZombieState.Idle){
            zState = ZombieState.RandomWalk;

            GangsterCS.hasRandomWalkGCount++;
        }else if(GangsterCS.hasHideGCount<GangsterCS.hideGCount&&zState==ZombieState.Idle){
			zState=ZombieState.Hide;
			
			GangsterCS.hasHideGCount++;
		}
		
		switch(zState){
			case ZombieState.Idle:
				DoIdleAi();
			break;
			case ZombieState.Fighting:
				DoFightingAi();
			break;
			case ZombieState.Hide:
				DoHideAi();
			break;
			case ZombieState.ReadyFight:
				DoReadyFightAi();
			break;
			case ZombieState.FindingPlayer:
				DoFindingPlayerAi();
			break;
            case ZombieState.RandomWalk:
				DoRandowWalkAi();
			break;
		}
	}
	
	void DoFindingPlayerAi(){
		if(!GangsterCS.playerObj){
			GangsterCS.playerObj=GameObject.Find("_Player");
		}
		
		// starTime 0 marks that no leg is running; starting one also rolls its length.
		if(starTime==0){
			starTime=Time.time;
			
			TIMELONG = Random.Range(3f, 10f);
		}
		
		// Ending a leg forgets the target so DoAi picks a new point, and resets the sub-state so
		// DoPlay re-rolls run or walk.
		if(Time.time-starTime>=TIMELONG){
			moveTarget=null;
			
			starTime=0;
			
			findingPlayerCount++;
			
			zFindingPlayer=FINDINGPLAYERZB.None;
		}
		
		switch(zFindingPlayer){
			case FINDINGPLAYERZB.run:
				// Runners follow points for 3 legs and walkers for 2, then chase the player's
				// position; bUseMoveTarget false skips the points entirely.
				if(bUseMoveTarget==true&&findingPlayerCount<3){
					if(moveTarget){
						man.SetDestination(moveTarget.position);
					}
				}else{
					if(GangsterCS.playerObj){
						man.SetDestination(GangsterCS.playerObj.transform.position);
					}
				}
					
				man.speed=3.5f;
				
				// FindPlayer is true only with a clear line and the player within 1.5 units, so
				// the chase ends at close range.
				if(FindPlayer()){
					zState=ZombieState.Fighting;
					
					zFighting=  FIGHTINGZB.None;
					
					findingPlayerCount=0;
					
					starTime=0;
				}
			break;
			case FINDINGPLAYERZB.walk:
				if(bUseMoveTarget==true&&findingPlayerCount<2){
					if(moveTarget){
						man.SetDestination(moveTarget.position);
					}
				}else{
					if(GangsterCS.playerObj){
						man.SetDestination(GangsterCS.playerObj.transform.position);
					}
				}
				
				man.speed=1.7f;
				
				if(FindPlayer()){
					zState=ZombieState.Fighting;
					
					zFighting=  FIGHTINGZB.None;
					
					findingPlayerCount=0;
					
					starTime=0;
				}
			break;
		}
	}
	
	void  DoHideAi (){
		if(!hideTarget){
			hideTarget=GangsterCS.hidePoints[Random.Range(0,GangsterCS.hidePoints.Length)].transform;
		}
		
		man.SetDestination(hideTarget.position);
		
		if(zHide==HIDEZB.run){
			man.speed=3.5f;	
		}else{
			man.speed=1.7f;	
		}
		
		// Within 1.6 units of the destination the enemy waits in ReadyFight and forgets the point,
		// so the next hide picks a new one.
		if(Vector3.Distance(transform.position,man.destination)<1.6f){
			zState=ZombieState.ReadyFight;
			
			hideTarget=null;
		}
		// Seeing the player overrides arrival in the same frame and moves this enemy from the hide
		// quota to the fight quota.
		if(bSeePlayer()==true){
			zState=ZombieState.Fighting;
			
			GangsterCS.hasFightingGCount++;
			GangsterCS.hasHideGCount--;
		}
	}
    void DoRandowWalkAi() {
		
        if (!randomWalkTarget) {
            GameObject tg;
            if (Random.value > 0.5f) {
                tg = GangsterCS.gangsterPoints[Random.Range(0, GangsterCS.gangsterPoints.Length)];
            } else {
                tg = GangsterCS.hidePoints[Random.Range(0, GangsterCS.hidePoints.Length)];
            }

            randomWalkTarget = tg.transform;
        }

        man.SetDestination(randomWalkTarget.position);

        if (zRandomWalk == RANDOMWALKZB.run) {
            man.speed = 3.5f;
        } else {
            man.speed = 1.7f;
        }

        // Reaching the point only clears it, so the next frame picks another and wandering
        // continues until the player is seen.
        if (Vector3.Distance(transform.position, man.destination) < 1.6f) {
            randomWalkTarget = null;
        }
        // After game over the enemy keeps wandering even when it sees the player.
        if (!Player.bGameOver && bSeePlayer() == true) {
            zState = ZombieState.Fighting;

            GangsterCS.hasFightingGCount++;
            GangsterCS.hasRandomWalkGCount--;
        }
    }
	
	
	void  DoReadyFightAi (){
		// Holds position until the player comes into view.
		man.Stop();
		
		if(bSeePlayer()==true){
			zState=ZombieState.Fighting;
			
			GangsterCS.hasFightingGCount++;
			GangsterCS.hasHideGCount--;
		}
	}
	
	void  DoFightingAi (){
		// FindPlayer2 is true only with a clear line and the player within 1.5 units, and
		// otherwise has already switched to FindingPlayer; a shot is tried only when TowardPlayer
		// returns false.
		if(FindPlayer2()==true){
			if(TowardPlayer()==false){
				ShootGun();
			}
		}
	}
	
	void  DoIdleAi (){
		if(FindPlayer()==true){
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			
			Vector3 towardPlayerVector=GangsterCS.towardPlayer.position-transform.position;
			
			// A positive dot product means the player is in front, and the enemy always fights;
			// from behind, Range(0,10) at 5 or above fights and below hides, even odds.
			float d=Vector3.Dot(forward, towardPlayerVector);
			
			if(d>0){
				zState=ZombieState.Fighting;
				
				GangsterCS.hasFightingGCount++;
			}else{
				int dictat=Random.Range(0,10);
				
				if(dictat>=5){
					zState=ZombieState.Fighting;
					
					GangsterCS.hasFightingGCount++;
				}else{
					zState=ZombieState.Hide;
					
					GangsterCS.hasHideGCount++;
				}
			}
		}
	}
	
	void  DoPlay (){
		switch(zState){
			case ZombieState.Idle:
				if(zIdle==IDLEZB.None){
					// Int Random.Range excludes the maximum, so (1, 2) always yields the single
					// named value and (1, 3) picks run or walk.
					zIdle=  (IDLEZB)Random.Range(1, 2);
				}
				
				PlayIdle();
			break;
			case ZombieState.Fighting:
				if(zFighting==FIGHTINGZB.None){
					zFighting=  (FIGHTINGZB)Random.Range(1, 2);
				}
				
				PlayFight();
			break;
			
			case ZombieState.Die:
				if(zDie==DIEZB.None){
					// Range(1, 4) picks one of the three death clips; zDie is never reset, so the
					// death clip is sent only once.
					zDie=(DIEZB)Random.Range(1,4);
	
					PlayDie2();
				}
			break;
			case ZombieState.ReadyFight:
				if(zReadyFight==READYFIGHTZB.None){
					zReadyFight=(READYFIGHTZB)Random.Range(1, 2);
				}
				
				PlayReadyFight();
			break;
			case ZombieState.Hide:
				if(zHide==HIDEZB.None){
					zHide=  (HIDEZB)Random.Range(1, 3);
				}
				
				PlayHide();
			break;
			case ZombieState.FindingPlayer:
				// A run sound is requested whenever the player is in view while chasing or
				// wandering; ZombieSound ignores it while another clip is playing.
				if(bSeePlayer()==true){
					SendMessage("ZombieRunSound");
				}
				
				if(zFindingPlayer==FINDINGPLAYERZB.None){
					zFindingPlayer=(FINDINGPLAYERZB)Random.Range(1, 3);
				}
				
				PlayFindPlayer();
			break;
            case ZombieState.RandomWalk:
				if(bSeePlayer()==true){
					SendMessage("ZombieRunSound");
				}
				
				if(zRandomWalk==RANDOMWALKZB.None){
					zRandomWalk=(RANDOMWALKZB)Random.Range(1, 3);
				}
				
				PlayRandomWalk();
			break;
		}
	}
	
	void  PlayIdle (){
		// Skips resending the same clip every frame; a None name is recorded but not sent.
		if(prePlayAnimName.Equals(string.Empty+zIdle)==true){
			return;
		}
		
		prePlayAnimName=string.Empty+zIdle;
		
		if(zIdle!=IDLEZB.None){
			SendMessage("playAnimByName", string.Empty+zIdle,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void  PlayFight (){
		string animName=string.Empty+zFighting;
		
		if(prePlayAnimName.Equals(animName)==true){
			return;
		}
		
		prePlayAnimName=animName;
		
		if(zFighting!=FIGHTINGZB.None){
			SendMessage("playAnimByName", animName,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void  PlayReadyFight (){
		if(prePlayAnimName.Equals(string.Empty+zReadyFight)==true){
			return;
		}
		
		prePlayAnimName=string.Empty+zReadyFight;
		
		if(zReadyFight!=READYFIGHTZB.None){
			SendMessage("playAnimByName", string.Empty+zReadyFight,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void  PlayHide (){
		// prePlayAnimName is shared by all Play methods, so moving between states whose clips
		// share a name, such as run, sends nothing new.
		if(prePlayAnimName.Equals(string.Empty+zHide)==true){
			return;
		}
		
		prePlayAnimName=string.Empty+zHide;
		
		if(zHide!=HIDEZB.None){
			SendMessage("playAnimByName", string.Empty+zHide,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void  PlayDie2 (){
		if(prePlayAnimName.Equals(string.Empty+zDie)==true){
			return;
		}
		
		prePlayAnimName=string.Empty+zDie;
		
		if(zDie!=DIEZB.None){
			SendMessage("playAnimByName", string.Empty+zDie,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void  PlayFindPlayer (){
		if(prePlayAnimName.Equals(string.Empty+zFindingPlayer)==true){
			return;
		}
		
		prePlayAnimName=string.Empty+zFindingPlayer;
		
		if(zFindingPlayer!=FINDINGPLAYERZB.None){
			SendMessage("playAnimByName", string.Empty+zFindingPlayer,SendMessageOptions.DontRequireReceiver);
		}
	}

    void PlayRandomWalk() {
        if (prePlayAnimName.Equals(string.Empty + zRandomWalk) == true) {
            return;
        }

        prePlayAnimName = string.Empty + zRandomWalk;

        if (zRandomWalk != RANDOMWALKZB.None) {
            SendMessage("playAnimByName", string.Empty + zRandomWalk, SendMessageOptions.DontRequireReceiver);
        }
    }


	
	float Distance2Pos(Vector3 pos1,Vector3 pos2){
		// Flattens both points to one height, giving horizontal distance; the caller's vectors are
		// untouched because Vector3 is a struct passed by value.
		pos1.y=pos2.y=0;
		
		return Vector3.Distance(pos1,pos2);
	}
	
	void  ShootGun (){
		// The first call only starts the clock, so the first hit lands one shootTimeInterval (1 s)
		// later.
		if(beginShootTime==0){
			beginShootTime=Time.time;
		}
		
		if((Time.time-beginShootTime)>=shootTimeInterval){
			if(!GangsterCS.playerObj){
				GangsterCS.playerObj=GameObject.Find("_Player");
			}
			
			if(GangsterCS.playerObj){
				// Each hit deals attackforce, for example 12 at level 0.
				GangsterCS.playerObj.SendMessage("ApplyDamage",attackforce,SendMessageOptions.DontRequireReceiver);	
			}
			
			beginShootTime=Time.time;
			
			SendMessage("ZombieAttackSound");
		}
	}
	
	bool TowardPlayer(){
		if(!GangsterCS.towardPlayer){
			GangsterCS.towardPlayer=GameObject.Find("towardto").transform;
		}
		
		Quaternion directionQ= Quaternion.LookRotation(GangsterCS.towardPlayer.position-transform.position, Vector3.up);

		Vector3 rotateAngle=transform.rotation.eulerAngles;

		// Turns a fraction of the way toward the target each frame: 5 * deltaTime, about 8% at 60
		// fps.
		transform.rotation = Quaternion.Slerp(transform.rotation,directionQ, Time.deltaTime*5);

		// rotateAngle.y is this frame's yaw change; above 0.1 degrees the enemy is still turning
		// and returns false, allowing a shot, at most once per 0.8 s, and true to block shots in
		// between.
		rotateAngle-=transform.rotation.eulerAngles;

		if(Mathf.Abs(rotateAngle.y)>0.1f){
			if(Time.time-intervalShootingTime>0.8f){
				intervalShootingTime=Time.time;
				
				return false;
			}else{
				return true;
			}
		}else{
			return false;
		}
	}
	
	bool FindPlayer2(){
		if(!GangsterCS.towardPlayer){
			GangsterCS.towardPlayer=GameObject.Find("towardto").transform;
		}
		
		Vector3 end=GangsterCS.towardPlayer.position;
		
		RaycastHit hit;
		
		//这里发射的射线应该是头的位置
		if(!Physics.Linecast(headobj.position , end, out hit,layerMask)){
			// With a clear line the enemy keeps fighting only within 1.5 units of the player;
			// farther away, or with the view blocked, it starts a fresh chase.
			if(GangsterCS.playerObj&&Vector3.Distance(transform.position,GangsterCS.playerObj.transform.position)<1.5f){
				return true;
			}
			
			
			zState=ZombieState.FindingPlayer;
			
			zFindingPlayer=FINDINGPLAYERZB.None;
			
			// Off map 3 the chase always goes straight for the player; on map 3 Range(1,100)
			// yields 1-99, so it does so with odds of terroristsIntelligent + 50 in 99.
			if(GameData.curMapPos!=3){
				bUseMoveTarget=false;
			}else{
				if(Random.Range(1,100)<=GameData.terroristsIntelligent+50){
					bUseMoveTarget=false;
				}else{
					bUseMoveTarget=true;
				}
			}
			
			return false;
		}else{
			zState=ZombieState.FindingPlayer;
			
			zFindingPlayer=FINDINGPLAYERZB.None;
			
			if(GameData.curMapPos!=3){
				bUseMoveTarget=false;
			}else{
				if(Random.Range(1,100)<=GameData.terroristsIntelligent+50){
					bUseMoveTarget=false;
				}else{
					bUseMoveTarget=true;
				}
			}
			
			return false;
		}
	}
	
	bool FindPlayer(){
		if(!GangsterCS.towardPlayer){
			GangsterCS.towardPlayer=GameObject.Find("towardto").transform;
		}
		
		Vector3 end=GangsterCS.towardPlayer.position;
		
		RaycastHit hit;
		
		//这里发射的射线应该是头的位置
		if(Physics.Linecast(headobj.position , end, out hit,layerMask)){
			return false;
		}else{
			if(GangsterCS.playerObj&&Vector3.Distance(transform.position,GangsterCS.playerObj.transform.position)<1.5f){
				return true;
			}
			
			return false;
		}
	}
	
	//敌人是否能看到玩家
	public bool bSeePlayer(){
        if (!GangsterCS.towardPlayer)
        {
            GangsterCS.towardPlayer = GameObject.Find("towardto").transform;
        }
        
        Vector3 end = GangsterCS.towardPlayer.position;

        RaycastHit hit;
		
		//这里发射的射线应该是头的位置
		if(Physics.Linecast(headobj.position , end, out hit,layerMask)){
			return false;
		}else{
			// Sight also needs the target in the front half-space: a positive dot means under 90
			// degrees from forward, with no distance limit.
			Vector3 forward = transform.TransformDirection(Vector3.forward);
				
			Vector3 towardPlayerVector=GangsterCS.towardPlayer.position-transform.position;
				
			float d=Vector3.Dot(forward, towardPlayerVector);
				
			if(d>0f){
				return true;
			}
			
			return false;
		}
	}
	
	public void  ApplyDamage (bool bHitHead){
		// A hit on an enemy that is not fighting moves it out of its hide or walk quota into
		// Fighting; FindingPlayer enemies are not counted again because FindPlayer2 kept their
		// fight slot.
		if(!(zState==ZombieState.Die)){
			if(zState!=ZombieState.Fighting){
				if(zState==ZombieState.Hide||zState==ZombieState.ReadyFight){
					GangsterCS.hasHideGCount--;
				}else if(zState==ZombieState.RandomWalk){
					GangsterCS.hasRandomWalkGCount--;
				}
				if(zState!=ZombieState.FindingPlayer){
					GangsterCS.hasFightingGCount++;
				}
				zState=ZombieState.Fighting;
			}
			
			Killed(bHitHead);
		}
	}
	
	public void  Killed (bool bHitHead){
		if(bHitHead){
			// Damage is the selected gun's power times defense, doubled for a head hit: power 100
			// at defense 0.3 deals 30, or 60 to the head.
			zBlood=zBlood-GameData.gunsAttackPower[GameData.curSelectedGun]*2*defense;
		}else{
			zBlood=zBlood-GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}
		
		// Still alive: health is shown as a fraction, 70 giving 0.7.
		if(zBlood>0){
			EnemyBlood.enemyBloodScript.showEnemyBlood(0.01f*zBlood);
			
			SendMessage("ZombieHitSound");//zombie hited sound
			return;
		}else{
			GameData.kills++;
			
			zBlood=0;
			
			if(bHitHead){
				// Headshots scale the reward by 1.3 and truncate, so 13 becomes 16.
				rewardCoins=(int)(1.3f*rewardCoins);
				EnemyBlood.enemyBloodScript.showKillEnemyMsg("Headshot! +"+rewardCoins+" coins");
				
				GameSoundController2.gameSoundController2Script.PlayNiceSound();
			}else{
				EnemyBlood.enemyBloodScript.showKillEnemyMsg("+"+rewardCoins+" coins");
			}
			
			EnemyBlood.enemyBloodScript.showEnemyBlood(0);
			
			GameSoundController.gameSoundControllerScript.MoneyTakeSound();
		
			// Coins are saved at once; the score gains twice the reward.
			GameData.saveCoinCount(GameData.coinCount+rewardCoins);
			 
			GameData.rewardCoins+=rewardCoins;
		
			GameData.getScore+=rewardCoins*2;
			
			// Retagging drops this body from the Gangsters search below and from Bomb's blast
			// targets.
			gameObject.tag="GangstersDeath";
			
			man.Stop();
			
			GameData.gCountKilled_DefaultMode++;
			
			// Frees a fight slot only when dying in Fighting; ApplyDamage always sets Fighting
			// before it calls Killed.
			if(zState==ZombieState.Fighting){
				GangsterCS.hasFightingGCount--;
			}
			
			zState=ZombieState.Die;

			Destroy(GetComponent("NavMeshAgent"));

			SendMessage("ZombieDieSound");
			
			GameObject[] gangstersObjs=GameObject.FindGameObjectsWithTag("Gangsters");
			
			// When no Gangsters-tagged enemy remains, enough kills start the next level after 1
			// second; otherwise a new wave spawns.
			if(gangstersObjs.Length==0){
				if(GameData.gCountKilled_DefaultMode>=GameData.needKillCount){
					Invoke("MakeNextLevel",1);
				}else{
					GangsterManagerS.gangsterManagerSScript.makeGangstersWaveDefaultMode();
				}
			}
		}
	}
	
	void  MakeNextLevel (){
		GangsterManagerS.gangsterManagerSScript.makeGangstersLevel();
	}
}
