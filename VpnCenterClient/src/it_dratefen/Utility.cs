/*
 * Small helpers used across the program: a non-blank string check, message boxes, a
 * BackgroundWorker wrapper, a list of the machine's IPv4 addresses and the thread culture setting.
 * They share no state, and each class can be called on its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace it.dratefen.utility
{
    public static class HelperValidator
    {
        public static bool IsValidString(string value)
        {
            // False for null, for the empty string and for strings of only spaces, tabs or line
            // breaks.
            return !String.IsNullOrWhiteSpace(value);
        }
    }

    public static class HelperDialog
    {
        public static void ErrorDialog(string message, IWin32Window owner)
        {
            MessageBox.Show(owner, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void WarningDialog(string message, IWin32Window owner)
        {
            MessageBox.Show(owner, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Unlike the other two, this box has no owner window, so it is not tied to any form.
        /// </summary>
        public static void InfoDialog(string message)
        {
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// A BackgroundWorker joined to its handlers; the completed handler runs on the thread that
    /// called Run.
    /// </summary>
    public class Worker
    {
        readonly BackgroundWorker _worker = new BackgroundWorker();

        public Worker(DoWorkEventHandler doWork, ProgressChangedEventHandler progressChanged, RunWorkerCompletedEventHandler runWorkerCompleted, bool supportsCancellation)
        {
            _worker.DoWork += doWork;
            // Progress reporting is turned on only when a handler is given; calling ReportProgress
            // without it throws InvalidOperationException.
            if (progressChanged != null)
            {
                _worker.WorkerReportsProgress = true;
                _worker.ProgressChanged += progressChanged;
            }
            _worker.RunWorkerCompleted += runWorkerCompleted;
            _worker.WorkerSupportsCancellation = supportsCancellation;
        }

        public void Run(object argument)
        {
            // RunWorkerAsync throws InvalidOperationException if this worker is still busy, so one
            // Worker runs one job at a time.
            _worker.RunWorkerAsync(argument);
        }
    }
}

namespace DratefenUtility
{
    public class IPAddr
    {
        public string IP { get; set; }
        public string Netmask { get; set; }
    }

    public static class HelperNetwork
    {
        /// <summary>
        /// The IPv4 addresses of this machine's interfaces, each with its netmask.
        /// </summary>
        public static List<IPAddr> NetworkInterfacesIpList()
        {
            var ret = new List<IPAddr>();
            // Every interface is read whatever its state, loopback included.
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                {
                    // Only IPv4 addresses are kept; IPv6 entries are skipped.
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ret.Add(new IPAddr { IP = ua.Address.ToString(), Netmask = ua.IPv4Mask.ToString() });
                    }
                }
            }
            return ret;
        }
    }
}

namespace vpnbox_workspace
{
    public static class Workspace
    {
        /// <summary>
        /// The program shows and reads its texts, numbers and dates in one culture.
        /// </summary>
        public static void SetCulture()
        {
            // Set for the calling thread only; threads started later take the process default, not
            // this.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        }
    }
}
