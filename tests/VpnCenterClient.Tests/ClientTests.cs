/*
 * Drives the client's windows in the test process: each test starts a Box, logs in through
 * box.Login and VPNBox.Init, opens Main with Show and works its controls by finding them in the
 * control tree. Clicks are posted with BeginInvoke and messages pumped, so a modal dialog they
 * open cannot block the test; Ui.Until then waits for the result, and Ui.Messages and Ui.OnDialog
 * see the dialogs that came up. Ui is static, so the constructor resets it for each test, and
 * Dispose closes the main window, which disconnects any running openvpn, before the box is
 * disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using it.dratefen.vpnbox.api;
using vpn_center.controls;
using vpn_center_client;
using ConnectionManager = it.dratefen.vpnbox.api.ConnectionManager;
using vpn_center_login;
using Xunit;

namespace VpnCenterClient.Tests
{
    /// <summary>
    /// The client program's windows against the VPN Box stand-in, with the stand-in OpenVPN.
    /// </summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// DataGridView's protected OnCellContentClick, called by reflection to click a cell's
        /// content without a mouse.
        /// </summary>
        static readonly MethodInfo CellContentClick = typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// The folder where the tests look for the client.* files a connection writes.
        /// </summary>
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "svc");
        Box box;
        Main main;

        public ClientTests()
        {
            Ui.Messages.Clear();
            Ui.OnDialog = null;
        }

        public void Dispose()
        {
            if (main != null)
            {
                main.Close();
                main.Dispose();
            }
            box.Dispose();
        }

        /// <summary>
        /// Logs in as the data file's client user, with the devices polled so that they are online,
        /// and opens the main window.
        /// </summary>
        void Open(string client = null, string data = "stubs/vpnbox/devices.json", string mode = null)
        {
            // Devices 1, 2 and 3 are polled before the client logs in; VPNBox.Init is the call
            // Login's OK makes.
            box = new Box(data: data, mode: mode);
            box.Poll("1", "2", "3");
            box.Login("client", "client");
            VPNBox.Init();
            main = new Main(client);
            // Show, not ShowDialog, so the test thread goes on; the window's Load fills the grid.
            main.Show();
        }

        DataGridView Grid
        {
            // Looked up each time because Restart replaces the ClientDevices that holds the grid.
            get { return Devices.Controls.OfType<DataGridView>().Single(); }
        }

        ClientDevices Devices
        {
            get { return main.Controls.OfType<ClientDevices>().Single(); }
        }

        DataGridViewRow Row(string tag)
        {
            // Rows fill after the window shows, so the tag is waited for before the row is taken.
            Assert.True(Ui.Until(() => Grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["tag"].Value == tag)));
            return Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["tag"].Value == tag);
        }

        void Click(string column, string tag)
        {
            int row = Row(tag).Index;
            // The row index is taken first, and the click posted to the grid's thread.
            Grid.BeginInvoke(new Action(() => CellContentClick.Invoke(Grid, new object[] { new DataGridViewCellEventArgs(Grid.Columns[column].Index, row) })));
            Ui.Pump(300);
        }

        static void Click(Button button)
        {
            button.BeginInvoke(new Action(button.PerformClick));
            Ui.Pump(300);
        }

        Button MainButton(string text)
        {
            return main.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text);
        }

        static void LogIn(Login login, string host, string username, string password)
        {
            // The boxes come in the order AddField added them: host, username, password.
            TextBox[] boxes = login.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = host;
            boxes[1].Text = username;
            boxes[2].Text = password;
            // AcceptButton is Login's OK button, so this runs the real login.
            login.AcceptButton.PerformClick();
        }

        static bool OpenVpnRuns()
        {
            // Counts any openvpn process on the machine, not only the one this test started.
            return Process.GetProcessesByName("openvpn").Length > 0;
        }

        void Connected()
        {
            // The "edit" column is the grid's connect column.
            Click("edit", "Plant A");
            Assert.True(Ui.Until(() => main.IsConnected()));
        }

        [Theory]
        [InlineData("localhost:1", "client", "Communication error with the server (HTTP)")]
        [InlineData("BOX", "wrong", "Error, authentication fail [3]")]
        public void LoginErrorIsShownAndTheLoginStays(string host, string password, string message)
        {
            box = new Box();
            var login = new Login();
            login.Show();
            // Posted so that the error dialog the login raises does not block this thread; "BOX"
            // is replaced by the running box's address.
            login.BeginInvoke(new Action(() => LogIn(login, host == "BOX" ? box.Host : host, "client", password)));

            Assert.True(Ui.Until(() => Ui.Messages.Contains(message)));
            // The failed login leaves the dialog open, and the right password then closes it with
            // OK.
            Assert.NotEqual(DialogResult.OK, login.DialogResult);
            Assert.True(login.Visible);
            LogIn(login, box.Host, "client", "client");
            Assert.Equal(DialogResult.OK, login.DialogResult);
            login.Close();
        }

        [Fact]
        public void MainListsTheUsersDevicesAndRefreshes()
        {
            Open();
            DataGridViewRow a = Row("Plant A"), b = Row("Plant B"), c = Row("Plant C");

            // Plant A's row, column by column: IMEI, MAC, configuration text with port, network
            // and VPN address, signal as level out of 7, last seen, and I/O in the alarms column.
            Assert.Equal(new object[] { "356938035643809", "00:1A:2B:3C:4D:01", "CONFIGURED / Port: 1195 network 127.0.20.0/255.255.255.0 (VPN 127.0.10.2)", "5/7", "SERVICE ON", "I/O" },
                new[] { "imei", "mac", "configuration", "signal", "seen", "alarms" }.Select(column => a.Cells[column].Value).ToArray());
            Assert.Contains("(up 01:01:00)", (string)a.Cells["uptime"].Value);
            Assert.Equal(new object[] { "NOMODEM", "NO MODEM", null }, new[] { "imei", "signal", "alarms" }.Select(column => b.Cells[column].Value).ToArray());
            Assert.StartsWith("CONFIGURING... / ", (string)c.Cells["configuration"].Value);
            // The icon cell fills later than the text cells.
            Assert.True(Ui.Until(() => c.Cells["icon"].Value != null));

            // A rename by the supervisor shows after the list's own refresh button, with the
            // device back to configuring.
            box.Login("supervisor", "supervisor");
            VPNBox.DeviceUpdateConfiguration("2", "Plant B2", null, null);
            box.Login("client", "client");
            Click(Devices.Controls.OfType<Button>().Single());
            Assert.StartsWith("CONFIGURING...", (string)Row("Plant B2").Cells["configuration"].Value);

            // Without a click, the timer's refresh picks up the second rename within 15 seconds,
            // on the same row object, with the row count unchanged.
            box.Login("supervisor", "supervisor");
            VPNBox.DeviceUpdateConfiguration("2", "Plant B3", null, null);
            box.Login("client", "client");
            Assert.True(Ui.Until(() => (string)b.Cells["tag"].Value == "Plant B3", 15000));
            Assert.Equal(3, Grid.Rows.Count);
        }

        [Fact]
        public void IoColumnOpensTheDevicesInputsAndOutputs()
        {
            Open();
            string[] labels = null;
            // Collects the visible labels of the I/O control in the dialog that opens.
            Ui.OnDialog = form =>
            {
                labels = form.Controls.OfType<AdminDeviceIO>().Single().Controls.OfType<Label>().Where(l => l.Visible).Select(l => l.Text).ToArray();
                return true;
            };

            Click("alarms", "Plant A");

            Assert.True(Ui.Until(() => labels != null));
            // Sorted ordinal, so the check does not depend on layout order.
            Assert.Equal(new[] { "-", "DI1 ALARM", "DI2 INPUT", "DIDO1 VPN STATUS", "DO1 OUTPUT", "OFF", "ON", "ON" }, labels.OrderBy(l => l, StringComparer.Ordinal));
        }

        [Fact]
        public void LogoutBringsTheLoginBackAndTheDevicesAfterIt()
        {
            Open();
            Row("Plant A");
            box.Login("device", "device");
            // A new device in its own group, and a user mara who sees only that group.
            string id = VPNBox.Register("Depot", "356938035643811", "00:1A:2B:3C:4D:11", "127.0.33.0", "255.255.255.0");
            box.Login("supervisor", "supervisor");
            int group = VPNBox.GroupAdd("Depots");
            VPNBox.GroupAssociate(group, id);
            VPNBox.UsersAdd("mara", "mara", group, "127.0.0.1", "0.0.0.0");
            box.Login("client", "client");
            // "unset" tells "no Login seen yet" apart from a null username.
            string usernameAtLogin = "unset";
            Ui.OnDialog = form =>
            {
                // Only the first Login that opens is answered, as mara.
                if (usernameAtLogin == "unset" && form is Login)
                {
                    usernameAtLogin = ConnectionManager.Username;
                    LogIn((Login)form, box.Host, "mara", "mara");
                }
                return false;
            };

            Click(MainButton("Logout"));

            Assert.True(Ui.Until(() => usernameAtLogin != "unset" && main.Visible));
            // When the login opened, the logout had already cleared the username.
            Assert.Null(usernameAtLogin);
            Assert.Equal("mara", ConnectionManager.Username);
            Assert.True(Ui.Until(() => Grid.Rows.Count == 1 && (string)Row("Depot").Cells["imei"].Value == "356938035643811"));
        }

        [Fact]
        public void ABadDeviceRecordShowsTheParserError()
        {
            string data = Path.Combine(Path.GetTempPath(), "bad-devices.json");
            // A text signal level in Plant B's record makes it unreadable.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Box.Top, "stubs/vpnbox/devices.json")).Replace("\"mobile_sig_lvl\": 99", "\"mobile_sig_lvl\": \"strong\""));
            Open(data: data);

            Assert.True(Ui.Until(() => Ui.Messages.Any(m => m.StartsWith("A device record could not be read: Plant B IMEI 000000000000000"))));
        }

        [Fact]
        public void ConnectRunsOpenVpnWithTheDevicesConfiguration()
        {
            Open();
            Connected();

            // The connect writes client.ovpn to the temporary folder with the box address and port
            // 1195, the CA file as a full path and no placeholder left.
            string conf = File.ReadAllText(Path.Combine(Temp, "client.ovpn"));
            Assert.Contains(String.Format("remote {0} 1195", box.Host), conf);
            Assert.Contains(String.Format("ca \"{0}\"", Path.Combine(Temp, "client_ca.crt")), conf);
            Assert.DoesNotContain("{", conf);
            Assert.True(OpenVpnRuns());
            // The try box is the window's only TextBox; it keeps openvpn's output lines.
            string lines = main.Controls.OfType<TextBox>().Single().Text;
            Assert.Contains("Using file " + Path.Combine(Temp, "client.auth"), lines);
            Assert.Contains("Initialization Sequence Completed", lines);
            Assert.True(MainButton("Disconnect").Enabled);

            // While connected, the I/O column opens no dialog.
            bool opened = false;
            Ui.OnDialog = form => opened = true;
            Click("alarms", "Plant A");
            Assert.False(opened);
        }

        [Fact]
        public void ADeviceWithoutConfigurationIsNotConnected()
        {
            Open();
            Click("edit", "Plant C");
            Assert.True(Ui.Until(() => Ui.Messages.Contains("The device has no configuration yet.")));
            Assert.False(File.Exists(Path.Combine(Temp, "client.ovpn")));
        }

        [Fact]
        public void DisconnectEndsOpenVpnAndRemovesItsFiles()
        {
            Open();
            Connected();

            Click(MainButton("Disconnect"));

            // Disconnect stops openvpn, removes every client file and lets the grid refresh again.
            Assert.False(main.IsConnected());
            Assert.False(OpenVpnRuns());
            Assert.Empty(Directory.GetFiles(Temp, "client*"));
            Assert.True(Grid.Enabled);
            box.Login("supervisor", "supervisor");
            VPNBox.DeviceUpdateConfiguration("2", "Plant B2", null, null);
            box.Login("client", "client");
            Assert.True(Ui.Until(() => Grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["tag"].Value == "Plant B2"), 15000));
        }

        [Fact]
        public void ExportAsksForAFolderAndWritesTheFilesThere()
        {
            Open();
            DeviceEventArgs export = null;
            // A second handler on OnConnect captures the export event.
            Devices.OnConnect += (sender, e) => export = e;
            bool asked = false;
            // The folder dialog is recognised by its title or its tree; once seen, asked stays
            // true.
            Ui.OnDialog = form => asked = form.Text.Contains("Folder") || form.Controls.OfType<TreeView>().Any() || asked;

            Click("export", "Plant A");
            Assert.True(Ui.Until(() => export != null && asked));

            string folder = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The test saves into a fresh folder itself: five files named after the tag, with the
            // CA referred to by file name only.
            string ovpn = PTP.SaveUserConfig(export.device, export.config, folder);
            Assert.Equal(new[] { "Plant A.auth", "Plant A.crt", "Plant A.key", "Plant A.ovpn", "Plant A_ca.crt" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains("ca \"Plant A_ca.crt\"", File.ReadAllText(ovpn));
            Assert.Equal(2, export.mode);
        }

        [Fact]
        public void TheDeviceOnTheCommandLineIsConnected()
        {
            // Plant A's IMEI on the command line connects it without a click.
            Open("356938035643809");
            Assert.True(Ui.Until(() => main.IsConnected()));
            Assert.Contains("remote " + box.Host + " 1195", File.ReadAllText(Path.Combine(Temp, "client.ovpn")));
        }

        [Fact]
        public void AnUnknownDeviceOnTheCommandLineIsNotFound()
        {
            // An unknown MAC is reported and nothing connects.
            Open("00:00:00:00:00:00");
            Assert.True(Ui.Until(() => Ui.Messages.Contains("Device 00:00:00:00:00:00 not found.")));
            Assert.False(main.IsConnected());
        }

        [Fact]
        public void SingleLanConnectsFromMainAndTheWebColumnPingsFirst()
        {
            string data = Path.Combine(Path.GetTempPath(), "sl-devices.json");
            // One device's VPN address is set to null; Plant C's link later reports an empty
            // address.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Box.Top, "stubs/vpnbox/devices.json")).Replace("\"vpn\": \"127.0.10.4\"", "\"vpn\": null"));
            // Box mode 2 is single LAN: the grid hides its connect column and Main's Connect
            // button connects instead, with no port on the remote line.
            Open(data: data, mode: "2");
            Row("Plant A");
            Assert.False(Grid.Columns["edit"].Visible);

            Click(MainButton("Connect"));
            Assert.True(Ui.Until(() => main.IsConnected()));
            Assert.Contains("remote " + box.Host + " \n", File.ReadAllText(Path.Combine(Temp, "client.ovpn")));

            Click("link", "Plant C");
            Assert.True(Ui.Until(() => Ui.Messages.Contains("The device at  does not answer.")));
        }

        [Fact]
        public void ServicesWindowShowsStatusAndLogAndUninstalls()
        {
            box = new Box();
            ConnectionManager.Username = "client";
            // The service log is deleted first, so the first Update reports it missing.
            string log = Path.Combine(OpenVPNBase.PATH_INSTALL(), "log", "client.log");
            File.Delete(log);
            string saved = Path.Combine(OpenVPNBase.PATH_CONFIG(), "client.ovpn");
            // A saved configuration that Uninstall must remove even though it reports an error.
            File.WriteAllText(saved, "saved");
            var services = new Services();
            services.Show();
            Func<string, Button> button = text => services.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<Button>()).Single(b => b.Text == text);

            // The service status shows as Stopped.
            Assert.True(Ui.Until(() => services.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<Label>()).Any(l => l.Text == "Stopped")));
            Click(button("Update"));
            Assert.True(Ui.Until(() => Ui.Messages.Contains("The service log does not exist.")));
            File.WriteAllText(log, "service log line");
            Click(button("Update"));
            Assert.True(Ui.Until(() => services.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<TextBox>()).Single().Text == "service log line"));

            Click(button("Uninstall"));
            Assert.True(Ui.Until(() => Ui.Messages.Any(m => m.StartsWith("ERROR: "))));
            Assert.False(File.Exists(saved));
            services.Close();
            File.Delete(log);
        }
    }
}
