/// <summary>
/// Holds one unit's name, type and stats. Clone builds a new instance from the same values, so
/// changing the copy's HealthPoint leaves the source unchanged.
/// </summary>
public class UnitData
{
    public string Name;
    public UnitType UnitType;
    public int HealthPoint;
    public int Damage;
    public float MoveSpeed;

    public UnitData(string name, UnitType unitType, int healthPoint, int damage, float moveSpeed)
    {
        Name = name;
        UnitType = unitType;
        HealthPoint = healthPoint;
        Damage = damage;
        MoveSpeed = moveSpeed;
    }


    public UnitData Clone()
    {
        return new UnitData(Name, UnitType, HealthPoint, Damage, MoveSpeed);
    }
}
