using System;
using System.Windows.Forms;
using vpn_center_api;
using vpn_center_login;

namespace vpn_center.controls
{
    /// <summary>
    /// Signature for device connect request handlers, which receive a DeviceEventArgs.
    /// </summary>
    public delegate void OnConnectEventHandler(Object sender, DeviceEventArgs e);
}
