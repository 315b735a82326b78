/*
 * Base of the enemies. Start gathers the object's own controller, agent and animation, the player
 * and the object named EnemyManager. It puts a BOSS in the birth state and any other enemy in
 * idle. ChangeState keeps the state and the animation clip in step. ReturnToPool takes the enemy
 * off EnemyManager's count and deactivates it. The subclasses' Update drives the states.
 */
using UnityEngine;

/// <summary>
/// Base of the enemies: the references, numbers and states that each enemy's own Update drives.
/// Public fields are the ones a prefab or another object sets.
/// </summary>
public class EnemyController : MonoBehaviour, IObjectEW
{
    /// <summary>
    /// The action names are animation clip names; BattleScene sets clip lengths under "birth" and
    /// "die".
    /// </summary>
    protected const string ACTION_BIRTH = "birth";
    protected const string ACTION_IDLE = "idle";
    protected const string ACTION_RUN = "run";
    protected const string ACTION_HURT = "hurt";
    protected const string ACTION_KNOCK = "knockback";
    protected const string ACTION_DIE = "die";

    public EnemyStatic.EnemyType _myType;
    public EnemyStatic.EState _enemyState;
    public int _hitPoint = 1000;
    public int _hitPointMax = 1000;
    public int exp;
    public int damage;
    public float CoinPosi;
    public float _idleDistance = 10f;
    public float _attackDistance = 1.5f;
    public float _skillDistance = 8f;
    public float _knockbackXISHU = 1f;
    public Transform _offset;
    public Material _onHurtMaterial;
    public Color _flashColor;

    protected Transform ThisTransform;
    protected CharacterController _character;
    protected NavMeshAgent man;
    protected Animation _animation;
    protected PlayerLogicManager _player;
    protected Transform playerTransorm;
    protected EnemyManager emt;
    protected Vector3 _enemymovement;
    protected string _enemyAction;
    protected float _timeCounter;
    protected bool _isCounterDown;
    protected float _offsetDistance;
    protected float _flashTime;

    /// <summary>
    /// Takes the references only; the numbers a summoner set before the first frame stay.
    /// </summary>
    void Start()
    {
        ThisTransform = transform;
        _character = GetComponent<CharacterController>();
        man = GetComponent<NavMeshAgent>();
        _animation = GetComponent<Animation>();
        _player = PlayerLogicManager.Instance();
        // The player must already exist; PlayerLogicManager.Instance is set in the player's Awake,
        // and ThisTransform is taken from it.
        playerTransorm = _player.ThisTransform;
        // Throws if no object named EnemyManager exists.
        emt = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        if (_myType == EnemyStatic.EnemyType.BOSS)
        {
            ChangeState(EnemyStatic.EState.BIRTH, ACTION_BIRTH);
        }
        else
        {
            ChangeState(EnemyStatic.EState.IDLE, ACTION_IDLE);
        }
    }

    protected void ChangeState(EnemyStatic.EState state, string action)
    {
        _enemyState = state;
        // Every state change also starts the clip named by action.
        _animation.Play(action);
    }

    protected bool AniIsPlaying(string clip)
    {
        return _animation.IsPlaying(clip);
    }

    protected void ReturnToPool()
    {
        // Each call takes one off the count before deactivating the object.
        emt._curentEnemyCount--;
        gameObject.SetActive(false);
    }
}
