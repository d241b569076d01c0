/*
 * Manages the OpenVPN service from a form: it installs the service configuration, uninstalls it,
 * starts, stops and restarts the service, and shows the current user's log. Installing happens in
 * two steps. The click handler stops the service and runs Worker with the connect handlers, and
 * the completion handler saves the returned configuration and starts the service. A timer polls
 * the service state into a label. Every action catches its own exceptions and shows an error
 * dialog, and all but saving the log also write the error to Logger.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;

using it.dratefen.utility;
using it.dratefen.vpnbox.api;
using it.dratefen.logger;
using vpnbox_workspace;

using vpn_center_client.Properties;
using System.ComponentModel;

namespace vpn_center_client {
	public partial class Services : Form {
		/// <summary>
		/// Shared install state: btnInstall_Click sets this before the worker runs, DoWork reads
		/// its id, and the completion handler passes it to PTP.SaveServiceConfig.
		/// </summary>
		Device _connect_device;
		/// <summary>
		/// Filled by worker_connect_DoWork from VPNBox.Connect and read only by the completion
		/// handler, which runs after it.
		/// </summary>
		Dictionary<string, string> _connect;

		public Services() {
			Workspace.SetCulture();
			InitializeComponent();
			// Status polling is skipped when the form is opened in the designer.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime) {
				timerStatus.Enabled = true;
			}
			if (File.Exists(LogFileName()))
				textBoxStatus.Text = LoadFile(LogFileName());
		}

		private string LogFileName() {
			return Path.Combine(Path.Combine(OpenVPNBase.PATH_INSTALL(), @"log\"), ConnectionManager.Username + ".log");
		}

		private void EnableUI(bool status) {
		}

		/// <summary>
		/// Any exception is put in e.Result instead of being thrown, so a null Result tells the
		/// completion handler that Connect succeeded.
		/// </summary>
		private void worker_connect_DoWork(object sender, DoWorkEventArgs e) {
			try {
				_connect = VPNBox.Connect(_connect_device.id);
			}
			catch (Exception ex) {
				e.Result = ex;
			}
		}

		private void worker_connect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			EnableUI(true);
			if (e.Result == null) {
				try {
					// The configuration must be saved before the service starts. Any failure in
					// these steps is reported like a connect failure.
					PTP.SaveServiceConfig(_connect_device, _connect);
					OpenVPNBase.StartService();
					HelperDialog.InfoDialog(Resources.SERVIZIO_INSTALLATO);
				}
				catch (Exception ex) {
					HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
					Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
				}
			}
			else {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ((Exception)e.Result).Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ((Exception)e.Result).Message), (Exception)e.Result);
			}
		}

        private void btnRestart_Click(object sender, EventArgs e)
        {
			try {
				OpenVPNBase.RestartService();
                HelperDialog.InfoDialog("Service restarted.");
			}
			catch (Exception ex) {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
			}
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			try {
				OpenVPNBase.StopService();
                HelperDialog.InfoDialog("Service stopped.");
			}
			catch (Exception ex) {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
			}
        }

		/// <summary>
		/// Reloads the whole file on each click. A missing file only shows a dialog and leaves the
		/// current text unchanged.
		/// </summary>
		private void btnUpdate_Click(object sender, EventArgs e)
		{
			if(File.Exists(LogFileName()))
				textBoxStatus.Text = LoadFile(LogFileName());
			else
				HelperDialog.ErrorDialog(Resources.LOG_NOT_EXIST, null);
		}

		private string LoadFile(string filename) {
			try {
				// FileShare.ReadWrite lets the log be read while another process still has it open
				// for writing.
				using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					using (StreamReader sr = new StreamReader(fs)) {
						return sr.ReadToEnd();
					}
				}
			}catch(Exception exc) {
				HelperDialog.ErrorDialog(String.Format("Error loading log file: {0}", exc.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", exc.Message), exc);
			}
			// Reached only after an error was shown and logged, so callers receive null as the
			// text.
			return null;
		}

        private void btnInstall_Click(object sender, EventArgs e)
        {
			try {
				// The service is stopped before connecting, and it is started again only by the
				// completion handler if connecting succeeds.
				OpenVPNBase.ChangeServiceStartMode();
				OpenVPNBase.StopService();
				// A fixed id of "SINGLE-LAN" is used as both the id and the tag of the device.
				_connect_device = new Device { id = "SINGLE-LAN", tag = "SINGLE-LAN" };
				Worker worker = new Worker(worker_connect_DoWork, null, worker_connect_RunWorkerCompleted, false);
				worker.Run(null);
			}
			catch (Exception ex) {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
			}
		}

		/// <summary>
		/// Runs once every 1000 ms, as the designer sets the interval. Each tick queries the
		/// service and maps its status to a text and a colour.
		/// </summary>
		private void timerStatus_Tick(object sender, EventArgs e)
		{
			switch (OpenVPNBase.ServiceStatus()) {
				case ServiceControllerStatus.Running:
					labelStatus.Text = "Running";
					labelStatus.ForeColor = Color.ForestGreen;
					break;
				case ServiceControllerStatus.Stopped:
					labelStatus.Text = "Stopped";
					labelStatus.ForeColor = Color.Red;
					break;
				case ServiceControllerStatus.Paused:
					labelStatus.Text = "Paused";
					labelStatus.ForeColor = Color.Orange;
					break;
				case ServiceControllerStatus.StopPending:
					labelStatus.Text = "Stopping";
					labelStatus.ForeColor = Color.LightGoldenrodYellow;
					break;
				case ServiceControllerStatus.StartPending:
					labelStatus.Text = "Starting";
					labelStatus.ForeColor = Color.Green;
					break;
				// Covers the remaining statuses, such as ContinuePending and PausePending.
				default:
					labelStatus.Text = "Status Changing";
					labelStatus.ForeColor = Color.OrangeRed;
					break;
			}
		}

		private void btnUninstall_Click(object sender, EventArgs e)
		{
			try {
				// Reverses install: it sets manual start, removes the user's saved configuration,
				// and then stops the service.
				OpenVPNBase.ChangeServiceStartManual();
				PTP.CleanServiceConfig(ConnectionManager.Username);
				OpenVPNBase.StopService();
				HelperDialog.InfoDialog("Service uninstalled.");
			}
			catch (Exception ex) {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
			}
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			try {
				OpenVPNBase.StartService();
				HelperDialog.InfoDialog("Service started.");
			}
			catch (Exception ex) {
				HelperDialog.ErrorDialog(String.Format("ERROR: {0}", ex.Message), null);
				Logger.Add(LogLevel.ERROR, String.Format("OPENVPN SERVICE ERROR [{0}]", ex.Message), ex);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try {
				using (SaveFileDialog sf = new SaveFileDialog {
					Filter = "Logs|*.log",
					Title = Resources.LOG_SAVE_TITLE
				}) {
					if (sf.ShowDialog() == DialogResult.OK) {
						// Saves the text currently shown, which may be older than the file on disk
						// if Update has not been clicked.
						File.WriteAllText(sf.FileName, textBoxStatus.Text);
						HelperDialog.InfoDialog(Resources.LOG_SAVE_MESSAGE);
					}
				}
			}
			catch(Exception exc) {
				// Unlike the other handlers, this error is only shown and is not written to
				// Logger.
				HelperDialog.ErrorDialog(String.Format(Resources.GENERAL_ERROR, exc.Message), null);
			}
		}
	}
}
