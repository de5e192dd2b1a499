// Stand-in for the app store's billing: it answers unpaid. Only a test sets AnswersPaid.
using UnityEngine;

public static class Billing
{
    public static bool AnswersPaid;

    // True when the store reports the product as paid.
    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + (AnswersPaid ? " paid" : " not paid"));
        return AnswersPaid;
    }
}
