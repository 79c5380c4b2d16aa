/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the Guide and signed-in
 * gamers. A message box is printed and stays up, IsVisible true, until the pad script answers it.
 * The one storage device is handed back at once. The marketplace is only printed: nothing is
 * sold, and IsTrialMode stays true (billing stand-in: unpaid; only test code changes _trialMode).
 * A gamer is signed in on a pad only by the script, and may purchase.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        Warning
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public class SignedInGamer
    {
        internal SignedInGamer()
        {
            Privileges = new GamerPrivileges();
        }

        public GamerPrivileges Privileges { get; private set; }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return new SignedInGamerCollection(); }
        }
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamerCollection()
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return Host.Gamers[(int)index]; }
        }
    }

    public static class Guide
    {
        static bool _trialMode = true;
        static readonly StorageDevice _device = new StorageDevice();

        public static bool IsVisible
        {
            get { return Host.Box != null; }
        }

        public static bool IsTrialMode
        {
            get { return _trialMode; }
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            HostResult result = new HostResult { AsyncState = state };
            Host.Box = new Host.MessageBox { Title = title, Callback = callback, Result = result };
            Host.Print("message box \"" + title + "\": " + text.Replace("\n", "\\n") + " [" + string.Join(" | ", buttons) + "]");
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((HostResult)result).Answer;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            HostResult result = new HostResult { AsyncState = state, CompletedSynchronously = true };
            Host.Print("storage device handed over");
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return _device;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Host.Print("marketplace shown to pad " + player + "; nothing is sold");
        }
    }
}
