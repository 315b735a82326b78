/// <summary>
/// The enemies' states and kinds.
/// </summary>
public class EnemyStatic
{
    public enum EState
    {
        BIRTH,
        IDLE,
        RUN,
        ATTACK,
        SKILL,
        HURT,
        KNOCK_BACK,
        DIE
    }

    public enum EnemyType
    {
        NORMAL,
        BOSS
    }
}
