/*
 * Builds a fixed dialog for one device's I/O, filled from the device, titled with its tag and
 * centred over its owner.
 */
using System;
using System.Windows.Forms;
using it.dratefen.vpnbox.api;

namespace vpn_center.controls
{
    /// <summary>
    /// The I/O dialog of a device: its DI/DO entries and their states.
    /// </summary>
    public class FormIO : Form
    {
        public FormIO(Device device)
        {
            AdminDeviceIO io = new AdminDeviceIO();
            // The form takes the control's own size before the control docks, so the control keeps
            // its layout.
            ClientSize = io.Size;
            io.Dock = DockStyle.Fill;
            io.Update(device);
            Controls.Add(io);
            Text = String.Format("I/O {0}", device.tag);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
