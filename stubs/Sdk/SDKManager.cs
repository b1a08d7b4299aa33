// Stand-in for the store and analytics SDK: a payment answers unpaid, unless a test's own call set Paid;
// events are only logged.
using SoulEngine;

public class SDKManager : Singleton<SDKManager>
{
    public bool Paid;

    public void Pay(string productId, string name, string description, string extra)
    {
        Log.Debug("store: " + productId + (Paid ? " paid" : " not paid"));
        EventControl.Dispatch<bool, string>(this, "Pay", Paid, productId);
    }

    public void Event(string name) => Log.Debug("event: " + name);
}
