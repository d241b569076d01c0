/*
 * ClientDevices lists the user's devices and raises OnConnect, which either exports the device's
 * OpenVPN configuration to a chosen folder or writes it to a temporary file and starts openvpn on
 * it. The process's output and error lines are moved to the UI thread and passed to the try box
 * through ConnectionManager, and the line "Initialization Sequence Completed" marks the list as
 * connected. Disconnect clears the process, the temporary configuration and the status, then
 * restarts the list's timer; Logout, closing the window and a failed mode 1 connect all go through
 * it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using it.dratefen.utility;
using it.dratefen.vpnbox.api;
using vpn_center.controls;
using vpn_center_login;

namespace vpn_center_client
{
    /// <summary>
    /// The main window: the devices of the logged-in user, and the OpenVPN connection to one.
    /// </summary>
    public class Main : Form, IClient
    {
        /// <summary>
        /// The device to connect to at start (IMEI, MAC or id), from the command line; null without
        /// one.
        /// </summary>
        public string Client { get; private set; }

        ClientDevices clientDevices;
        FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        Button btnLogout = new Button { Text = "Logout", AutoSize = true };
        Button btnServices = new Button { Text = "Services", AutoSize = true };
        Button btnConnect = new Button { Text = "Connect", AutoSize = true };
        Button btnDisconnect = new Button { Text = "Disconnect", AutoSize = true, Enabled = false };
        Label labelStatus = new Label { AutoSize = true, Padding = new Padding(0, 8, 0, 0), Visible = false };
        TextBox textTry = new TextBox { Dock = DockStyle.Bottom, Height = 120, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Visible = false };
        /// <summary>
        /// The running openvpn process, null before the first connect and after Disconnect;
        /// OpenVPNMessage compares against it to drop output from a process that is no longer
        /// current.
        /// </summary>
        Process _openvpn;
        Device _device;

        public Main(string client)
        {
            Client = client;
            ConnectionManager.Main = this;
            Text = "VPN Center Client";
            ClientSize = new Size(900, 520);
            panelButtons.Controls.AddRange(new Control[] { btnLogout, btnServices, btnConnect, btnDisconnect, labelStatus });
            Controls.Add(textTry);
            Controls.Add(panelButtons);
            NewClientDevices();
            btnLogout.Click += btnLogout_Click;
            btnServices.Click += btnServices_Click;
            btnConnect.Click += btnConnect_Click;
            btnDisconnect.Click += btnDisconnect_Click;
            // The title and rows are filled when the window is first loaded, not while it is
            // built.
            Load += delegate { LoadDevices(); };
        }

        /// <summary>
        /// A new device list, with no rows and its autoconnect still to come, in front of the other
        /// controls so that it fills the room they leave.
        /// </summary>
        void NewClientDevices()
        {
            clientDevices = new ClientDevices { Dock = DockStyle.Fill };
            clientDevices.OnConnect += clientDevices_OnConnect;
            Controls.Add(clientDevices);
            Controls.SetChildIndex(clientDevices, 0);
        }

        void LoadDevices()
        {
            // For user client on a box named X, the title reads "VPN Center Client - client@X".
            Text = String.Format("VPN Center Client - {0}@{1}", ConnectionManager.Username, VPNBox.Name);
            // In single-LAN mode the grid has no Connect column: this button connects instead.
            btnConnect.Visible = VPNBox.SL;
            clientDevices.Reload();
        }

        public bool IsConnected()
        {
            return clientDevices.Connected;
        }

        /// <summary>
        /// Brings the login back; once it succeeds, a new device list loads the new user's devices,
        /// and the program ends when it is cancelled.
        /// </summary>
        public void Restart()
        {
            // The old list's timer is stopped before the window hides, so it does not refresh
            // while the login is open.
            clientDevices.DisableTimer();
            Hide();
            // ShowDialog blocks until the login closes; only OK counts as success.
            if (new Login().ShowDialog() != DialogResult.OK)
            {
                Close();
                return;
            }
            // Disposing the old list also removes it from this form's controls before the new one
            // is added.
            clientDevices.Dispose();
            NewClientDevices();
            Show();
            LoadDevices();
        }

        public void ShowStatus(string message)
        {
            // A null message shows "Please wait...".
            labelStatus.Text = message ?? "Please wait...";
            labelStatus.Visible = true;
        }

        public void HideStatus()
        {
            labelStatus.Visible = false;
        }

        public void ShowTry()
        {
            textTry.Clear();
            textTry.Visible = true;
        }

        public void HideTry()
        {
            textTry.Visible = false;
        }

        public void MessageTry(string message)
        {
            textTry.AppendText(message + Environment.NewLine);
        }

        void clientDevices_OnConnect(object sender, DeviceEventArgs e)
        {
            try
            {
                // Mode 2 asks for an export only: no openvpn is started and the current connection
                // is untouched.
                if (e.mode == 2)
                {
                    Export(e);
                    return;
                }
                // A device in use is only warned about; the connection still goes ahead.
                if (e.inuse)
                {
                    HelperDialog.WarningDialog(String.Format("The device is in use by {0}.", e.logged_user), this);
                }
                _device = e.device;
                // The path is quoted in the argument so that a path with spaces stays one
                // argument.
                string config = PTP.SaveTempConfig(e.device, e.config);
                ConnectionManager.ShowTry();
                ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(Path.Combine(OpenVPNBase.PATH_INSTALL(), "bin"), "openvpn"), String.Format("--config \"{0}\"", config));
                // UseShellExecute must be false for the output and error redirects below;
                // CreateNoWindow hides openvpn's console.
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                _openvpn = new Process { StartInfo = psi };
                _openvpn.OutputDataReceived += openvpn_DataReceived;
                _openvpn.ErrorDataReceived += openvpn_DataReceived;
                _openvpn.Start();
                // Asynchronous reading can only begin after Start; reading both streams keeps
                // either from filling up and stalling openvpn.
                _openvpn.BeginOutputReadLine();
                _openvpn.BeginErrorReadLine();
                btnDisconnect.Enabled = true;
            }
            catch (Exception ex)
            {
                HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), this);
                Logging.Dump(ex.Message, ex);
                // Only a failed mode 1 connect is torn down with Disconnect; other modes just show
                // and log the error.
                if (e.mode == 1)
                {
                    Disconnect();
                }
            }
        }

        void openvpn_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null Data marks the end of a stream and is not forwarded.
            if (e.Data != null)
            {
                // The event comes on a pool thread; BeginInvoke moves the line to the UI thread
                // without blocking the reader, and passes the sender so the line stays tied to its
                // process.
                BeginInvoke(new Action<Process, string>(OpenVPNMessage), sender, e.Data);
            }
        }

        void OpenVPNMessage(Process openvpn, string message)
        {
            // Lines of an OpenVPN already ended by Disconnect are dropped.
            if (openvpn != _openvpn)
            {
                return;
            }
            ConnectionManager.MessageTry(message);
            // Until this line arrives every output line only goes to the try box; on it the box
            // hides and the list is marked connected.
            if (message.Contains("Initialization Sequence Completed"))
            {
                ConnectionManager.HideTry();
                ShowStatus(String.Format("Connected to {0}", _device.tag));
                clientDevices.Connected = true;
            }
        }

        void Disconnect()
        {
            OpenVPNBase.CloseAppendedOpenSSL();
            // Cleared before the rest of the clean-up, so lines still queued from this process are
            // dropped by OpenVPNMessage.
            _openvpn = null;
            PTP.CleanTempConfig(ConnectionManager.Username);
            ConnectionManager.HideTry();
            HideStatus();
            btnDisconnect.Enabled = false;
            clientDevices.Connected = false;
            clientDevices.ResetData();
            clientDevices.EnableTimer();
        }

        void Export(DeviceEventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Writes the .ovpn with its key, certificate and auth files, named after the
                    // device's tag, into the folder and returns the .ovpn path.
                    string path = PTP.SaveUserConfig(e.device, e.config, dialog.SelectedPath);
                    HelperDialog.InfoDialog(String.Format("Configuration saved in {0}", path));
                }
            }
        }

        void btnDisconnect_Click(object sender, EventArgs e)
        {
            Disconnect();
        }

        void btnConnect_Click(object sender, EventArgs e)
        {
            // The button is visible only in single-LAN mode, set in LoadDevices.
            clientDevices.Connect();
        }

        void btnServices_Click(object sender, EventArgs e)
        {
            using (Services services = new Services())
            {
                services.ShowDialog(this);
            }
        }

        void btnLogout_Click(object sender, EventArgs e)
        {
            if (_openvpn != null)
            {
                Disconnect();
            }
            ConnectionManager.Logout();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing while connected disconnects first, so the temporary configuration is cleaned
            // before the window goes.
            if (_openvpn != null)
            {
                Disconnect();
            }
            base.OnFormClosing(e);
        }
    }
}
