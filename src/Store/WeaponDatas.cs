/// <summary>
/// Holds WeaponData, the item subtype that counts as a weapon.
/// </summary>
public static class WeaponDatas
{
    public class WeaponData : ItemData
    {
    }
}
