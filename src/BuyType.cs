using UnityEngine;

/// <summary>
/// Kind of item the market is selling at the moment.
/// </summary>
public enum BuyType
{
    horse,
    cart,
    tool
}
