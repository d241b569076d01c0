namespace vpn_center_client {
    partial class Services {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Services));
			this.groupBoxConfiguration = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnUninstall = new System.Windows.Forms.Button();
			this.btnInstall = new System.Windows.Forms.Button();
			this.groupBoxLogs = new System.Windows.Forms.GroupBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.textBoxStatus = new System.Windows.Forms.TextBox();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.timerStatus = new System.Windows.Forms.Timer(this.components);
			this.labelStatus = new System.Windows.Forms.Label();
			this.groupBoxService = new System.Windows.Forms.GroupBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnRestart = new System.Windows.Forms.Button();
			this.groupBoxConfiguration.SuspendLayout();
			this.groupBoxLogs.SuspendLayout();
			this.groupBoxService.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConfiguration
			// 
			resources.ApplyResources(this.groupBoxConfiguration, "groupBoxConfiguration");
			this.groupBoxConfiguration.Controls.Add(this.label2);
			this.groupBoxConfiguration.Controls.Add(this.label1);
			this.groupBoxConfiguration.Controls.Add(this.btnUninstall);
			this.groupBoxConfiguration.Controls.Add(this.btnInstall);
			this.groupBoxConfiguration.Name = "groupBoxConfiguration";
			this.groupBoxConfiguration.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnUninstall
			// 
			resources.ApplyResources(this.btnUninstall, "btnUninstall");
			this.btnUninstall.Image = global::vpn_center_client.Properties.Resources.StatusAnnotationRed_No_16xMD;
			this.btnUninstall.Name = "btnUninstall";
			this.btnUninstall.UseVisualStyleBackColor = true;
			this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
			// 
			// btnInstall
			// 
			resources.ApplyResources(this.btnInstall, "btnInstall");
			this.btnInstall.Image = global::vpn_center_client.Properties.Resources.Library_6213;
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.UseVisualStyleBackColor = true;
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// groupBoxLogs
			// 
			resources.ApplyResources(this.groupBoxLogs, "groupBoxLogs");
			this.groupBoxLogs.Controls.Add(this.btnSave);
			this.groupBoxLogs.Controls.Add(this.textBoxStatus);
			this.groupBoxLogs.Controls.Add(this.btnUpdate);
			this.groupBoxLogs.Name = "groupBoxLogs";
			this.groupBoxLogs.TabStop = false;
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Image = global::vpn_center_client.Properties.Resources.save_16xMD;
			this.btnSave.Name = "btnSave";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// textBoxStatus
			// 
			resources.ApplyResources(this.textBoxStatus, "textBoxStatus");
			this.textBoxStatus.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.textBoxStatus.Name = "textBoxStatus";
			this.textBoxStatus.ReadOnly = true;
			// 
			// btnUpdate
			// 
			resources.ApplyResources(this.btnUpdate, "btnUpdate");
			this.btnUpdate.Image = global::vpn_center_client.Properties.Resources.ZoomNeutral_16xlG;
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// timerStatus
			// 
			this.timerStatus.Interval = 1000;
			this.timerStatus.Tick += new System.EventHandler(this.timerStatus_Tick);
			// 
			// labelStatus
			// 
			resources.ApplyResources(this.labelStatus, "labelStatus");
			this.labelStatus.BackColor = System.Drawing.Color.White;
			this.labelStatus.Name = "labelStatus";
			// 
			// groupBoxService
			// 
			resources.ApplyResources(this.groupBoxService, "groupBoxService");
			this.groupBoxService.Controls.Add(this.btnStart);
			this.groupBoxService.Controls.Add(this.btnStop);
			this.groupBoxService.Controls.Add(this.btnRestart);
			this.groupBoxService.Controls.Add(this.labelStatus);
			this.groupBoxService.Name = "groupBoxService";
			this.groupBoxService.TabStop = false;
			// 
			// btnStart
			// 
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.Image = global::vpn_center_client.Properties.Resources.StatusAnnotations_Play_16xLG_color;
			this.btnStart.Name = "btnStart";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			resources.ApplyResources(this.btnStop, "btnStop");
			this.btnStop.Image = global::vpn_center_client.Properties.Resources.StatusAnnotations_Stop_16xLG_color;
			this.btnStop.Name = "btnStop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnRestart
			// 
			resources.ApplyResources(this.btnRestart, "btnRestart");
			this.btnRestart.Image = global::vpn_center_client.Properties.Resources.StandardRefresh_16xMD;
			this.btnRestart.Name = "btnRestart";
			this.btnRestart.UseVisualStyleBackColor = true;
			this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
			// 
			// Services
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxService);
			this.Controls.Add(this.groupBoxLogs);
			this.Controls.Add(this.groupBoxConfiguration);
			this.Name = "Services";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.groupBoxConfiguration.ResumeLayout(false);
			this.groupBoxConfiguration.PerformLayout();
			this.groupBoxLogs.ResumeLayout(false);
			this.groupBoxLogs.PerformLayout();
			this.groupBoxService.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnRestart;
		private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.GroupBox groupBoxConfiguration;
        private System.Windows.Forms.GroupBox groupBoxLogs;
		private System.Windows.Forms.TextBox textBoxStatus;
		private System.Windows.Forms.Timer timerStatus;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnUninstall;
		private System.Windows.Forms.GroupBox groupBoxService;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnSave;
	}
}
