// Stand-in for the Dalbeto in-app purchase kit (iOS payments); like a store with no account, it
// answers every purchase and restore unpaid.
using System;

public static class DalbetoIap
{
    public delegate void PayCallback(int numid, bool result, string receipt);

    public static void iosBuy(int numid, PayCallback callback)
    {
        Console.WriteLine("[iap] buy " + numid + ": not paid");
        callback(numid, false, "");
    }

    public static void iosRestore(PayCallback callback)
    {
        Console.WriteLine("[iap] restore: nothing paid");
        callback(0, false, "");
    }
}
