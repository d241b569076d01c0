/*
 * Carries a successful connect to OnConnect handlers: mode, device, returned configuration, in-use
 * flag and logged user.
 */
using System;
using System.Collections.Generic;
using it.dratefen.vpnbox.api;

namespace vpn_center.controls
{
    public class DeviceEventArgs : System.EventArgs
    {
        public int mode { get; set; }
        public Device device { get; set; }
        public Dictionary<string, string> config { get; set; }
        public bool inuse { get; set; }
        public string logged_user { get; set; }
    }
}
