/*
 * Adds CanBuyGame to PlayerIndex, which is true only when a gamer is signed in on that index and
 * allowed to purchase content.
 */
using GamerServices = Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework
{
    public static class PlayerIndexExtensions
    {
        public static bool CanBuyGame(this PlayerIndex player)
        {
            var gamer = GamerServices.Gamer.SignedInGamers[player];
            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }
    }
}
