// Stand-in for the app store's billing service: every purchase answers unpaid and nothing is owned.
// Only a test's own call to AnswerPaidForTest makes it answer paid.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingClient
    {
        static bool answerPaid;
        static List<string> owned = new List<string>();

        public static void AnswerPaidForTest(bool paid)
        {
            answerPaid = paid;
            owned.Clear();
        }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Console.WriteLine("Purchase " + productId + ": " + (answerPaid ? "paid" : "unpaid"));
            if (answerPaid)
                owned.Add(productId);
            onResult(answerPaid);
        }

        public static List<string> OwnedProducts()
        {
            return owned;
        }
    }
}
