public class GlobalScripts
{
    /// <summary>The mission the race starts; the menu sets it from "CurrentMission".</summary>
    public static int CurrLevelIndex;
}
