using vpn_center_client;

namespace vpn_center.controls
{
    partial class AdminDeviceIO
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDI1 = new System.Windows.Forms.Label();
            this.labelDO1 = new System.Windows.Forms.Label();
            this.labelDI2 = new System.Windows.Forms.Label();
            this.labelDO2 = new System.Windows.Forms.Label();
            this.labelDIDO2 = new System.Windows.Forms.Label();
            this.labelDIDO1 = new System.Windows.Forms.Label();
            this.DI1 = new System.Windows.Forms.Label();
            this.DI2 = new System.Windows.Forms.Label();
            this.DO1 = new System.Windows.Forms.Label();
            this.DO2 = new System.Windows.Forms.Label();
            this.DIDO1 = new System.Windows.Forms.Label();
            this.DIDO2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDI1
            // 
            this.labelDI1.AutoSize = true;
            this.labelDI1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDI1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDI1.Location = new System.Drawing.Point(44, 6);
            this.labelDI1.Name = "labelDI1";
            this.labelDI1.Size = new System.Drawing.Size(24, 13);
            this.labelDI1.TabIndex = 5;
            this.labelDI1.Text = "DI1";
            // 
            // labelDO1
            // 
            this.labelDO1.AutoSize = true;
            this.labelDO1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDO1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDO1.Location = new System.Drawing.Point(44, 32);
            this.labelDO1.Name = "labelDO1";
            this.labelDO1.Size = new System.Drawing.Size(29, 13);
            this.labelDO1.TabIndex = 6;
            this.labelDO1.Text = "DO1";
            // 
            // labelDI2
            // 
            this.labelDI2.AutoSize = true;
            this.labelDI2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDI2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDI2.Location = new System.Drawing.Point(44, 58);
            this.labelDI2.Name = "labelDI2";
            this.labelDI2.Size = new System.Drawing.Size(24, 13);
            this.labelDI2.TabIndex = 7;
            this.labelDI2.Text = "DI2";
            // 
            // labelDO2
            // 
            this.labelDO2.AutoSize = true;
            this.labelDO2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDO2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDO2.Location = new System.Drawing.Point(44, 86);
            this.labelDO2.Name = "labelDO2";
            this.labelDO2.Size = new System.Drawing.Size(29, 13);
            this.labelDO2.TabIndex = 8;
            this.labelDO2.Text = "DO2";
            // 
            // labelDIDO2
            // 
            this.labelDIDO2.AutoSize = true;
            this.labelDIDO2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDIDO2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDIDO2.Location = new System.Drawing.Point(223, 32);
            this.labelDIDO2.Name = "labelDIDO2";
            this.labelDIDO2.Size = new System.Drawing.Size(40, 13);
            this.labelDIDO2.TabIndex = 10;
            this.labelDIDO2.Text = "DIDO2";
            // 
            // labelDIDO1
            // 
            this.labelDIDO1.AutoSize = true;
            this.labelDIDO1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelDIDO1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDIDO1.Location = new System.Drawing.Point(223, 6);
            this.labelDIDO1.Name = "labelDIDO1";
            this.labelDIDO1.Size = new System.Drawing.Size(40, 13);
            this.labelDIDO1.TabIndex = 9;
            this.labelDIDO1.Text = "DIDO1";
            // 
            // DI1
            // 
            this.DI1.BackColor = System.Drawing.Color.White;
            this.DI1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DI1.Location = new System.Drawing.Point(10, 4);
            this.DI1.Name = "DI1";
            this.DI1.Size = new System.Drawing.Size(30, 16);
            this.DI1.TabIndex = 11;
            this.DI1.Text = "...";
            this.DI1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DI2
            // 
            this.DI2.BackColor = System.Drawing.Color.White;
            this.DI2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DI2.Location = new System.Drawing.Point(10, 56);
            this.DI2.Name = "DI2";
            this.DI2.Size = new System.Drawing.Size(30, 16);
            this.DI2.TabIndex = 12;
            this.DI2.Text = "...";
            this.DI2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DO1
            // 
            this.DO1.BackColor = System.Drawing.Color.White;
            this.DO1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DO1.Location = new System.Drawing.Point(10, 30);
            this.DO1.Name = "DO1";
            this.DO1.Size = new System.Drawing.Size(30, 16);
            this.DO1.TabIndex = 13;
            this.DO1.Text = "...";
            this.DO1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DO2
            // 
            this.DO2.BackColor = System.Drawing.Color.White;
            this.DO2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DO2.Location = new System.Drawing.Point(10, 84);
            this.DO2.Name = "DO2";
            this.DO2.Size = new System.Drawing.Size(30, 16);
            this.DO2.TabIndex = 14;
            this.DO2.Text = "...";
            this.DO2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DIDO1
            // 
            this.DIDO1.BackColor = System.Drawing.Color.White;
            this.DIDO1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DIDO1.Location = new System.Drawing.Point(190, 4);
            this.DIDO1.Name = "DIDO1";
            this.DIDO1.Size = new System.Drawing.Size(30, 16);
            this.DIDO1.TabIndex = 15;
            this.DIDO1.Text = "...";
            this.DIDO1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DIDO2
            // 
            this.DIDO2.BackColor = System.Drawing.Color.White;
            this.DIDO2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DIDO2.Location = new System.Drawing.Point(190, 30);
            this.DIDO2.Name = "DIDO2";
            this.DIDO2.Size = new System.Drawing.Size(30, 16);
            this.DIDO2.TabIndex = 16;
            this.DIDO2.Text = "...";
            this.DIDO2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AdminDeviceIO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DIDO2);
            this.Controls.Add(this.DIDO1);
            this.Controls.Add(this.DO2);
            this.Controls.Add(this.DO1);
            this.Controls.Add(this.DI2);
            this.Controls.Add(this.DI1);
            this.Controls.Add(this.labelDIDO2);
            this.Controls.Add(this.labelDIDO1);
            this.Controls.Add(this.labelDO2);
            this.Controls.Add(this.labelDI2);
            this.Controls.Add(this.labelDO1);
            this.Controls.Add(this.labelDI1);
            this.Name = "AdminDeviceIO";
            this.Size = new System.Drawing.Size(368, 114);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
