public class Elnovexlocal
{
    /// <summary>Nothing in the menu buys ad removal, so this stays false.</summary>
    public static bool Ads_purchase;
    /// <summary>A claimed bonus waits to be added to the score on the next menu load.</summary>
    public static bool claim;
}
