namespace M2M_Utility
{
    partial class FormStart
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)){components.Dispose();}
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStart));
            this.SMS_BTN = new System.Windows.Forms.Button();
            this.RTU_BTN = new System.Windows.Forms.Button();
            this.GW_BTN = new System.Windows.Forms.Button();
            this.tsp_COM = new System.Windows.Forms.ComboBox();
            this.btn_opn = new System.Windows.Forms.Button();
            this.gpbox_auto = new System.Windows.Forms.GroupBox();
            this.gpbox_menu = new System.Windows.Forms.GroupBox();
            this.tvw_device = new System.Windows.Forms.TreeView();
            this.btn_sms = new System.Windows.Forms.Button();
            this.btn_rmv = new System.Windows.Forms.Button();
            this.btn_rtu = new System.Windows.Forms.Button();
            this.lbl_desc = new System.Windows.Forms.Label();
            this.lbl_link = new System.Windows.Forms.LinkLabel();
            this.gpbox_auto.SuspendLayout();
            this.gpbox_menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // SMS_BTN
            // 
            this.SMS_BTN.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SMS_BTN.Image = ((System.Drawing.Image)(resources.GetObject("SMS_BTN.Image")));
            this.SMS_BTN.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.SMS_BTN.Location = new System.Drawing.Point(96, 371);
            this.SMS_BTN.Name = "SMS_BTN";
            this.SMS_BTN.Size = new System.Drawing.Size(71, 36);
            this.SMS_BTN.TabIndex = 0;
            this.SMS_BTN.Text = "SMS Function";
            this.SMS_BTN.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SMS_BTN.UseVisualStyleBackColor = true;
            this.SMS_BTN.Click += new System.EventHandler(this.SMS_BTN_Click);
            // 
            // RTU_BTN
            // 
            this.RTU_BTN.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.RTU_BTN.Image = ((System.Drawing.Image)(resources.GetObject("RTU_BTN.Image")));
            this.RTU_BTN.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RTU_BTN.Location = new System.Drawing.Point(18, 373);
            this.RTU_BTN.Name = "RTU_BTN";
            this.RTU_BTN.Size = new System.Drawing.Size(71, 36);
            this.RTU_BTN.TabIndex = 1;
            this.RTU_BTN.Text = "RTU Function";
            this.RTU_BTN.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RTU_BTN.UseVisualStyleBackColor = true;
            this.RTU_BTN.Click += new System.EventHandler(this.RTU_BTN_Click);
            // 
            // GW_BTN
            // 
            this.GW_BTN.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.GW_BTN.Image = ((System.Drawing.Image)(resources.GetObject("GW_BTN.Image")));
            this.GW_BTN.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.GW_BTN.Location = new System.Drawing.Point(173, 373);
            this.GW_BTN.Name = "GW_BTN";
            this.GW_BTN.Size = new System.Drawing.Size(72, 34);
            this.GW_BTN.TabIndex = 2;
            this.GW_BTN.Text = "Gateway Function";
            this.GW_BTN.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.GW_BTN.UseVisualStyleBackColor = true;
            this.GW_BTN.Click += new System.EventHandler(this.GW_BTN_Click);
            // 
            // tsp_COM
            // 
            this.tsp_COM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsp_COM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsp_COM.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.tsp_COM.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsp_COM.FormattingEnabled = true;
            this.tsp_COM.Location = new System.Drawing.Point(6, 21);
            this.tsp_COM.Name = "tsp_COM";
            this.tsp_COM.Size = new System.Drawing.Size(156, 26);
            this.tsp_COM.TabIndex = 3;
            this.tsp_COM.DropDown += new System.EventHandler(this.tsp_COM_DropDown);
            this.tsp_COM.SelectedIndexChanged += new System.EventHandler(this.tsp_COM_SelectedIndexChanged);
            // 
            // btn_opn
            // 
            this.btn_opn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_opn.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_opn.Location = new System.Drawing.Point(169, 21);
            this.btn_opn.Name = "btn_opn";
            this.btn_opn.Size = new System.Drawing.Size(68, 26);
            this.btn_opn.TabIndex = 4;
            this.btn_opn.Text = "Search";
            this.btn_opn.UseVisualStyleBackColor = true;
            this.btn_opn.Click += new System.EventHandler(this.btn_opn_Click);
            // 
            // gpbox_auto
            // 
            this.gpbox_auto.Controls.Add(this.btn_opn);
            this.gpbox_auto.Controls.Add(this.tsp_COM);
            this.gpbox_auto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gpbox_auto.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gpbox_auto.Location = new System.Drawing.Point(12, 12);
            this.gpbox_auto.Name = "gpbox_auto";
            this.gpbox_auto.Size = new System.Drawing.Size(243, 61);
            this.gpbox_auto.TabIndex = 5;
            this.gpbox_auto.TabStop = false;
            this.gpbox_auto.Text = "Auto Run-up(Choose COM Port)";
            // 
            // gpbox_menu
            // 
            this.gpbox_menu.Controls.Add(this.tvw_device);
            this.gpbox_menu.Controls.Add(this.btn_sms);
            this.gpbox_menu.Controls.Add(this.btn_rmv);
            this.gpbox_menu.Controls.Add(this.btn_rtu);
            this.gpbox_menu.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gpbox_menu.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.gpbox_menu.Location = new System.Drawing.Point(12, 79);
            this.gpbox_menu.Name = "gpbox_menu";
            this.gpbox_menu.Size = new System.Drawing.Size(243, 210);
            this.gpbox_menu.TabIndex = 6;
            this.gpbox_menu.TabStop = false;
            this.gpbox_menu.Text = "Manual Run-up(Choose Device)";
            // 
            // tvw_device
            // 
            this.tvw_device.Location = new System.Drawing.Point(6, 51);
            this.tvw_device.Name = "tvw_device";
            this.tvw_device.ShowRootLines = false;
            this.tvw_device.Size = new System.Drawing.Size(228, 153);
            this.tvw_device.TabIndex = 4;
            this.tvw_device.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvw_device_AfterSelect);
            this.tvw_device.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvw_device_NodeMouseClick);
            this.tvw_device.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvw_device_NodeMouseDoubleClick);
            // 
            // btn_sms
            // 
            this.btn_sms.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_sms.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_sms.Location = new System.Drawing.Point(164, 22);
            this.btn_sms.Name = "btn_sms";
            this.btn_sms.Size = new System.Drawing.Size(75, 23);
            this.btn_sms.TabIndex = 2;
            this.btn_sms.Text = "SMS";
            this.btn_sms.UseVisualStyleBackColor = true;
            this.btn_sms.Click += new System.EventHandler(this.btn_sms_Click);
            // 
            // btn_rmv
            // 
            this.btn_rmv.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_rmv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_rmv.Location = new System.Drawing.Point(86, 22);
            this.btn_rmv.Name = "btn_rmv";
            this.btn_rmv.Size = new System.Drawing.Size(75, 23);
            this.btn_rmv.TabIndex = 1;
            this.btn_rmv.Text = "RMV";
            this.btn_rmv.UseVisualStyleBackColor = true;
            this.btn_rmv.Click += new System.EventHandler(this.btn_rmv_Click);
            // 
            // btn_rtu
            // 
            this.btn_rtu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_rtu.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_rtu.Location = new System.Drawing.Point(6, 22);
            this.btn_rtu.Name = "btn_rtu";
            this.btn_rtu.Size = new System.Drawing.Size(75, 23);
            this.btn_rtu.TabIndex = 0;
            this.btn_rtu.Text = "RTU";
            this.btn_rtu.UseVisualStyleBackColor = true;
            this.btn_rtu.Click += new System.EventHandler(this.btn_rtu_Click);
            // 
            // lbl_desc
            // 
            this.lbl_desc.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbl_desc.Location = new System.Drawing.Point(268, 21);
            this.lbl_desc.Name = "lbl_desc";
            this.lbl_desc.Size = new System.Drawing.Size(380, 237);
            this.lbl_desc.TabIndex = 7;
            this.lbl_desc.Text = "Thanks for using M2M Utiltiy.\r\nPlease connect the device to PC.\r\n\r\n";
            this.lbl_desc.Click += new System.EventHandler(this.lbl_desc_Click);
            // 
            // lbl_link
            // 
            this.lbl_link.AutoSize = true;
            this.lbl_link.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbl_link.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lbl_link.Location = new System.Drawing.Point(551, 266);
            this.lbl_link.Name = "lbl_link";
            this.lbl_link.Size = new System.Drawing.Size(94, 17);
            this.lbl_link.TabIndex = 8;
            this.lbl_link.TabStop = true;
            this.lbl_link.Text = "M2M Website";
            this.lbl_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_link_LinkClicked);
            // 
            // FormStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 295);
            this.Controls.Add(this.lbl_link);
            this.Controls.Add(this.lbl_desc);
            this.Controls.Add(this.RTU_BTN);
            this.Controls.Add(this.gpbox_menu);
            this.Controls.Add(this.gpbox_auto);
            this.Controls.Add(this.SMS_BTN);
            this.Controls.Add(this.GW_BTN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStart";
            this.ShowIcon = false;
            this.Text = "M2M Utility";
            this.Load += new System.EventHandler(this.FormStart_Load);
            this.gpbox_auto.ResumeLayout(false);
            this.gpbox_menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button SMS_BTN;
        private System.Windows.Forms.Button RTU_BTN;
        private System.Windows.Forms.Button GW_BTN;
        private System.Windows.Forms.ComboBox tsp_COM;
        private System.Windows.Forms.Button btn_opn;
        private System.Windows.Forms.GroupBox gpbox_auto;
        private System.Windows.Forms.GroupBox gpbox_menu;
        private System.Windows.Forms.Button btn_rtu;
        private System.Windows.Forms.TreeView tvw_device;
        private System.Windows.Forms.Button btn_sms;
        private System.Windows.Forms.Button btn_rmv;
        private System.Windows.Forms.Label lbl_desc;
        private System.Windows.Forms.LinkLabel lbl_link;
    }
}
