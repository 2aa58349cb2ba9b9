using UnityEngine;

namespace App
{
    /// <summary>
    /// The full-game unlock. Only a purchase that the store answers "bought" unlocks the game.
    /// </summary>
    public static class MgrUnlock
    {
        const string productId = "full_game";

        // The purchase is kept on an object that survives scene loads, so it lasts as long as the
        // running game; only a completed purchase makes it.
        static GameObject bought;

        internal static bool IsBought
        {
            get { return bought != null; }
        }

        /// <summary>
        /// True when the full game is bought. Otherwise asks the store to buy it and returns false;
        /// when the purchase answers "bought", every MgrScene in the scene unlocks and onUnlock runs.
        /// </summary>
        public static bool CheckUnlock(System.Action onUnlock)
        {
            if (IsBought)
            {
                return true;
            }
            Store.Billing.Purchase(productId, (isBought) =>
            {
                if (!isBought)
                {
                    return;
                }
                if (!IsBought)
                {
                    bought = new GameObject("Bought");
                    Object.DontDestroyOnLoad(bought);
                }
                foreach (MgrScene scene in Object.FindObjectsOfType<MgrScene>())
                {
                    scene.Unlock();
                }
                if (onUnlock != null)
                {
                    onUnlock();
                }
            });
            return false;
        }
    }
}
