/// <summary>
/// Plain record of a boost's ID, purchase limit, purchases made and unused count.
/// </summary>
public class BoostData
{
    public int ID { get; set; }
    public int BuyLimit { get; set; }
    public int BuyCount { get; set; }
    public int UnUsedCount { get; set; }
}
