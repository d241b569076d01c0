/*
 * Shared test plumbing: Ui runs a WinForms message loop on the test thread while waiting for a
 * condition, recording and closing message boxes and passing other modal dialogs to a callback.
 * Box starts the Python VPN Box script on a free localhost port and points the client's static
 * connection settings at it, and Poll logs in as the device account to mark devices online. Both
 * keep static state, which is why the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VpnCenterClient.Tests
{
    /// <summary>
    /// Pumps this thread's window messages as the program's message loop would, answering the
    /// message boxes (their texts are kept in Messages) and handing other dialogs to OnDialog.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Texts of each message box closed so far, in order; nothing here clears the list.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Called for each open modal dialog that is not a message box; returning true closes it,
        /// so the handler can fill the dialog in first.
        /// </summary>
        public static Func<Form, bool> OnDialog;
        /// <summary>
        /// Reflects into the private form class that MessageBox shows and its text field; the
        /// field's declaring type is what Answer uses to recognise message boxes.
        /// </summary>
        static readonly FieldInfo MessageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static bool Until(Func<bool> done, int milliseconds = 20000)
        {
            // The program's async continuations post to the current context; a WinForms context
            // makes them run on this thread inside DoEvents.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // A timer rather than a call in the loop, because its ticks are also dispatched by
                // the nested loop of a modal box, so boxes shown inside a handler still get
                // answered.
                timer.Tick += delegate { Answer(); };
                timer.Start();
                var watch = Stopwatch.StartNew();
                // Stops on success or after the limit, 20 seconds by default; done is checked once
                // more for the result, so false means the time ran out.
                while (!done() && watch.ElapsedMilliseconds < milliseconds)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            return done();
        }

        public static void Pump(int milliseconds)
        {
            // A condition that never holds keeps the loop running for the whole time, answering
            // dialogs meanwhile.
            Until(() => false, milliseconds);
        }

        static void Answer()
        {
            // Copied to a list because closing a form removes it from OpenForms while the loop
            // runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType() == MessageText.DeclaringType)
                {
                    // Read before Close, while the form still holds its text.
                    Messages.Add((string)MessageText.GetValue(form));
                    form.Close();
                }
                else if (form.Modal && OnDialog != null && OnDialog(form))
                {
                    form.Close();
                }
            }
        }
    }

    /// <summary>
    /// The VPN Box stand-in of stubs/vpnbox, started on a free port of localhost for one test.
    /// </summary>
    class Box : IDisposable
    {
        /// <summary>
        /// Repository root, found once from the test binary folder; the script, data file and
        /// certificates are given relative to it.
        /// </summary>
        public static readonly string Top = FindTop();
        public readonly string Host;
        readonly Process _process;

        public Box(string supervisor = "supervisor", string data = "stubs/vpnbox/devices.json", string mode = null)
        {
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // the script can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Host = "localhost:" + port;
            // The default data file is passed unless data is null, which leaves --data out; --mode
            // is added only when a mode is given.
            string args = String.Format("stubs/vpnbox/vpnbox.py --port {0} --cert build/vpnbox.crt --key build/vpnbox.key --supervisor {1} --device device{2}{3}",
                port, supervisor, data == null ? "" : " --data " + data, mode == null ? "" : " --mode " + mode);
            // Runs python3 from the root so the relative paths resolve; python3 has to be found on
            // the PATH.
            _process = Process.Start(new ProcessStartInfo("python3", args) { WorkingDirectory = Top, UseShellExecute = false });
            var watch = Stopwatch.StartNew();
            // Waits up to 10 seconds for the script to accept a connection; the first successful
            // connect returns from the constructor, otherwise it throws.
            while (watch.ElapsedMilliseconds < 10000)
            {
                try
                {
                    using (new TcpClient("localhost", port)) { return; }
                }
                catch (SocketException)
                {
                    Thread.Sleep(50);
                }
            }
            throw new Exception("The VPN Box stand-in did not start");
        }

        public void Login(string username, string password)
        {
            // These settings are static, so they apply to every later client call, including those
            // made by the forms.
            it.dratefen.vpnbox.api.ConnectionManager.Host = Host;
            it.dratefen.vpnbox.api.ConnectionManager.Username = username;
            it.dratefen.vpnbox.api.ConnectionManager.Password = password;
        }

        /// <summary>
        /// Polls as the devices do, so that they are online; the credentials are left as they were.
        /// </summary>
        public void Poll(params string[] ids)
        {
            // Saved so the caller's login comes back after polling, which has to use the device
            // account.
            string username = it.dratefen.vpnbox.api.ConnectionManager.Username, password = it.dratefen.vpnbox.api.ConnectionManager.Password;
            Login("device", "device");
            foreach (string id in ids)
            {
                it.dratefen.vpnbox.api.VPNBox.Polling(id);
            }
            Login(username, password);
        }

        public void Dispose()
        {
            // Killing and then waiting ensures the process is gone before the next test starts its
            // own.
            _process.Kill();
            _process.WaitForExit();
        }

        static string FindTop()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up parent folders until one holds a stubs directory, so that directory has to
            // exist somewhere above the output folder.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }
}
