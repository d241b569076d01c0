/*
 * Stores the three fields in ConnectionManager and calls VPNBox.Init; an exception shows its
 * message and keeps the dialog open for another try. The culture is set as the dialog is built,
 * since the program builds a Login before its main window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using it.dratefen.utility;
using it.dratefen.vpnbox.api;
using vpnbox_workspace;

namespace vpn_center_login
{
    /// <summary>
    /// The login window: the VPN Box's address and port, username and password. It closes with OK
    /// only once the box has accepted them.
    /// </summary>
    public class Login : Form
    {
        TextBox textHost = new TextBox();
        TextBox textUsername = new TextBox();
        TextBox textPassword = new TextBox { UseSystemPasswordChar = true };
        Button btnOK = new Button { Text = "OK" };
        /// <summary>
        /// Its DialogResult closes the modal dialog with Cancel without a click handler.
        /// </summary>
        Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public Login()
        {
            Workspace.SetCulture();
            Text = "VPN Center Client - Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 140);
            // Rows are 30 pixels apart; labels sit 3 pixels lower to line up with the boxes' text.
            AddField("Host:", textHost, 12);
            AddField("Username:", textUsername, 42);
            AddField("Password:", textPassword, 72);
            btnOK.Location = new Point(152, 105);
            btnCancel.Location = new Point(233, 105);
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        void AddField(string label, TextBox box, int top)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            box.Location = new Point(90, top);
            box.Width = 218;
            Controls.Add(box);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // Stored before Init is tried, so they stay in ConnectionManager even when the login
            // fails.
            ConnectionManager.Host = textHost.Text;
            ConnectionManager.Username = textUsername.Text;
            ConnectionManager.Password = textPassword.Text;
            try
            {
                Cursor = Cursors.WaitCursor;
                VPNBox.Init();
                // Setting DialogResult on a modal form closes it; ShowDialog then returns OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                HelperDialog.ErrorDialog(ex.Message, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
