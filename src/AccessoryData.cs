/// <summary>
/// Shop record for one accessory: ID, display text, two generic integer values, coin and diamond
/// prices, and a type code.
/// </summary>
public class AccessoryData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int Value1 { get; set; }

    public int Value2 { get; set; }

    /// <summary>
    /// 金币价格
    /// </summary>
    public int CoinPrice { get; set; }

    /// <summary>
    /// 钻石价格
    /// </summary>
    public int StonePrice { get; set; }

    public int AccessoryType { get; set; }
}
