/// <summary>
/// Whoever set off an enemy weapon; the flame segments hand it on from one to the next.
/// </summary>
public interface IObjectEW
{
}
