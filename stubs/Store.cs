// Stand-in for the app store: billing that answers unpaid, and the publisher's page.
using UnityEngine;

public class InApp_Manager
{
    public static InApp_Manager instance = new InApp_Manager();

    /// <summary>Only a test's own call sets this; then a purchase goes through.</summary>
    internal static bool PurchasesGoThrough;

    public void Buy_unlockall_Bikes()
    {
        if (Bought("unlock all bikes")) MainScene_Bike591.instance.UnlockBikes();
    }

    public void Buy_unlockall_Missions()
    {
        if (Bought("unlock all missions")) MainScene_Bike591.instance.UnlockEveryMission();
    }

    public void Buy_unlockall_ALL()
    {
        if (!Bought("unlock everything")) return;
        MainScene_Bike591.instance.UnlockBikes();
        MainScene_Bike591.instance.UnlockEveryMission();
    }

    static bool Bought(string product)
    {
        Debug.Log("(store) " + product + (PurchasesGoThrough ? ": bought" : ": not paid"));
        return PurchasesGoThrough;
    }
}

public static class AGameUtils
{
    public static void moreAppsLink() => Debug.Log("(store) the publisher's page is asked for");
}
