/// <summary>
/// An Item paired with a count, serializable so Unity can store it.
/// </summary>
[System.Serializable]
public class ItemAmount
{
    public Item item;
    public int amount;
}
