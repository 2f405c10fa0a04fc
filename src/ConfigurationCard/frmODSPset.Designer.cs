namespace ConfigurationCard
{
    partial class frmODSPset
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ckbIsOSDP = new System.Windows.Forms.CheckBox();
            this.cmbComPort = new System.Windows.Forms.ComboBox();
            this.btnSetInstallmode = new System.Windows.Forms.Button();
            this.btnGet = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.ckbIsHost = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnConnect = new System.Windows.Forms.Button();
            this.numOSDPAddress = new System.Windows.Forms.NumericUpDown();
            this.lblNoteInstallMode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numOSDPAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "COM Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 131);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Secure Channel";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Address";
            // 
            // ckbIsOSDP
            // 
            this.ckbIsOSDP.AutoSize = true;
            this.ckbIsOSDP.Enabled = false;
            this.ckbIsOSDP.Location = new System.Drawing.Point(14, 48);
            this.ckbIsOSDP.Name = "ckbIsOSDP";
            this.ckbIsOSDP.Size = new System.Drawing.Size(92, 17);
            this.ckbIsOSDP.TabIndex = 3;
            this.ckbIsOSDP.Text = "Enable OSDP";
            this.ckbIsOSDP.UseVisualStyleBackColor = true;
            this.ckbIsOSDP.CheckedChanged += new System.EventHandler(this.ckbIsOSDP_CheckedChanged);
            // 
            // cmbComPort
            // 
            this.cmbComPort.FormattingEnabled = true;
            this.cmbComPort.Location = new System.Drawing.Point(70, 14);
            this.cmbComPort.Name = "cmbComPort";
            this.cmbComPort.Size = new System.Drawing.Size(97, 21);
            this.cmbComPort.TabIndex = 4;
            this.cmbComPort.SelectedIndexChanged += new System.EventHandler(this.cmbComPort_SelectedIndexChanged);
            // 
            // btnSetInstallmode
            // 
            this.btnSetInstallmode.Location = new System.Drawing.Point(105, 126);
            this.btnSetInstallmode.Name = "btnSetInstallmode";
            this.btnSetInstallmode.Size = new System.Drawing.Size(220, 23);
            this.btnSetInstallmode.TabIndex = 6;
            this.btnSetInstallmode.Text = "Change to not secured - Installation mode";
            this.btnSetInstallmode.UseVisualStyleBackColor = true;
            this.btnSetInstallmode.Click += new System.EventHandler(this.btnSetInstallmode_Click);
            // 
            // btnGet
            // 
            this.btnGet.Location = new System.Drawing.Point(13, 194);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(99, 23);
            this.btnGet.TabIndex = 7;
            this.btnGet.Text = "Get reader settings";
            this.btnGet.UseVisualStyleBackColor = true;
            this.btnGet.Visible = false;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(148, 194);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.Cancelbtn_Click);
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(229, 194);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(96, 23);
            this.btnSet.TabIndex = 9;
            this.btnSet.Text = "Save";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // ckbIsHost
            // 
            this.ckbIsHost.AutoSize = true;
            this.ckbIsHost.Enabled = false;
            this.ckbIsHost.Location = new System.Drawing.Point(15, 102);
            this.ckbIsHost.Name = "ckbIsHost";
            this.ckbIsHost.Size = new System.Drawing.Size(98, 17);
            this.ckbIsHost.TabIndex = 10;
            this.ckbIsHost.Text = "Host Controlled";
            this.ckbIsHost.UseVisualStyleBackColor = true;
            this.ckbIsHost.CheckedChanged += new System.EventHandler(this.ckbIsHost_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 220);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(35, 13);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "label4";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(173, 12);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(112, 23);
            this.btnConnect.TabIndex = 12;
            this.btnConnect.Text = "Connect to Reader";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // numOSDPAddress
            // 
            this.numOSDPAddress.Enabled = false;
            this.numOSDPAddress.Location = new System.Drawing.Point(71, 76);
            this.numOSDPAddress.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numOSDPAddress.Name = "numOSDPAddress";
            this.numOSDPAddress.Size = new System.Drawing.Size(42, 20);
            this.numOSDPAddress.TabIndex = 13;
            this.numOSDPAddress.ValueChanged += new System.EventHandler(this.numOSDPAddress_ValueChanged);
            // 
            // lblNoteInstallMode
            // 
            this.lblNoteInstallMode.AutoSize = true;
            this.lblNoteInstallMode.BackColor = System.Drawing.Color.Transparent;
            this.lblNoteInstallMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteInstallMode.Location = new System.Drawing.Point(102, 151);
            this.lblNoteInstallMode.Name = "lblNoteInstallMode";
            this.lblNoteInstallMode.Size = new System.Drawing.Size(11, 12);
            this.lblNoteInstallMode.TabIndex = 14;
            this.lblNoteInstallMode.Text = "lll";
            this.lblNoteInstallMode.Visible = false;
            // 
            // frmODSPset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 242);
            this.Controls.Add(this.lblNoteInstallMode);
            this.Controls.Add(this.numOSDPAddress);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.ckbIsHost);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnGet);
            this.Controls.Add(this.btnSetInstallmode);
            this.Controls.Add(this.cmbComPort);
            this.Controls.Add(this.ckbIsOSDP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "frmODSPset";
            this.Text = "OSDP Reader Configuration";
            this.Load += new System.EventHandler(this.frmODSPset_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numOSDPAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckbIsOSDP;
        private System.Windows.Forms.ComboBox cmbComPort;
        private System.Windows.Forms.Button btnSetInstallmode;
        private System.Windows.Forms.Button btnGet;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.CheckBox ckbIsHost;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.NumericUpDown numOSDPAddress;
        private System.Windows.Forms.Label lblNoteInstallMode;
    }
}
