// Stand-in for the in-app purchase store. There is no store here: every purchase answers unpaid.
// Only a test's own call may set m_AnswerPaid.
using System;
using UnityEngine;

public class IAPManager
{
    public static readonly IAPManager Instance = new IAPManager();

    internal bool m_AnswerPaid;

    public void BuyProduct(string productId, Action<bool> onResult)
    {
        Debug.Log("IAP: buy " + productId + (m_AnswerPaid ? " paid" : " refused"));
        onResult(m_AnswerPaid);
    }
}
