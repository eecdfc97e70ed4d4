public class GameManager_591
{
    /// <summary>When set, the menu opens straight on level selection.</summary>
    public static bool lvlOpen;
}
