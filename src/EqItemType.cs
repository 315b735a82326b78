/// <summary>
/// The kind of a shop item, held in BuyItemEvent.ItemType.
/// </summary>
public enum EqItemType
{
    Weapon,
    Gun,
    Crystal
}
