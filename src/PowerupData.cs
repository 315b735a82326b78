/// <summary>
/// Shop record of a powerup: coin and diamond prices, type code, purchase limit and count, two
/// description rows, and unlock level.
/// </summary>
public class PowerupData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public int CoinPrice { get; set; }

    public int StonePrice { get; set; }

    public int PowerupType { get; set; }

    public int BuyLimit { get; set; }

    public string DesRow1 { get; set; }

    public string DesRow2 { get; set; }

    public int BuyCount { get; set; }

    public int UnlockLevel { get; set; }
}
