/*
 * Drives the spider enemy's state machine each frame on top of EnemyController. The boss branch
 * cycles through summoning four bombers, a two-part second skill, a timed laugh, running and
 * attacking. On death it slows time, points the camera at the boss, shows a warning, then blasts
 * the player if close. The normal branch chases the player, switches to a warning run within 4
 * units, self-destructs within 1 unit and explodes on death. Cooldowns and death timers are plain
 * floats reduced by deltaTime each frame.
 */
using UnityEngine;

public class ZibaozhizuAction : EnemyController {
	private const string ACTION_ATTACK = "attack";
	/// <summary>
	/// The summon skill and the timed laugh both play the "laugh" animation.
	/// </summary>
	private const string ACTION_SKILL1_01 = "laugh";
	private const string ACTION_SKILL2_01 = "skill2_01";
	private const string ACTION_SKILL2_02 = "skill2_02";
	private const string ACTION_SKILL4_01 = "warningrun";
	private const string ACTION_LAUGH = "laugh";
	
	/// <summary>
	/// Seconds until the summon, second skill and laugh can fire again; each is reset when its
	/// skill starts.
	/// </summary>
	float _skillCounter = 20;
	float _skill2Counter = 4;
	float _laughTime = 8;
	bool canZIBAO;
	
	public GameObject zibao;
	public GameObject zibaoputong;
	public GameObject zibaoyujing;
	public GameObject specalEnemy;
	/// <summary>
	/// Death timers: warning after 0.17 s, boss blast after 0.6 s. zibaoTimec rests at 4 until the
	/// blast sets it to 2.
	/// </summary>
	float zibaoTime = 0.17f;
	float zibaoTimeb = 0.6f;
	float zibaoTimec = 4f;
	Vector3[] spawnOffsets={new Vector3(1f,0.2f,1f),new Vector3(1f,0.2f,-1f),new Vector3(-1f,0.2f,1f),new Vector3(-1f,0.2f,-1f)};
	
	public Transform spwanbomb;
	public GameObject skillEffect11;
	
	float defaultSkillCounter = 20;
	
	void Update () {	
		// While airborne, each frame drops a fixed 9.8·deltaTime; the fall does not accumulate
		// speed.
		if(!_character.isGrounded){
			_enemymovement = Vector3.zero;
			_enemymovement.y -= 9.8f * Time.deltaTime;
			_character.Move(_enemymovement);
		}
				
		// Runs only on the first frame with no hit points. It restores every timer to its starting
		// value before entering DIE.
		if(_hitPoint <=0 && _enemyState != EnemyStatic.EState.DIE){
			_player._target = null;
			
			_skillCounter = defaultSkillCounter;
			_skill2Counter = 4;
			_laughTime = 8;
			zibaoTime = 0.17f;
			zibaoTimeb = 0.6f;
			zibaoTimec = 4;
			canZIBAO = false;
			ChangeState(EnemyStatic.EState.DIE,ACTION_DIE);
		}

		// _isCounterDown is only ever set true here, once _timeCounter has run out.
		if(_timeCounter > 0)
		{
			_timeCounter -= Time.deltaTime;
		}else{
			_isCounterDown = true;
		}
		
		if(_skillCounter >0){
			_skillCounter -= Time.deltaTime;
		}
		
		// Counts down only after the blast sets it to 2, and wraps back to 4 two seconds later.
		if(zibaoTimec<2.1f){
			zibaoTimec-=Time.deltaTime;
		}
		if(zibaoTimec<0){
			zibaoTimec = 4f;
		}
		// canZIBAO is set by the boss DIE case after this check, so the slow-motion and camera
		// switch happen on the next frame.
		if(canZIBAO){
			Time.timeScale = 0.3f;

			GameObject cameraPivot = GameObject.Find( "CameraPivot" );
			cameraPivot.GetComponent<FollowTransform>().targetTransform = this.ThisTransform;

			canZIBAO = false;
		}

		if(_skill2Counter >0){
			_skill2Counter -= Time.deltaTime;
		}
		if(_laughTime >0){
			_laughTime -= Time.deltaTime;
		}
		
		if(_myType == EnemyStatic.EnemyType.BOSS)
		{
			// Requires specalEnemy to be assigned on bosses.
			if(specalEnemy.layer != 20){
				specalEnemy.layer = 20;
			}
			switch(_enemyState)
			{
			case EnemyStatic.EState.BIRTH:
				// When the birth animation ends, the camera returns to the player and the boss
				// goes idle.
				if(!AniIsPlaying(ACTION_BIRTH)){
					GameObject cameraPivot= GameObject.Find( "CameraPivot" );
					cameraPivot.GetComponent<FollowTransform>().targetTransform = this._player.ThisTransform;
					
					ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
				}
				break;
			case EnemyStatic.EState.IDLE:
				// Priority: summon, then second skill, then laugh, then run or attack. The laugh
				// ignores distance.
				if(_isCounterDown){
									
					// Distances here are horizontal only, with y zeroed.
					Vector3 N_dis=playerTransorm.position-ThisTransform.position;
					N_dis.y=0f;
					
					if(N_dis.magnitude<=_idleDistance&&_player.HitPoint>0){
						if(_skillCounter <= 0 && N_dis.magnitude<=_skillDistance){
							_enemyAction = ACTION_SKILL1_01;
							ChangeState(EnemyStatic.EState.SKILL,_enemyAction);


							// Four bombers spawn at the corner offsets in spawnOffsets and are added to
							// the enemy count.
							for(int i = 0 ; i < 4 ; i++)
							{
								GameObject summon = Instantiate(Resources.Load("Enemy/zibaozhizhu"),ThisTransform.position + spawnOffsets[i],Quaternion.identity) as GameObject;
								EnemyController bomb = summon.GetComponent<EnemyController>();
								// Summons chase from nearly any distance and take the normal
								// branch below.
								bomb._idleDistance = 1000f;
								bomb._myType = EnemyStatic.EnemyType.NORMAL;
								bomb._hitPoint = bomb._hitPointMax = 1125;
								bomb.exp = 35;
								bomb.damage = 34;
								emt._curentEnemyCount++;
							}
							// The summon cooldown shrinks with health. At max 10000, hit points of
							// 4000 give 10 s and 1500 give 6 s; above half, it keeps its current
							// value (20 at start).
							if(_hitPoint < _hitPointMax*0.5f)
							{
								if(_hitPoint < _hitPointMax*0.2f)
								{
									defaultSkillCounter = 6f;
								}
								else
								{
									defaultSkillCounter = 10f;
								}
							}
							_skillCounter = defaultSkillCounter;
							// Returning ends Update early, so the hurt-flash countdown at the
							// bottom is skipped this frame.
							return;
						} else if(_skill2Counter <= 0 && N_dis.magnitude<=_skillDistance){
							_enemyAction = ACTION_SKILL2_01;
							_skill2Counter = 4;
							ChangeState(EnemyStatic.EState.SKILL,_enemyAction);
							return;
						} else if(_laughTime <=0){
							_enemyAction =ACTION_SKILL1_01; 
							_laughTime = 8;
							ChangeState(EnemyStatic.EState.SKILL,_enemyAction);
							return;
						} else {

							if(N_dis.magnitude >_attackDistance && _player.HitPoint>0){
								ChangeState(EnemyStatic.EState.RUN,ACTION_RUN);
							} else {
								ChangeState(EnemyStatic.EState.ATTACK,ACTION_ATTACK);
							}
						}
					}
				}
				break;
			case EnemyStatic.EState.RUN:

				// The destination is refreshed every frame. Unlike IDLE, this branch has no
				// idle-distance check.
				man.SetDestination(playerTransorm.position);
				
				Vector3 N_dis1=playerTransorm.position-ThisTransform.position;
				N_dis1.y=0f;


				if(_skillCounter <= 0 && N_dis1.magnitude<=_skillDistance) {
					_enemyAction = ACTION_SKILL1_01;
					ChangeState(EnemyStatic.EState.SKILL,_enemyAction);

					for(int i = 0 ; i < 4 ; i++)
					{
						GameObject summon = Instantiate(Resources.Load("Enemy/zibaozhizhu"),ThisTransform.position + spawnOffsets[i],Quaternion.identity) as GameObject;
						EnemyController bomb = summon.GetComponent<EnemyController>();
						bomb._idleDistance = 1000f;
						bomb._myType = EnemyStatic.EnemyType.NORMAL;
						bomb._hitPoint = bomb._hitPointMax = 1125;
						bomb.exp = 35;
						bomb.damage = 34;
						emt._curentEnemyCount++;
					}
					if(_hitPoint < _hitPointMax*0.5f)
					{
						if(_hitPoint < _hitPointMax*0.2f)
						{
							defaultSkillCounter = 6f;
						}
						else
						{
							defaultSkillCounter = 10f;
						}
					}
					_skillCounter = defaultSkillCounter;
					return;
				} else if(_skill2Counter <= 0 && N_dis1.magnitude<=_skillDistance) {
					_enemyAction = ACTION_SKILL2_01;
					_skill2Counter = 4;
					ChangeState(EnemyStatic.EState.SKILL,_enemyAction);
					return;
				} else if(_laughTime <=0) {
					_enemyAction =ACTION_SKILL1_01; 
					_laughTime = 8;
					ChangeState(EnemyStatic.EState.SKILL,_enemyAction);
					return;
				} else if(N_dis1.magnitude <= _attackDistance) {
					ChangeState(EnemyStatic.EState.ATTACK,ACTION_ATTACK);
				}
				
				break;
				
			case EnemyStatic.EState.KNOCK_BACK:
				
				_enemymovement = -ThisTransform.forward;
				_enemymovement.y = 0f;
				_enemymovement.Normalize();
				
				
				// Knockback follows how far _offset's local z moved since last frame: from 0.5 to
				// 0.8 with a divisor of 2 gives 0.15 units back. A shrinking offset is clamped to
				// no push.
				float Z_length = Mathf.Abs(_offset.localPosition.z) - _offsetDistance;
				
				if(Z_length < 0){
					Z_length = 0;
				}
				
				_enemymovement *= Z_length/_knockbackXISHU;
				_offsetDistance = Mathf.Abs(_offset.localPosition.z);
				
				_character.Move(_enemymovement);	
				
				if(!AniIsPlaying(ACTION_KNOCK))
				{
					ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
				}
				break;
			case EnemyStatic.EState.SKILL:
				if(!AniIsPlaying(_enemyAction)){
					// skill2_01 chains into skill2_02 and spawns its effect. Storing skill2_02
					// lets its end fall through to IDLE.
					if(_enemyAction == ACTION_SKILL2_01){
						ChangeState(EnemyStatic.EState.SKILL,ACTION_SKILL2_02);
													
						Instantiate(this.skillEffect11,this.spwanbomb.position,ThisTransform.rotation);
						_enemyAction = ACTION_SKILL2_02;
					}else{
						ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
					}
				}
				break;
			case EnemyStatic.EState.ATTACK:
				if(!AniIsPlaying(ACTION_ATTACK)){
					ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
				}
				break;
			case EnemyStatic.EState.DIE:
				// The layer switch doubles as a once-only guard for setting canZIBAO.
				if(gameObject.layer != 13)
				{
					gameObject.layer = 13;
					canZIBAO = true;
				}
			
				zibaoTime-=Time.deltaTime;
				zibaoTimeb-=Time.deltaTime;
				if(zibaoTimeb<=0){
					zibaoTimec =2f;
					// Large values park each timer so it fires once: the warning at 0.17 s, the
					// blast at 0.6 s, both scaled by the 0.3 time scale.
					zibaoTimeb = 10000f;
					GameObject blast = Instantiate(this.zibao,ThisTransform.position,Quaternion.identity) as GameObject;
					Destroy(blast,2);
					Vector3 N_dis7=playerTransorm.position-ThisTransform.position;
					N_dis7.y=0f;
					// The boss blast deals double damage within 4 horizontal units.
					if(N_dis7.magnitude<4){
						_player.RegDamage(2*damage, null);	
					}
				}
				
				if(zibaoTime<=0){
					zibaoTime = 100000;
					GameObject warning = Instantiate(this.zibaoyujing,ThisTransform.position,Quaternion.identity) as GameObject;
					Destroy(warning,0.43f);
				}
				// After the death animation, normal time and the player camera are restored before
				// the object goes back to the pool.
				if(!AniIsPlaying(ACTION_DIE))
				{
					Time.timeScale = 1f;

					GameObject cameraPivot = GameObject.Find( "CameraPivot" );
					cameraPivot.GetComponent<FollowTransform>().targetTransform = this._player.ThisTransform;

					ReturnToPool();
				}
				break;
			}
		}
		else
		{
			switch(_enemyState)
			{
			case EnemyStatic.EState.IDLE:
				if(_isCounterDown){
					Vector3 N_dis2=playerTransorm.position-ThisTransform.position;
					N_dis2.y=0f;
					// Normal enemies only start running from idle; attacks come from the
					// self-destruct below.
					if(N_dis2.magnitude<=_idleDistance && _player.HitPoint>0)
					{
						if(N_dis2.magnitude > _attackDistance && _player.HitPoint>0)
						{
							ChangeState(EnemyStatic.EState.RUN,ACTION_RUN);
						}
					}
				}
				break;
			case EnemyStatic.EState.RUN:
				man.SetDestination(playerTransorm.position);
				Vector3 N_dis3=playerTransorm.position-ThisTransform.position;
				N_dis3.y=0f;
				
				// Zeroing hit points here lets next frame's death check start DIE, with no exp and
				// CoinPosi zeroed.
				if(N_dis3.magnitude <= 1 && _player.HitPoint > 0){
					_hitPoint = 0;
					exp = 0;
					CoinPosi = 0f;
				}
				
				// Within 4 units it switches to the warning run at speed 4, re-entering RUN every
				// frame.
				if(N_dis3.magnitude <= 4 && _player.HitPoint > 0){
					_enemyAction = ACTION_SKILL4_01;
					man.speed = 4f;
					ChangeState(EnemyStatic.EState.RUN,_enemyAction);
					return;
				}
				
				break;
			case EnemyStatic.EState.HURT:
				if(!AniIsPlaying(ACTION_HURT))
				{
					ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
				}
				break;
			case EnemyStatic.EState.KNOCK_BACK:
				
				_enemymovement = -ThisTransform.forward;
				_enemymovement.y = 0f;
				_enemymovement.Normalize();
				
				float Z_length1 = Mathf.Abs(_offset.localPosition.z) - _offsetDistance;
				
				if(Z_length1 < 0){
					Z_length1 = 0;
				}
				
				_enemymovement *= Z_length1/_knockbackXISHU;
				_offsetDistance = Mathf.Abs(_offset.localPosition.z);
				
				_character.Move(_enemymovement);	
				
				if(!AniIsPlaying(ACTION_KNOCK)){
					ChangeState(EnemyStatic.EState.IDLE,ACTION_IDLE);
				}
				
				break;
			case EnemyStatic.EState.DIE:
				gameObject.layer = 13;	
				
				zibaoTime-=Time.deltaTime;
				// The normal blast fires once after 0.17 s and hits the player only within 2
				// units.
				if(zibaoTime<=0){
					zibaoTime = 10000;
					GameObject blast = Instantiate(this.zibaoputong,ThisTransform.position,Quaternion.identity) as GameObject;
					Destroy(blast,2);
					Vector3 N_dis4=playerTransorm.position-ThisTransform.position;
					N_dis4.y=0f;
					if(N_dis4.magnitude<2){
						_player.RegDamage(damage, null);	
					}
				}
				
				if(!AniIsPlaying(ACTION_DIE))
				{
					ReturnToPool();
				}
				break;
			}
		}
		
		
		
		// When the hurt flash runs out, the material's _Color is set to _flashColor.
		if(_flashTime > 0){
			_flashTime -= Time.deltaTime;
			if(_flashTime <= 0){
				_onHurtMaterial.SetColor("_Color",_flashColor);
			}
		}
	}
}
