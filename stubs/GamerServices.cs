// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in service and its Guide.
// It is not rebuilt: no gamer is ever signed in, there is no Guide overlay, and the storage device
// selector hands back the one disk-backed StorageDevice at once.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A plain game component; the game adds it before any gamer-services call.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    /// <summary>
    /// Nothing can sign a gamer in, so no instance is ever made.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        SignedInGamer()
        {
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The gamers signed in on each pad: always none.
    /// </summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public static class Guide
    {
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// There is one device and nothing to choose, so the selection is complete when it returns.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
            selection.SetResult(new StorageDevice());
            if (callback != null)
                callback(selection.Task);
            return selection.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}
