/// <summary>
/// Owned crystal record: its ID and an integer equipped status.
/// </summary>
public class CrystalData
{
    public int CrystalID { get; set; }

    public int Equipped { get; set; }
}
