/*
 * Shows the six I/O channels of one device as pairs of title and value labels, which are found by
 * name at run time. Update stores the device and refreshes each channel through UpdateLabel, which
 * reads the device's io map. A channel missing from a present map is hidden. When the map is null,
 * every channel shows its plain name with the value NA.
 */
using vpn_center_client;

namespace vpn_center.controls
{
    partial class AdminDeviceIO : System.Windows.Forms.UserControl
    {
        private it.dratefen.vpnbox.api.Device device;

        #region Component Designer generated code

        private System.Windows.Forms.Label labelDI1;
        private System.Windows.Forms.Label labelDO1;
        private System.Windows.Forms.Label labelDI2;
        private System.Windows.Forms.Label labelDO2;
        private System.Windows.Forms.Label labelDIDO2;
        private System.Windows.Forms.Label labelDIDO1;
        private System.Windows.Forms.Label DI1;
        private System.Windows.Forms.Label DI2;
        private System.Windows.Forms.Label DO1;
        private System.Windows.Forms.Label DO2;
        private System.Windows.Forms.Label DIDO1;
        private System.Windows.Forms.Label DIDO2;

        public AdminDeviceIO()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call first makes both labels of a channel visible, so a channel hidden by an
        /// earlier update appears again once the io map holds it.
        /// </summary>
        public void Update(it.dratefen.vpnbox.api.Device device)
        {
            this.device = device;

            string[] labels = new string[] { "DI1", "DI2", "DO1", "DO2", "DIDO1", "DIDO2" };
            foreach (string label in labels)
            {
                UpdateLabel(label);
            }
        }

        private void UpdateLabel(string label)
        {
            // The lookup is by control name: for "DI1" the title is labelDI1 and the value is DI1.
            // Indexing [0] throws if a name is absent, so the strings in Update must match the
            // designer names exactly.
            System.Windows.Forms.Label title = (System.Windows.Forms.Label)Controls.Find(string.Format("label{0}", label), true)[0];
            System.Windows.Forms.Label value = (System.Windows.Forms.Label)Controls.Find(label, true)[0];
            title.Visible = true;
            value.Visible = true;

            if (device.io != null)
            {
                if (device.io.ContainsKey(label))
                {
                    it.dratefen.vpnbox.api.io io = device.io[label];
                    title.Text = io.CFGToString(label);
                    value.Text = io.STSToString();
                    value.ForeColor = io.STSToColor();
                }
                else
                {
                    title.Visible = false;
                    value.Visible = false;
                }
            }
            else
            {
                title.Text = label;
                value.Text = "NA";
            }
        }

        #endregion
    }
}
