/*
 * Lists the client devices returned by VPNBox in a grid, reloads them every ten seconds, and
 * starts connect, export, web and I/O actions from the row buttons. Reload fetches the list on a
 * Worker, and its completion handler fills the grid through UpdateGrid. UpdateGrid also records
 * the rows that are still configuring, for the animation timer, and then calls Autoconnect.
 * Connect and export both run VPNBox.Connect on a Worker and raise OnConnect with the answer. The
 * click handler, the workers and the completion handlers share _connect_device and _connect, so
 * every action sets the device before its worker starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using it.dratefen.utility;
using it.dratefen.vpnbox.api;
using vpnbox_workspace;
using vpn_center_client;
using Properties = vpn_center_client.Properties;

namespace vpn_center.controls
{
    /// <summary>
    /// Signature of OnConnect, which is raised only after VPNBox.Connect succeeds.
    /// </summary>
    public delegate void OnConnectEventHandler(object sender, DeviceEventArgs e);

    public class ClientDevices : UserControl
    {
        /// <summary>
        /// Set from outside; while it is true, the alarms button does not open the I/O form.
        /// </summary>
        public bool Connected { get; set; }
        /// <summary>
        /// False while a reload is running; timer ticks skip Reload then, so the timer does not
        /// start a second fetch.
        /// </summary>
        bool _status = true;
        /// <summary>
        /// Counts autoconnect attempts; once it is above zero, Autoconnect does nothing on any
        /// later reload.
        /// </summary>
        int retry = 0;
        /// <summary>
        /// 1 for connect and 2 for export; handed to OnConnect so its handler can tell the two
        /// apart.
        /// </summary>
        int _mode;
        /// <summary>
        /// Written by the worker thread and read on the UI thread only after the worker completes.
        /// </summary>
        List<Device> _devices;
        /// <summary>
        /// Key/value answer of VPNBox.Connect, passed to OnConnect as config.
        /// </summary>
        Dictionary<string, string> _connect;
        Device _connect_device;
        /// <summary>
        /// Rebuilt on each UpdateGrid from the devices reporting IsConfiguring; timerConfiguring
        /// animates the icon cell of these rows.
        /// </summary>
        List<DataGridViewRow> _configuringRows = new List<DataGridViewRow>();
        public event OnConnectEventHandler OnConnect;

        #region Construct

        /// <summary>
        /// The GIF frame dimension is read once here so that timerConfiguring can step frames by
        /// index.
        /// </summary>
        public ClientDevices()
        {
            Workspace.SetCulture();
            InitializeComponent();
            EnableTimer();
            gifImg = Properties.Resources.PROCESS_PROCESSING;
            dimension = new FrameDimension(gifImg.FrameDimensionsList[0]);
        }

        #endregion

        #region UI Utils
        /// <summary>
        /// Skips enabling while the control is hosted in the designer, so no reload runs there.
        /// </summary>
        public void EnableTimer()
        {
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                timerUpdate.Enabled = true;
            }
        }

        public void DisableTimer()
        {
            timerUpdate.Enabled = false;
        }

        /// <summary>
        /// _status gates reloads from the timer and btnUpdate gates manual ones; both change
        /// together.
        /// </summary>
        void EnableUI(bool status)
        {
            _status = status;
            btnUpdate.Enabled = status;
        }

        #endregion

        #region Update Client Devices

        /// <summary>
        /// The UI stays disabled until worker_RunWorkerCompleted re-enables it. The edit column
        /// shows only in P2P mode and the link column only otherwise; these are set once worker.Run
        /// returns, not when the fetch ends.
        /// </summary>
        public void Reload()
        {
            EnableUI(false);

            Worker worker = new Worker(worker_DoWork, null, worker_RunWorkerCompleted, false);
            worker.Run(null);

            gridDevices.Columns["edit"].Visible = VPNBox.P2P;
            gridDevices.Columns["link"].Visible = !VPNBox.P2P;
        }

        /// <summary>
        /// Clears the pending connection and re-enables the grid that Connect disabled.
        /// </summary>
        public void ResetData()
        {
            _connect = null;
            _connect_device = null;

            gridDevices.Enabled = true;
        }

        /// <summary>
        /// Exceptions are stored in e.Result instead of being thrown, so the completion handler
        /// treats a null Result as success.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _devices = VPNBox.ClientDevices();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// If a parser error is flagged and the fetch also succeeded, the warning is shown and the
        /// timer is stopped, but the success branch then updates the grid and enables the timer
        /// again.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableUI(true);
            if (VPNBox.HasParserError)
            {
                DisableTimer();
                HelperDialog.WarningDialog(String.Format(Properties.Resources.PARSER_ERROR, VPNBox.ParserError), null);
            }
            //ENABLE
            if (e.Result == null)
            {
                UpdateGrid();
                EnableTimer();
                return;
            }
            //DISABLE
            DisableTimer();                        
            // After a failed fetch the timer stays off until btnUpdate is clicked, because
            // btnUpdate_Click enables it again.
            HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ((Exception)e.Result).Message), null);
            vpn_center_client.Logging.Dump(((Exception)e.Result).Message, (Exception)e.Result);
        }

        #endregion
        #region UpdateGrid

        /// <summary>
        /// Rows are matched by mac plus imei. The grid shows the NOMODEM text in place of the
        /// fifteen-zero imei, so that text is mapped back before comparing. With no match an empty
        /// row is appended and its index returned, so every call yields a row to fill.
        /// </summary>
        int FindGridDevice(Device device)
        {
            foreach (DataGridViewRow row in gridDevices.Rows)
            {
                string mac = Convert.ToString(row.Cells["mac"].Value);
                string imei = (Convert.ToString(row.Cells["imei"].Value) == Properties.Resources.NOMODEM) ? "000000000000000" : Convert.ToString(row.Cells["imei"].Value);
                if (mac == device.mac && imei == device.imei)
                {
                    return row.Index;
                }
            }

            return gridDevices.Rows.Add();
        }

        /// <summary>
        /// This method never removes rows, so a device missing from the new list keeps its old row.
        /// The selected device is remembered before the loop and its row is selected again by id.
        /// </summary>
        private void UpdateGrid()
        {
            Device selected = null;
            if (gridDevices.SelectedRows.Count > 0)
            {
                selected = (Device)gridDevices.SelectedRows[0].Tag;
            }
            // Cleared first so that rows whose device has finished configuring stop being
            // animated.
            _configuringRows.Clear();
            foreach (Device device in _devices)
            {
                int index = FindGridDevice(device);

                gridDevices.Rows[index].Cells["tag"].Value = device.tag;
                gridDevices.Rows[index].Cells["imei"].Value = (device.imei == "000000000000000") ? Properties.Resources.NOMODEM : device.imei;
                gridDevices.Rows[index].Cells["mac"].Value = device.mac;
                gridDevices.Rows[index].Cells["configuration"].Value = device.Status() + " / " + device.Configuration();
                gridDevices.Rows[index].Cells["uptime"].Value = device.Uptime();
                gridDevices.Rows[index].Cells["signal"].Value = device.Signal();
                // With VPNBox.SL the seen cell also shows the up flag, e.g. "SERVICE ON DOWN";
                // otherwise only "SERVICE ON" or "SERVICE OFF".
                if (VPNBox.SL)
                {
                    gridDevices.Rows[index].Cells["seen"].Value = string.Format("SERVICE {0} {1}", (device.Online()) ? "ON" : "OFF", (device.up) ? "UP" : "DOWN");
                } else
                {
                    gridDevices.Rows[index].Cells["seen"].Value = string.Format("SERVICE {0}", (device.Online()) ? "ON" : "OFF");
                }                
                gridDevices.Rows[index].Cells["edit"].Value = "Connect";
                gridDevices.Rows[index].Cells["export"].Value = "Export";
                gridDevices.Rows[index].Cells["link"].Value = "Web";
                gridDevices.Rows[index].Tag = device;
                gridDevices.Rows[index].DefaultCellStyle.ForeColor = device.ForeColor();
                gridDevices.Rows[index].DefaultCellStyle.SelectionBackColor = device.ForeColor();
                gridDevices.Rows[index].DefaultCellStyle.SelectionForeColor = device.SelectionForeColor();
                // Any AlarmIcon value other than 0, 1 or 2 leaves the alarms button cell empty.
                switch (device.AlarmIcon)
                {
                    case 0: // io absent
                        gridDevices.Rows[index].Cells["alarm"].Value = Properties.Resources.alarm_off;
                        gridDevices.Rows[index].Cells["alarms"].Value = "I/O";
                        break;
                    case 1: // io present with no alarm
                        gridDevices.Rows[index].Cells["alarm"].Value = Properties.Resources.alarm_on;
                        gridDevices.Rows[index].Cells["alarms"].Value = "I/O";
                        break;
                    case 2: // io present but no status
                        gridDevices.Rows[index].Cells["alarm"].Value = Properties.Resources.alarm_na;
                        gridDevices.Rows[index].Cells["alarms"].Value = "I/O";
                        break;
                    default: // no icon
                        gridDevices.Rows[index].Cells["alarm"].Value = Properties.Resources.alarm_np;
                        gridDevices.Rows[index].Cells["alarms"].Value = null;
                        break;
                }
                // A configuring row keeps whatever icon it has until timerConfiguring replaces it.
                if (device.IsConfiguring())
                {
                    _configuringRows.Add(gridDevices.Rows[index]);
                }
                else
                {
                    gridDevices.Rows[index].Cells["icon"].Value = Properties.Resources.WebFormTemplate_11274_16x_color1;
                }
                if (selected != null && device.id == selected.id)
                {
                    gridDevices.Rows[index].Selected = true;
                }
            }
            // Runs after every grid update, but the retry counter lets it act at most once.
            Autoconnect();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            EnableTimer();
            Reload();
        }

        /// <summary>
        /// Header clicks have RowIndex -1 and are ignored. Any other click replaces _connect_device
        /// with the row's device and clears _connect before the column picks the action.
        /// </summary>
        private void gridDevices_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            _connect = null;
            _connect_device = (Device)gridDevices.Rows[e.RowIndex].Tag;
            switch (gridDevices.Columns[e.ColumnIndex].Name)
            {
                case "link":
                    if (!_connect_device.OpenWebAdmin())
                    {
                        // The message names the fixed P2P address in P2P mode, otherwise the
                        // device's vpn address.
                        HelperDialog.ErrorDialog(String.Format(Properties.Resources.DEVICE_NON_RAGGIUNGIBILE, ((VPNBox.P2P) ? VPNBOX.DEFAULT_DEVICE_PTP_VPN_ADDRESS : _connect_device.vpn)), null);
                    }
                    break;
                case "export":
                    // Export needs a downloaded configuration; it then runs VPNBox.Connect with
                    // mode 2, without disabling the grid or timer as Connect does.
                    _mode = 2;
                    if (_connect_device.status != (int)Device.static_ip_type.DOWNLOADED)
                    {
                        HelperDialog.ErrorDialog(Properties.Resources.DEVICE_NO_CFG, null);
                        return;
                    }
                    Worker worker = new Worker(worker_connect_DoWork, null, worker_connect_RunWorkerCompleted, false);
                    worker.Run(null);
                    break;
                // Connect sets mode 1 and runs the same worker as export.
                case "edit":
                    if (_connect_device.status != (int)Device.static_ip_type.DOWNLOADED)
                    {
                        HelperDialog.ErrorDialog(Properties.Resources.DEVICE_NO_CFG, null);
                        return;
                    }
                    Connect();                  
                    break;
                case "alarms":
                    // Opens the modal I/O form only when the device has I/O and Connected is
                    // false; otherwise the click does nothing.
                    if (_connect_device.HasIO && !Connected)
                    {
                        using (FormIO formIo = new FormIO(_connect_device))
                        {
                            formIo.ShowDialog();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Connects by the id of _connect_device; failures go into e.Result as in worker_DoWork.
        /// </summary>
        void worker_connect_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _connect = VPNBox.Connect(_connect_device.id);
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Re-enables the grid that Connect disabled, but not timerUpdate, which Connect stopped;
        /// list refresh stays off until something calls EnableTimer.
        /// </summary>
        void worker_connect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableUI(true);
            gridDevices.Enabled = true;
            if (e.Result == null)
            {
                if (OnConnect != null)
                {
                    // logged_user falls back to "UNKNOWN" when the answer lacks it; inuse compares
                    // already_logged with "true" ignoring case, so "TRUE" also counts.
                    string user = "UNKNOWN";
                    if (_connect.ContainsKey("logged_user"))
                    {
                        user = _connect["logged_user"];
                    }
                    OnConnect(this, new DeviceEventArgs()
                    {
                        config = _connect,
                        device = _connect_device,
                        mode = _mode,
                        inuse = (_connect["already_logged"].ToLower() == "true"),
                        logged_user = user
                    });
                }
            }
            else
            {
                HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ((Exception)e.Result).Message), null);
                vpn_center_client.Logging.Dump(((Exception)e.Result).Message, (Exception)e.Result);
            }
        }

        /// <summary>
        /// Skips the tick while a reload is still in progress.
        /// </summary>
        void timerUpdate_Tick(object sender, EventArgs e)
        {
            if (_status)
            {
                Reload();
            }
        }

        /// <summary>
        /// In non-P2P mode the chosen device is replaced by a fixed SINGLE-LAN device and the
        /// worker connects by that id. In P2P mode _connect_device must already be set, either by a
        /// grid click or by ConnectTo.
        /// </summary>
        public void Connect()
        {
            gridDevices.Enabled = false;
            timerUpdate.Enabled = false;
            if (!VPNBox.P2P)
            {
                _connect = null;
                _connect_device = new Device() { id = "SINGLE-LAN", tag = "SINGLE-LAN" };
            }
            _mode = 1; // CONNECT
            Worker worker = new Worker(worker_connect_DoWork, null, worker_connect_RunWorkerCompleted, false);
            worker.Run(null);
        }

        #endregion

        #region Animation

        /// <summary>
        /// One image object is shared by every animated cell, so all configuring rows show the same
        /// frame.
        /// </summary>
        Image gifImg;
        FrameDimension dimension;
        /// <summary>
        /// Current GIF frame, advanced by timerConfiguring_Tick.
        /// </summary>
        int index;

        /// <summary>
        /// Steps one frame per tick and wraps: with 8 frames, index runs 1 to 7 and then back to 0.
        /// Online configuring rows get the current frame and are repainted; offline ones get the
        /// static icon, which is written only when the cell holds a different bitmap.
        /// </summary>
        private void timerConfiguring_Tick(object sender, EventArgs e)
        {
            ++index;
            if (index > gifImg.GetFrameCount(dimension) - 1)
            {
                index = 0;
            }
            foreach (DataGridViewRow _row in _configuringRows)
            {
                if (((Device)_row.Tag).Online())
                {
                    gifImg.SelectActiveFrame(dimension, index);
                    _row.Cells["icon"].Value = gifImg;
                    gridDevices.InvalidateCell(_row.Cells["icon"]);
                }
                else
                {
                    if (Properties.Resources.WebFormTemplate_11274_16x_color1 != (Bitmap)_row.Cells["icon"].Value)
                    {
                        _row.Cells["icon"].Value = Properties.Resources.WebFormTemplate_11274_16x_color1;
                    }
                }
            }
        }

        #endregion

        #region Autoconnect

        /// <summary>
        /// Matches the id against imei, mac or device id and returns the first device in list
        /// order, or null when none match.
        /// </summary>
        Device FindDeviceBy(string id)
        {
            foreach (Device device in _devices)
            {
                if (device.imei == id || device.mac == id || device.id == id)
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// Connects only when the device is online and its configuration is downloaded. A null
        /// device reports the Main form's client value, and any other refusal reports the device
        /// imei.
        /// </summary>
        void ConnectTo(Device device)
        {
            if (device == null)
            {
                HelperDialog.ErrorDialog(String.Format(Properties.Resources.ERROR_DEVICE_NOT_FOUND, ((Main)ParentForm).Client), null);
                return;
            }
            if (device.Online() && device.status == (int)Device.static_ip_type.DOWNLOADED)
            {
                _connect_device = device;
                Connect();
                return;
            }
            HelperDialog.ErrorDialog(String.Format(Properties.Resources.ERROR_DEVICE_NOT_ONLINE, device.imei), null);
        }

        /// <summary>
        /// Acts only in P2P mode. A client id on the Main form is looked up in the list; without
        /// one, a list of exactly one device connects to it. retry is raised before ConnectTo, so a
        /// failed attempt is not repeated on later reloads.
        /// </summary>
        void Autoconnect()
        {
            if (!VPNBox.P2P)
            {
                return;
            }
            Main main = (Main)ParentForm;
            if (main.Client != null)
            {
                Device device = FindDeviceBy(main.Client);
                if (retry == 0)
                {
                    ++retry;
                    ConnectTo(device);
                }
            }
            else if (_devices.Count == 1 && retry == 0)
            {
                ++retry;
                ConnectTo(_devices[0]);
            }
        }

        #endregion

        #region Auto-Generated Component
        private System.Windows.Forms.Label labelDevices;
        private System.Windows.Forms.DataGridView gridDevices;
        private System.Windows.Forms.Button btnUpdate;
        /// <summary>
        /// Fires every ten seconds and calls Reload unless a reload is already running.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.DataGridViewImageColumn icon;
        private System.Windows.Forms.DataGridViewTextBoxColumn tag;
        private System.Windows.Forms.DataGridViewTextBoxColumn mac;
        private System.Windows.Forms.DataGridViewTextBoxColumn imei;
        private System.Windows.Forms.DataGridViewImageColumn alarm;
        private System.Windows.Forms.DataGridViewTextBoxColumn signal;
        private System.Windows.Forms.DataGridViewTextBoxColumn uptime;
        private System.Windows.Forms.DataGridViewTextBoxColumn seen;
        private System.Windows.Forms.DataGridViewTextBoxColumn configuration;
        private System.Windows.Forms.DataGridViewButtonColumn edit;
        private System.Windows.Forms.DataGridViewButtonColumn export;
        private System.Windows.Forms.DataGridViewButtonColumn link;
        private System.Windows.Forms.DataGridViewButtonColumn alarms;
        /// <summary>
        /// Enabled from construction and ticks at the default interval to drive the configuring
        /// animation.
        /// </summary>
        private System.Windows.Forms.Timer timerConfiguring;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDevices));
            this.labelDevices = new System.Windows.Forms.Label();
            this.gridDevices = new System.Windows.Forms.DataGridView();
            this.icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.tag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mac = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.alarm = new System.Windows.Forms.DataGridViewImageColumn();
            this.signal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uptime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.seen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.configuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.edit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.export = new System.Windows.Forms.DataGridViewButtonColumn();
            this.link = new System.Windows.Forms.DataGridViewButtonColumn();
            this.alarms = new System.Windows.Forms.DataGridViewButtonColumn();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.btnUpdate = new System.Windows.Forms.Button();
            this.timerConfiguring = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDevices
            // 
            resources.ApplyResources(this.labelDevices, "labelDevices");
            this.labelDevices.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDevices.Name = "labelDevices";
            // 
            // gridDevices
            // 
            resources.ApplyResources(this.gridDevices, "gridDevices");
            this.gridDevices.AllowUserToAddRows = false;
            this.gridDevices.AllowUserToResizeRows = false;
            this.gridDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.icon,
            this.tag,
            this.mac,
            this.imei,
            this.alarm,
            this.signal,
            this.uptime,
            this.seen,
            this.configuration,
            this.edit,
            this.export,
            this.link,
            this.alarms});
            this.gridDevices.MultiSelect = false;
            this.gridDevices.Name = "gridDevices";
            this.gridDevices.ReadOnly = true;
            this.gridDevices.RowHeadersVisible = false;
            this.gridDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDevices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDevices_CellContentClick);
            // 
            // icon
            // 
            this.icon.FillWeight = 50F;
            resources.ApplyResources(this.icon, "icon");
            this.icon.Name = "icon";
            this.icon.ReadOnly = true;
            // 
            // tag
            // 
            this.tag.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.tag, "tag");
            this.tag.Name = "tag";
            this.tag.ReadOnly = true;
            // 
            // mac
            // 
            this.mac.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.mac, "mac");
            this.mac.Name = "mac";
            this.mac.ReadOnly = true;
            // 
            // imei
            // 
            this.imei.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.imei, "imei");
            this.imei.Name = "imei";
            this.imei.ReadOnly = true;
            // 
            // alarm
            // 
            resources.ApplyResources(this.alarm, "alarm");
            this.alarm.Name = "alarm";
            this.alarm.ReadOnly = true;
            // 
            // signal
            // 
            resources.ApplyResources(this.signal, "signal");
            this.signal.Name = "signal";
            this.signal.ReadOnly = true;
            // 
            // uptime
            // 
            resources.ApplyResources(this.uptime, "uptime");
            this.uptime.Name = "uptime";
            this.uptime.ReadOnly = true;
            // 
            // seen
            // 
            this.seen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.seen, "seen");
            this.seen.Name = "seen";
            this.seen.ReadOnly = true;
            // 
            // configuration
            // 
            this.configuration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.configuration, "configuration");
            this.configuration.Name = "configuration";
            this.configuration.ReadOnly = true;
            // 
            // edit
            // 
            resources.ApplyResources(this.edit, "edit");
            this.edit.Name = "edit";
            this.edit.ReadOnly = true;
            // 
            // export
            // 
            resources.ApplyResources(this.export, "export");
            this.export.Name = "export";
            this.export.ReadOnly = true;
            // 
            // link
            // 
            resources.ApplyResources(this.link, "link");
            this.link.Name = "link";
            this.link.ReadOnly = true;
            // 
            // alarms
            // 
            resources.ApplyResources(this.alarms, "alarms");
            this.alarms.Name = "alarms";
            this.alarms.ReadOnly = true;
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 10000;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Image = global::vpn_center_client.Properties.Resources.Synchronize_16xMD;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // timerConfiguring
            // 
            this.timerConfiguring.Enabled = true;
            this.timerConfiguring.Tick += new System.EventHandler(this.timerConfiguring_Tick);
            // 
            // ClientDevices
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridDevices);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.labelDevices);
            this.Name = "ClientDevices";
            ((System.ComponentModel.ISupportInitialize)(this.gridDevices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
