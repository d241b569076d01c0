/*
 * Holds the types that JSON replies are deserialized into: apiUsers, apiGroups and apiDevices each
 * wrap a response code and a data list of User, Group or Device. Device adds read-only helpers
 * that turn raw fields into labels, colors and states for display. Its io dictionary drives the
 * alarm properties through the formatters of io. Online, and every helper built on it, compares
 * seen with VPNBox.LastRefresh, while Configuration and OpenWebAdmin branch on VPNBox.P2P, so
 * their results depend on that shared state as well as on the fields. ConnectionManager keeps the
 * process-wide host and credentials that ApiParser reads on each request.
 */
using System;
using System.Collections.Generic;
using System.Security;
using it.dratefen.utility;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace it.dratefen.vpnbox.api {
    //Classi di ritorno JSON
    //apiUsers
    public class User {
        public string username { get; set; }
        public string group_id { get; set; }
        public string group { get; set; }
        public string permission { get; set; }
        public string vpn { get; set; }
        public string ip { get; set; }
        public string netmask { get; set; }

        /// <summary>
        /// A null vpn still gives the prefix, followed by nothing.
        /// </summary>
        public String Network() {
            return String.Format("VPN {0}", vpn);
        }
      }
    public class apiUsers {
      public int response { get; set; }
      public List<User> data { get; set; }
    }

    //Classi di ritorno JSON
    //apiGroups
    public class Group {
      public int id { get; set; }
      public string name { get; set; }
    }
    public class apiGroups {
      public int response { get; set; }
      public List<Group> data { get; set; }
    }

    //Classi di ritorno JSON
    //apiDevices
    public class apiDevices {
      public int response { get; set; }
      public List<Device> data { get; set; }
    }

    public class Device {
      /// <summary>
      /// DOWNLOADED is the status of a device whose configuration is in place.
      /// </summary>
      public enum static_ip_type { DOWNLOADED = VPNBOX.DEVICE_STATUS_CONFIGURED }

      public string id { get; set; }
      public string mac { get; set; }
      public string imei { get; set; }
      public string tag { get; set; }
      public string seen { get; set; }
      public string port { get; set; }
      public string ip { get; set; }
      public string netmask { get; set; }
      public string vpn { get; set; }
      /// <summary>
      /// Status, ForeColor, IsConfiguring and Ready compare this against the VPNBOX.DEVICE_STATUS_*
      /// constants.
      /// </summary>
      public int status { get; set; }
      public int groups { get; set; }
      public bool up { get; set; }
      public string logged_user { get; set; }
      public int mobile_sig_lvl { get; set; }
      public int conn_uptime { get; set; }
      public string conn_last_reconnect { get; set; }
      public int conn_recconnect_count { get; set; }
      /// <summary>
      /// The dictionary is keyed by I/O name. The Alarm properties take the first value whose cfg
      /// is IO_LOCAL_ALARM in enumeration order, so if two entries match, only one is reported.
      /// </summary>
      public Dictionary<string, io> io { get; set; }


      public int l2 { get; set; }
      public string l2_start { get; set; }
      public string l2_end { get; set; }


      public int hwver { get; set; }
      public string fwver { get; set; }
      public string prodname { get; set; }
      public int ethmode { get; set; }


      /// <summary>
      /// A non-null fwver is the only sign that the device reported version data, and hwverToString
      /// and HasL2 rely on it.
      /// </summary>
      public bool HasVerData {
        get {
          return (fwver != null);  
        }
      }

      public bool HasLanWan {
        get {
          return (ethmode == 1);
        }
      }

      /// <summary>
      /// This needs both LAN/WAN mode (ethmode 1) and version data.
      /// </summary>
      public bool HasL2 {
        get {
          return (HasLanWan && fwver != null);
        }
      }

      public bool HasIO {
        get {
          return (io != null);
        }
      }


      public string fwverToString() {
        if (fwver == null) {
          return "UNKNOWN";
        } else {
          return fwver;
        }
      }
     
      /// <summary>
      /// The check is on fwver rather than hwver because hwver is an int that stays 0 when the
      /// reply lacks it, and 0 is itself a listed code; without the check, missing data would read
      /// as the first model.
      /// </summary>
      public string hwverToString() {
        if (fwver == null) {
          return "UNKNOWN";
        } else {
          switch (hwver) {
            case 0: //TPAS
              return "Z-TWS4, Z-PASS1/2/2-S";
            case 1: //RTU
              return "S6001-RTU";
            case 2: //TPAS R01 - 
              return "Z-TWS4 R01, Z-PASS1/2/2-S R01";
            case 3: //TPAS R02
              return "Z-TWS4 R02, Z-PASS/1/2/2-S R02";
            default:
              return "UNKNOWN";
          }          
        }
      }
      
 
      /// <summary>
      /// prodname is matched exactly and case-sensitively together with hwver. Any pair not listed,
      /// including a null prodname or a listed name with an unlisted hwver, gives "NA".
      /// </summary>
      public string prodnameToString() {
        if (prodname == "Z-TWS4" && hwver == 0) { return "Z-TWS4"; }
        if (prodname == "Z-TWS4" && hwver == 2) { return "Z-TWS4-R01"; }
        if (prodname == "Z-TWS4" && hwver == 3) { return "Z-TWS4-R02"; }

        if (prodname == "Z-PASS2-S" && hwver == 0) { return "Z-PASS2-S"; }
        if (prodname == "Z-PASS2-S" && hwver == 2) { return "Z-PASS2-S-R01"; }
        if (prodname == "Z-PASS2-S" && hwver == 3) { return "Z-PASS2-S-R02"; }

        if (prodname == "S6001-RTU" && hwver == 1) { return "S6001-RTU"; }

        if (prodname == "Z-PASS" && hwver == 0) { return "Z-PASS1/Z-PASS2"; }
        if (prodname == "Z-PASS" && hwver == 2) { return "Z-PASS1-R01/Z-PASS2-R01"; }
        if (prodname == "Z-PASS" && hwver == 3) { return "Z-PASS1-R02/Z-PASS2-R02"; }

        if (prodname == "Z-PASS1" && hwver == 0) { return "Z-PASS1"; }
        if (prodname == "Z-PASS1" && hwver == 2) { return "Z-PASS1-R01"; }
        if (prodname == "Z-PASS1" && hwver == 3) { return "Z-PASS1-R02"; }

        if (prodname == "Z-PASS2" && hwver == 0) { return "Z-PASS2"; }
        if (prodname == "Z-PASS2" && hwver == 2) { return "Z-PASS2-R01"; }
        if (prodname == "Z-PASS2" && hwver == 3) { return "Z-PASS2-R02"; }

        return "NA";
      }

      public string ethmodeToString() {
        switch (ethmode) {
          case 0:
            return "Switch";
          case 1:
            return "LAN/WAN";
          default:
            return "UNKNOWN";
        }
      }

      //Metodo che fa la conversione da stringa a datetime
      private DateTime ConvertDate(String date) {
        DateTime result;
        try {
            result = System.Convert.ToDateTime(date).ToLocalTime();
        }
        catch {
          return new DateTime();
        }
        return result;        
      }

      /// <summary>
      /// In P2P mode a valid port is required, and l2 == 1 selects the layer-2 wording. Otherwise
      /// ip and netmask are tested as one concatenated string rather than each on its own.
      /// </summary>
      public string Configuration() {
        if (VPNBox.P2P) {
          if (HelperValidator.IsValidString(port)) {
            if (l2 == 1) {
              return String.Format("Port: {0} network {1}/{2} - LAYER 2", port, ip, netmask); 
            } else {
              return String.Format("Port: {0} network {1}/{2} (VPN {3})", port, ip, netmask, vpn); 
            }

          } else {
            return "NO CONFIGURATION";
          }
        } else {
          if (HelperValidator.IsValidString(netmask + ip)) {
            return String.Format("Network {0}/{1} (VPN {2})", ip, netmask, vpn);
          } else {
            return "NO CONFIGURATION";
          }
        }
      }

      /// <summary>
      /// This uses VPNBox.LastRefresh instead of the current time, so a device stays online or
      /// offline as of the last refresh. For example, seen at 12:00:00 with LastRefresh at 12:00:30
      /// gives 30 seconds, which counts as online when DEVICE_SEEN_TIMEOUT is 30 or more. A seen
      /// later than LastRefresh gives a negative span and also counts as online. An unparseable
      /// seen returns false through the catch.
      /// </summary>
      public bool Online() {
        try {
          DateTime dt_seen = System.Convert.ToDateTime(seen).ToLocalTime();
          TimeSpan ts = VPNBox.LastRefresh - dt_seen;

          //se è minore di questo valore lo considero ONLINE!
          if (ts.TotalSeconds <= VPNBOX.DEVICE_SEEN_TIMEOUT) {
            return true;
          } else {
            return false;
          }
        }
        catch {
          return false;
        }
      }

      public DateTime Seen() {
        return ConvertDate(seen);
      }

      public string Status() {
        switch (status) {
         case VPNBOX.DEVICE_STATUS_NEW:
            return "NEW";
         case VPNBOX.DEVICE_STATUS_CONFIGURED:
            return "CONFIGURED";
         case VPNBOX.DEVICE_STATUS_CONFIGURATION_UPDATED:
           return "CONFIGURING...";
         case VPNBOX.DEVICE_STATUS_BAN:
           return "DISABLED";
         default:
           return "UNKNOWN";
        }
      }

      public bool IsConfiguring() {
        return (status == VPNBOX.DEVICE_STATUS_CONFIGURATION_UPDATED);
      }

      /// <summary>
      /// Being offline overrides every status with red, so only online devices are colored by
      /// status.
      /// </summary>
      public Color ForeColor() {
        if (Online()) {
          switch (status) {
            case VPNBOX.DEVICE_STATUS_NEW:
              return Color.Orange;
            case VPNBOX.DEVICE_STATUS_CONFIGURED:
              return Color.ForestGreen;
            case VPNBOX.DEVICE_STATUS_CONFIGURATION_UPDATED:
              return Color.YellowGreen;
            case VPNBOX.DEVICE_STATUS_BAN:
              return Color.Black;
            default:
              return Color.DarkGray;
          }
        } else {
          return Color.Red;
        }
      }

      public Color SelectionForeColor() {
        return Color.White;
      }

      /// <summary>
      /// This is true only for an online device in the configured state.
      /// </summary>
      public Boolean Ready() {
        return (Online() && status == VPNBOX.DEVICE_STATUS_CONFIGURED);
      }

      //Apertura web admin
      public bool OpenWebAdmin() {
        try {
          String host = null;
          if (VPNBox.P2P) {
            if (HasL2) {
              host = ip;
            } else {
              host = VPNBOX.DEFAULT_DEVICE_PTP_VPN_ADDRESS;
            }
          } else {
            host = vpn;
          }
          
          PingReply reply;
          using (Ping ping = new Ping()) {
            reply = ping.Send(host);
          }
          if (reply.Status == IPStatus.Success) {
            //Provo ad aprire
            Process.Start(String.Format("http://{0}:8080", host)); 
            return true;
          } else {
            return false;
          }
        }
        catch (Exception){
          return false;
        }
      }

      /// <summary>
      /// The four sentinel constants get labels, and any other level is shown out of 7, so 5 gives
      /// "5/7". Offline devices always show "-".
      /// </summary>
      public string Signal() {
        if (Online()) {
          switch (mobile_sig_lvl) {
            case VPNBOX.DEVICE_SIGNAL_UNASSIGNED:
              return "-";
            case VPNBOX.DEVICE_SIGNAL_UNSUPPORTED:
              return "UNSUPPORTED";
            case VPNBOX.DEVICE_SIGNAL_NO_MODEM:
              return "NO MODEM";
            case VPNBOX.DEVICE_SIGNAL_NO_NET:
              return "NOT REG";
            default:
              return String.Format("{0}/7", mobile_sig_lvl);
          }
        } else {
          return "-";
        }
      }

      /// <summary>
      /// conn_uptime is in minutes, and the hh:mm format drops whole days, so the day count is
      /// prefixed once the value exceeds 1440. For example, 1500 minutes formats as "01:00", and
      /// 1500/1440 = 1 is prefixed, giving "01:01:00".
      /// </summary>
      public string Uptime() {
        if (Online()) {
          //Si va a convertire la stringa in DateTime


          String cup = TimeSpan.FromMinutes(conn_uptime).ToString(@"hh\:mm");
          DateTime lastr = ConvertDate(conn_last_reconnect);

          if (conn_uptime > 1440) {
            cup = (conn_uptime / 1440).ToString().PadLeft(2,'0') + ":" + cup;
          }

          // The placeholders are out of order: {0} is the last reconnect, {1} the uptime and {2}
          // the reconnect count. A null conn_last_reconnect prints "never " instead of the default
          // date.
          return String.Format("Last {0}, N {2} (up {1})", conn_last_reconnect==null?"never ":lastr.ToString(), cup, conn_recconnect_count);
        } else {
          return "-";
        }
      }

      /// <summary>
      /// This reports the state of the first local-alarm entry, and false when there is no io data
      /// or no such entry.
      /// </summary>
      public bool Alarm {
        get {
          if (io == null) {
            return false;
          }
          foreach (io item in this.io.Values) {
            if (item.cfg == VPNBOX.IO_LOCAL_ALARM) {
              return item.STS();
            }
          }

          return false;
        }
      }

      /// <summary>
      /// This returns the raw sts of the alarm entry, or -1 when there is no io data or no alarm
      /// entry.
      /// </summary>
      public int AlarmIcon {
        get {
          if (io == null) {
            return -1;
          }

          foreach (io item in this.io.Values) {
            if (item.cfg == VPNBOX.IO_LOCAL_ALARM) {
              return item.sts;
            }
          }

          return -1;
        }
      }

      /// <summary>
      /// "NP" means there is no io data at all, while "NA" means there is io data but no alarm
      /// entry.
      /// </summary>
      public string AlarmLabel {
        get {
          if (io == null) {
            return "NP";
          }

          foreach (io item in this.io.Values) {
            if (item.cfg == VPNBOX.IO_LOCAL_ALARM) {
              return item.STSToString();
            }
          }

          return "NA";
        }
      }

      /// <summary>
      /// Both missing cases give gray; otherwise the color comes from the sts of the entry.
      /// </summary>
      public Color AlarmColor {
        get {
          if (io == null) {
            return Color.Gray;
          }

          foreach(io item in this.io.Values) {
            if (item.cfg == VPNBOX.IO_LOCAL_ALARM) {
              return item.STSToColor();
            }
          }

          return Color.Gray;
        }
      }
    }

    /// <summary>
    /// In the sts codes, 1 is active (true, "ON", red) and 0 is inactive (false, "OFF", green). A
    /// value of 2 shows as "-" in orange, and any other value gives false, "?" and red.
    /// </summary>
    public class io {
      public int sts { get; set; }
      public int cfg { get; set; }

      public Boolean STS() {
        switch (sts) {
          case 0:
            return false;
          case 1:
            return true;
          case 2:
            return false;
            default:
              return false;
        }
      }

      public string STSToString() {
        switch (sts) {
          case 0:
            return "OFF";
          case 1:
            return "ON";
          case 2:
            return "-";
          default:
            return "?";
        }
      }

      public Color STSToColor() {
        switch (sts) {
          case 0:
            return Color.ForestGreen;
          case 1:
            return Color.Red;
          case 2:
            return Color.Orange;
          default:
            return Color.Red;
        }
      }

      /// <summary>
      /// This labels the given name according to cfg, and unknown codes give the name followed by "
      /// ?".
      /// </summary>
      public string CFGToString(string name) {
        switch (cfg) {
          case VPNBOX.IO_GENERAL_INPUT:
            return String.Format("{0} INPUT", name);
          case VPNBOX.IO_LOCAL_ALARM:
            return String.Format("{0} ALARM", name);
          case VPNBOX.IO_REMOTE_ACCESS_ENABLE:
            return String.Format("{0} CONNECTION DISABLE", name);
          case VPNBOX.IO_GENERAL_OUTPUT:
            return String.Format("{0} OUTPUT", name);
          case VPNBOX.IO_REMOTE_TOGGLE:
            return String.Format("{0} TOGGLE", name);
          case VPNBOX.IO_REMOTE_ACCESS_ACTIVE:
            return String.Format("{0} VPN STATUS", name);
          case VPNBOX.IO_INVALID_MODE:
            return String.Format("{0} NA", name);
          default:
            return String.Format("{0} ?", name);
        }
      }
    }

    /// <summary>
    /// The static properties are shared by the whole process and read by ApiParser on every
    /// request; only ShowWaiter and HideWaiter require a subclass.
    /// </summary>
    public abstract class ConnectionManager {
      public static Boolean Connected { get; set;  }
      public static String Host { get; set; }
      public static String Username { get; set; }
      public static String Password { get; set; }

      public abstract void ShowWaiter();

      public abstract void HideWaiter();
    }
}
