namespace M2M_Utility
{
    partial class frmMain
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("System");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Port1");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Port2");
            this.tsp_tool = new System.Windows.Forms.ToolStrip();
            this.tsp_COM = new System.Windows.Forms.ToolStripComboBox();
            this.btn_read = new System.Windows.Forms.ToolStripButton();
            this.btn_write = new System.Windows.Forms.ToolStripButton();
            this.tvw_param = new System.Windows.Forms.TreeView();
            this.dgv_param = new System.Windows.Forms.DataGridView();
            this.txt_instruction = new System.Windows.Forms.TextBox();
            this.tsp_tool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_param)).BeginInit();
            this.SuspendLayout();
            // 
            // tsp_tool
            // 
            this.tsp_tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsp_COM,
            this.btn_read,
            this.btn_write});
            this.tsp_tool.Location = new System.Drawing.Point(0, 0);
            this.tsp_tool.Name = "tsp_tool";
            this.tsp_tool.Size = new System.Drawing.Size(660, 26);
            this.tsp_tool.TabIndex = 0;
            // 
            // tsp_COM
            // 
            this.tsp_COM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsp_COM.Name = "tsp_COM";
            this.tsp_COM.Size = new System.Drawing.Size(156, 26);
            this.tsp_COM.DropDown += new System.EventHandler(this.tsp_COM_DropDown);
            // 
            // btn_read
            // 
            this.btn_read.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_read.Name = "btn_read";
            this.btn_read.Size = new System.Drawing.Size(40, 23);
            this.btn_read.Text = "Read";
            this.btn_read.Click += new System.EventHandler(this.btn_read_Click);
            // 
            // btn_write
            // 
            this.btn_write.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_write.Name = "btn_write";
            this.btn_write.Size = new System.Drawing.Size(40, 23);
            this.btn_write.Text = "Write";
            this.btn_write.Click += new System.EventHandler(this.btn_write_Click);
            // 
            // tvw_param
            // 
            this.tvw_param.HideSelection = false;
            this.tvw_param.Location = new System.Drawing.Point(12, 38);
            this.tvw_param.Name = "tvw_param";
            treeNode1.Name = "System";
            treeNode2.Name = "Port1";
            treeNode3.Name = "Port2";
            this.tvw_param.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.tvw_param.ShowRootLines = false;
            this.tvw_param.Size = new System.Drawing.Size(120, 330);
            this.tvw_param.TabIndex = 1;
            this.tvw_param.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvw_param_AfterSelect);
            // 
            // dgv_param
            // 
            this.dgv_param.AllowUserToAddRows = false;
            this.dgv_param.AllowUserToDeleteRows = false;
            this.dgv_param.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_param.Location = new System.Drawing.Point(138, 38);
            this.dgv_param.Name = "dgv_param";
            this.dgv_param.RowHeadersVisible = false;
            this.dgv_param.Size = new System.Drawing.Size(510, 250);
            this.dgv_param.TabIndex = 2;
            this.dgv_param.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_param_RowEnter);
            // 
            // txt_instruction
            // 
            this.txt_instruction.Location = new System.Drawing.Point(138, 294);
            this.txt_instruction.Multiline = true;
            this.txt_instruction.Name = "txt_instruction";
            this.txt_instruction.ReadOnly = true;
            this.txt_instruction.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_instruction.Size = new System.Drawing.Size(510, 74);
            this.txt_instruction.TabIndex = 3;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 380);
            this.Controls.Add(this.txt_instruction);
            this.Controls.Add(this.dgv_param);
            this.Controls.Add(this.tvw_param);
            this.Controls.Add(this.tsp_tool);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.ShowIcon = false;
            this.Text = "Gateway Function";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tsp_tool.ResumeLayout(false);
            this.tsp_tool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_param)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsp_tool;
        private System.Windows.Forms.ToolStripComboBox tsp_COM;
        private System.Windows.Forms.ToolStripButton btn_read;
        private System.Windows.Forms.ToolStripButton btn_write;
        private System.Windows.Forms.TreeView tvw_param;
        private System.Windows.Forms.DataGridView dgv_param;
        private System.Windows.Forms.TextBox txt_instruction;
    }
}
