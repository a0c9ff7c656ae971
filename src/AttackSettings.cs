/// <summary>
/// Holds the enemy chosen as target for the pending player attack.
/// </summary>
public class AttackSettings
{
    public  Enemy Target { get; set; }
}
