/// <summary>
/// Minimal record holding only a skin ID.
/// </summary>
public class SkinData
{
    public int SkinID { get; set; }
}
