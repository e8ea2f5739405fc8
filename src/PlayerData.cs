/// <summary>
/// Holds the player's current and maximum health and the bar that shows them.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public float currHealth;
    public float maxHealth;
    public HealthBar healthbar;
}
