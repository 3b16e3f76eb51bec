using UnityEngine;
using GA;

/// <remark>
/// Wraps GA design and business event API calls. Get more description form API file or http://v2.gameanalytics.com/docs
/// </remark>

public class GAManager : SingeltonBase<GAManager> 
{

    void Start()
    {
    }

    void Update()
    {
    }

    #region GA Calls
    /// <summary>
    /// Function:    LogBusinessEvent(string eventName, string currency, int price)
    /// Call from:   SingeltonBase<GAManager>.Instance.LogBusinessEvent(...)
    /// Parameters:  eventName - the event ID string, currency - the currency string, price - the amount in cents
    /// Description: Logs a business event with the given ID, currency, and price, except in Amazon builds.
    /// </summary>
    /// <param name="eventName">event name, recommend using broswer logined GA website to custom event ID</param>
    /// <param name="currency">currency</param>
    /// <param name="price">How much the player paid for the item (please provide the amount in cents)</param>
    public void LogBusinessEvent(string eventName, string currency, int price)
    {
        // Amazon builds send no business event; the call returns without logging. The price is in
        // cents, so 0.99 is passed as 99.
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            GA.API.Business.NewEvent(eventName, currency, price);
        }
    }

    /// <summary>
    /// Function:    LogDesignEvent(string eventName)
    /// Call from:   SingeltonBase<GAManager>.Instance.LogDesignEvent(...)
    /// Parameters:  eventName - the custom event ID string
    /// Description: Logs a design event with the given event ID, except in Amazon builds.
    /// </summary>
    /// <param name="eventName">custom event ID, recommend using browser logined GA website to custom event ID</param>
    public void LogDesignEvent(string eventName)
    {
        // Design events use the same Amazon gate, so level start events are also dropped in those
        // builds.
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            GA.API.Design.NewEvent(eventName);
        }
    }
    #endregion
}
