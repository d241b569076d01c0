/*
 * Adapts the shared VPN box connection manager to this client: API callbacks and the try-status
 * helpers forward to the Main form. Logout clears the API's static credentials and then restarts
 * Main. Discovery and Main are static and must be assigned before any of these members run.
 */
using System;
using System.Reflection;
using it.dratefen.vpnbox.api;
using System.Windows.Forms;
using it.dratefen.discovery;
using System.Net.Sockets;
using vpnboxApi = it.dratefen.vpnbox.api.ConnectionManager;

namespace vpn_center_client
{
    class ConnectionManager : it.dratefen.vpnbox.api.ConnectionManager
    {
        public static Discovery Discovery;
        public static Main Main;

        public static void Logout()
        {
            // Host, Username and Password are static on the API class, so clearing them affects
            // every user of it.
            vpnboxApi.Host = null;
            vpnboxApi.Username = null;
            vpnboxApi.Password = null;

            Main.Restart();
        }

        public static string Version
        {
            get
            {
                Version vs = Assembly.GetExecutingAssembly().GetName().Version;
                // Formats all four assembly version parts, e.g. 2.1.0.37.
                return String.Format("{0}.{1}.{2}.{3}", vs.Major, vs.Minor, vs.Build, vs.Revision);
            }
        }

        #region CallBack
        public override void ShowWaiter()
        {
            Main.ShowStatus(null);
        }

        public override void HideWaiter()
        {
            Main.HideStatus();
        }
        #endregion

        #region CallbackTry
        public static void ShowTry()
        {
            Main.ShowTry();
        }

        public static void HideTry()
        {
            Main.HideTry();
        }

        public static void MessageTry(string message)
        {
            Main.MessageTry(message);
        }
        #endregion
    }
}
