using System;
using System.Windows.Forms;
using it.dratefen.utility;
using vpn_center_login;

namespace vpn_center_client
{
    static class Program
    {
        /// <summary>
        /// The optional argument names the device to connect to at start: its IMEI, MAC or id.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error no handler of the windows catches is shown, and the program goes on.
            Application.ThreadException += (sender, e) =>
            {
                Logging.Dump(e.Exception.Message, e.Exception);
                HelperDialog.ErrorDialog(String.Format("ERROR: {0}", e.Exception.Message), null);
            };
            if (new Login().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new vpn_center_client.Main(args.Length > 0 ? args[0] : null));
            }
        }
    }
}
