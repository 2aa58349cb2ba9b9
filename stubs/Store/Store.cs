// Stand-in for the app store's billing: plain stand-in that answers "not bought". The store dialog
// answers one frame after Purchase. Only a test's own SetBoughtForTest(true) makes it answer
// "bought"; no setting, variable or command does.
using UnityEngine;

namespace Store
{
    public static class Billing
    {
        static bool boughtForTest;

        /// <summary>Asks the store to buy productId; done(true) when bought, done(false) when not.</summary>
        public static void Purchase(string productId, System.Action<bool> done)
        {
            BillingDialog dialog = new GameObject("BillingDialog").AddComponent<BillingDialog>();
            dialog.done = done;
            dialog.askedInFrame = Time.frameCount;
        }

        /// <summary>For tests only: true makes the following purchases answer "bought".</summary>
        public static void SetBoughtForTest(bool bought) { boughtForTest = bought; }

        internal static bool Answer { get { return boughtForTest; } }
    }

    /// <summary>The store dialog: answers in its first Update of a later frame, then goes away.</summary>
    internal class BillingDialog : MonoBehaviour
    {
        internal System.Action<bool> done;
        internal int askedInFrame;

        void Update()
        {
            if (Time.frameCount <= askedInFrame) return;
            Destroy(gameObject);
            if (done != null) done(Billing.Answer);
        }
    }
}
