/*
 * Lets the user start the right tool for a device in one of two ways: by hand, choosing a device
 * family and then a device from a list, or automatically, by probing a chosen COM port. In the
 * manual path, the family buttons store a family code in iNowClickFun and fill the tree from the
 * clsDeviceInfo tables. A single click on a device shows its description, and a double click
 * starts the program at its path or opens frmMain. In the automatic path, Search sets up the
 * shared static COMPort through PortInit for each baud rate and calls ChkFw for each command type.
 * ChkFw sends text or Modbus version queries, turns the reply into a version string, and compares
 * it with the table rows for that type and baud. The first row that matches closes the port and
 * launches that row's program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace M2M_Utility
{
    public partial class FormStart : Form
    {
        //M2M Utility 支援韌體
        const int fw_rtu = 1;
        /// <summary>
        /// The family buttons store these codes in iNowClickFun, and both tree click handlers test
        /// them. The field starts at 0, which matches no code, so clicks in the tree do nothing
        /// until a family button has been pressed.
        /// </summary>
        const int fw_rmv = 2;
        const int fw_sms = 3;

        //限制讀取ID的長度為8bit,以便在修改Address時不會出問題
        const int mb_datanum = 8;

        /**************** 當前使用的功能 ***********************/
        private int iNowClickFun;

        //modbus device port %1
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);

        //Comparer 的目的,是要排序namespace中,所有物件的Name屬性
        // The same order as the gateway window's port list: by the number that ends the name.
        Comparison<string> comparer = CSerialPort.comparer;

        public FormStart()
        {
            InitializeComponent();
            // These handlers are attached here rather than in the designer. Hovering over either
            // panel replaces the description text with the instructions for that mode.
            gpbox_auto.MouseEnter += new EventHandler(gpbox_auto_MouseEnter);
            gpbox_menu.MouseEnter += new EventHandler(gpbox_menu_MouseEnter);
            // Search stays disabled until tsp_COM_SelectedIndexChanged sees a port name chosen in
            // the list.
            btn_opn.Enabled = false;
        }

        //顯示手動功能列表描述
        private void gpbox_menu_MouseEnter(object sender, EventArgs e)
        {
            lbl_desc.Text = "";
            // This hint overwrites any device description or family text, so moving the pointer
            // back over the panel always brings it back.
            lbl_desc.Text = "Please Choose the device and double click.";
        }
        //顯示自動功能描述
        private void gpbox_auto_MouseEnter(object sender, EventArgs e)
        {
            lbl_desc.Text = "";
            lbl_desc.Text = "Please Choose the COM Port and press \"Open\" button.";
        }

        //List 裡面的一側滑鼠點擊
        private void tvw_device_NodeMouseClick(object sender, MouseEventArgs e)
        {
            // The node under the pointer becomes the selected node before it is read. Right clicks
            // therefore also move the selection, but only left clicks reach the description code
            // below.
            tvw_device.SelectedNode = tvw_device.GetNodeAt(e.X, e.Y);
            // Index is the node's position in the flat list that a family button built. It equals
            // the table row only for nodes in the first table listed, which is why rows from later
            // tables are read at row 0. For example, with two RTU rows, the first RTU541 node has
            // Index 2, but its text is in strDevice_RTU541 row 0.
            int index = tvw_device.SelectedNode.Index;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (iNowClickFun == fw_rtu)
                    {
                        // In the RTU family, only the exact text "GTP-500M" reads strDevice_RTU.
                        // Every other node shows the first RTU541 description.
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            lbl_desc.Text = clsDeviceInfo.strDevice_RTU[index, clsDeviceInfo.iIndex_Description];
                        }
                        else
                        {
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_RTU541[index, clsDeviceInfo.iIndex_Description];
                        }
                    }
                    else if (iNowClickFun == fw_rmv)
                    {
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            lbl_desc.Text = clsDeviceInfo.strDevice_RMV[index, clsDeviceInfo.iIndex_Description];
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_RMV)")
                        {
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_RMV541[index, clsDeviceInfo.iIndex_Description];
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(VSPE)")
                        {
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_VSPE541[index, clsDeviceInfo.iIndex_Description];
                        }
                        else
                        {
                            // Names not checked above fall back to strDevice_RMV at the node's own
                            // Index. That index lines up with a row only for nodes in the first,
                            // RMV, block of the list.
                            lbl_desc.Text = clsDeviceInfo.strDevice_RMV[index, clsDeviceInfo.iIndex_Description];
                        }
                    }
                    else if (iNowClickFun == fw_sms)
                    {
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            lbl_desc.Text = clsDeviceInfo.strDevice_SMS[index, clsDeviceInfo.iIndex_Description];
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_Modbus)")
                        {
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_MB[index, clsDeviceInfo.iIndex_Description];
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_DIO)")
                        {
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_SMS541[index, clsDeviceInfo.iIndex_Description];
                        }
                        else
                        {
                            // In the SMS family, every node not named in the checks above,
                            // including the TXT541 entries, shows the first TXT541 description.
                            index = 0;
                            lbl_desc.Text = clsDeviceInfo.strDevice_TXT541[index, clsDeviceInfo.iIndex_Description];
                        }
                    }
                }
            }
            catch (Exception a)
            {
                // A failure, such as an Index past the rows of a table, is reported in a message
                // box, and the form stays open.
                MessageBox.Show("NodeMouseClick5 ==> " + a.Message);
            }

        }

        //啟動相對應檔案
        private void tvw_device_NodeMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click uses the same name-and-index mapping as a single click, but starts
            // the program in the row's path column. Process.Start resolves a relative path against
            // the process's current working directory.
            tvw_device.SelectedNode = tvw_device.GetNodeAt(e.X, e.Y);
            int index = tvw_device.SelectedNode.Index;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (iNowClickFun == fw_rtu)
                    {
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RTU[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(RTU)")
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RTU541[index, clsDeviceInfo.iIndex_Path]);
                        }
                    }
                    else if (iNowClickFun == fw_rmv)
                    {
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            // The GTP-500M entry in the RMV family opens frmMain as a modal dialog
                            // instead of starting a file. It is the same window that the Gateway
                            // button opens.
                            frmMain i = new frmMain();
                            i.ShowDialog();
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_RMV)")
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RMV541[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(VSPE)")
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_VSPE541[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RMV[index, clsDeviceInfo.iIndex_Path]);
                        }
                    }
                    else if (iNowClickFun == fw_sms)
                    {
                        if (tvw_device.SelectedNode.Text == "GTP-500M")
                        {
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_SMS[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_Modbus)")
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_MB[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else if (tvw_device.SelectedNode.Text == "GTP-541M(SMS_DIO)")
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_SMS541[index, clsDeviceInfo.iIndex_Path]);
                        }
                        else
                        {
                            index = 0;
                            System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_TXT541[index, clsDeviceInfo.iIndex_Path]);
                        }
                    }
                }
            }
            catch (Exception a)
            {
                MessageBox.Show("NodeMouseDoubleClick ==> " + a.Message);
            }
        }

        private void GW_BTN_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks this form until the gateway window is closed.
            frmMain frmNew = new frmMain();
            frmNew.ShowDialog();
        }

        private void RTU_BTN_Click(object sender, EventArgs e)
        {
            // The relative path is resolved against the working directory, so the RTU folder must
            // sit there.
            System.Diagnostics.Process.Start(@"RTU\RTU_Utility.exe");
        }

        private void SMS_BTN_Click(object sender, EventArgs e)
        {
            // The SMS folder is resolved the same way as the RTU one.
            System.Diagnostics.Process.Start(@"SMS\SMS_Utility.exe");
        }

        private void btn_rtu_Click(object sender, EventArgs e)
        {
            // The family is set before the tree is filled, because both tree click handlers branch
            // on iNowClickFun.
            iNowClickFun = fw_rtu;
            // Clearing first makes node indexes start at 0 for the strDevice_RTU rows, and the
            // click handlers rely on that order.
            tvw_device.Nodes.Clear();
            lbl_desc.Text = "";
            lbl_desc.Text = @"It is an ideal solution for environmental monitoring, remote device management and vehicle monitoring system for M2M applications." + "\r\n" +
                                "";
            for (int i = 0; i < clsDeviceInfo.strDevice_RTU.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_RTU[i, clsDeviceInfo.iIndex_Device]);
            }
            // RTU541 nodes come after every RTU node, so their Index does not match their row and
            // the handlers read row 0 for them.
            for (int i = 0; i < clsDeviceInfo.strDevice_RTU541.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_RTU541[i, clsDeviceInfo.iIndex_Device]);
            }

        }

        private void btn_rmv_Click(object sender, EventArgs e)
        {
            iNowClickFun = fw_rmv;
            tvw_device.Nodes.Clear();
            lbl_desc.Text = "";
            lbl_desc.Text = "It is an intelligent serial to gateway for industry M2M applications." + "\r\n" +
                        "The user-friendly Axiom Driver/Utility and VxServer allow users to easily turn the built-in COM ports of the device into standard COM ports on a PC.";
            // The blocks are listed in this order: RMV, then RMV541, then VSPE541. The fallback to
            // strDevice_RMV at the node Index in the click handlers is correct only for the first
            // block.
            for (int i = 0; i < clsDeviceInfo.strDevice_RMV.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_RMV[i, clsDeviceInfo.iIndex_Device]);
            }
            for (int i = 0; i < clsDeviceInfo.strDevice_RMV541.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_RMV541[i, clsDeviceInfo.iIndex_Device]);
            }
            for (int i = 0; i < clsDeviceInfo.strDevice_VSPE541.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_VSPE541[i, clsDeviceInfo.iIndex_Device]);
            }
        }

        private void btn_sms_Click(object sender, EventArgs e)
        {
            iNowClickFun = fw_sms;
            tvw_device.Nodes.Clear();
            lbl_desc.Text = "";
            lbl_desc.Text = "It is an intelligent SMS/Voice for industry applications with the simple commands and SMS tunnel function.";
            // The blocks are listed in this order: SMS, SMS541, TXT541, MB. Only the SMS rows keep
            // an Index equal to their table row.
            for (int i = 0; i < clsDeviceInfo.strDevice_SMS.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_SMS[i, clsDeviceInfo.iIndex_Device]);
            }
            for (int i = 0; i < clsDeviceInfo.strDevice_SMS541.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_SMS541[i, clsDeviceInfo.iIndex_Device]);
            }
            for (int i = 0; i < clsDeviceInfo.strDevice_TXT541.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_TXT541[i, clsDeviceInfo.iIndex_Device]);
            }
            for (int i = 0; i < clsDeviceInfo.strDevice_MB.GetLength(0); i++)
            {
                tvw_device.Nodes.Add(clsDeviceInfo.strDevice_MB[i, clsDeviceInfo.iIndex_Device]);
            }
        }

        //自動功能:Portsearch
        private void btn_opn_Click(object sender, EventArgs e)
        {
            // Search stays disabled for the whole probe. It is enabled again at the end, after
            // both the normal path and the exception path.
            btn_opn.Enabled = false;
            lbl_desc.Text = "Please wait a few seconds";
            int i;
            int p;
            bool bCMDok = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The outer loop runs over baud rates and the inner loop over command types. With
                // rates A and B and types "string" and "modbus", the order tried is A/string,
                // A/modbus, B/string, B/modbus. The search stops at the first ChkFw call that
                // returns true.
                for (i = 0; i < clsDeviceInfo.iBaudrate.Length; i++)
                {
                    //初始化port set
                    PortInit(clsDeviceInfo.iBaudrate[i]);
                    //port關閉的情況下才能開啟
                    if (COMPort.IsOpen)
                    {
                        // SerialPort.Open throws if the port is already open, so a port left open
                        // is closed first.
                        COMPort.Close();
                    }
                    //若打開port失敗則(return false),若成立則執行下續動作
                    COMPort.Open();
                    // Bytes left over from an earlier pass are discarded, so the first reply read
                    // belongs to this baud rate.
                    COMPort.DiscardOutBuffer();
                    COMPort.DiscardInBuffer();
                    for (p = 0; p < clsDeviceInfo.strCMD_TYPE.Length; p++)
                    {
                        //送指令,送bReportCmd,收來判斷
                        bCMDok = ChkFw(clsDeviceInfo.strCMD_TYPE[p], clsDeviceInfo.iBaudrate[i]);
                        if (bCMDok)   //成功建立連線
                        {
                            break;
                        }
                    }
                    // The port is closed after each baud rate whether or not a device answered.
                    // ChkFw has already closed it before launching anything.
                    COMPort.Close();
                    if (bCMDok)
                    {
                        break;
                    }
                }
                this.Cursor = Cursors.Default;
                // The message appears only when every baud rate and command type has been tried
                // without a match.
                if (!bCMDok)
                {
                    MessageBox.Show("Not found device, or this device does not support Auto Run-up.");
                }

            }

            catch (Exception a)
            {
                // Any exception ends the whole search rather than moving on to the next baud rate.
                // This includes the one PortInit rethrows and a failed Open.
                COMPort.Close();
                this.Cursor = Cursors.Default;
                MessageBox.Show(a.Message);
            }
            btn_opn.Enabled = true;
            // The wait text is cleared whatever the outcome.
            lbl_desc.Text = "";

        }

        private void tsp_COM_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt every time it drops down, so ports plugged in after the form
            // opened also appear.
            PortSort(tsp_COM);
        }

        private void tsp_COM_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Because the box is a DropDownList, Text can only be a listed port name or empty.
            // This handler only enables Search and never disables it.
            if (tsp_COM.Text != null && tsp_COM.Text != "")
            {
                btn_opn.Enabled = true;
            }
        }

        /// <summary>
        /// 使用 tx rx 判斷是否有訊號
        /// </summary>
        /// <param name="cmd_type">指令類型</param>
        private bool ChkFw(string cmd_type, int br)
        {
            // i counts the string commands whose query failed. When every command has failed, the
            // method returns false without checking any table.
            int i = 0;

            // cmd_type chooses the probe style. Any value other than "string" or "modbus" reaches
            // the final return false without touching the port.
            if (cmd_type == "string")
            {
                // Sends "@DEBUG;0" and reads off pending lines before any version query. Its
                // result is not used here.
                setDebug(0, cmd_type);
                try
                {
                    //檢查同一道工作中的指令中,是否有array已經做完了
                    string strNowCMD;
                    string strVer;
                    int n = 0;
                    // Each string command is tried in turn. A command whose reply matches no row
                    // moves on to the next command, and running out of commands ends at the final
                    // return false.
                    for (n = 0; n < clsDeviceInfo.strCMD_STRING.Length; n++)
                    {
                        //return true 代表使用最後一個可使用的值
                        if (!getFVbyString(clsDeviceInfo.strCMD_STRING[n], out strVer, out strNowCMD))
                        {
                            i++;
                            if (i < clsDeviceInfo.strCMD_STRING.Length)
                            {
                                continue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        //###########################OK(RTU)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_RTU.GetLength(0); m++)
                        {
                            //m 表示要搜尋的檔案的index
                            //去除方才所要比較內容的format
                            if ((clsDeviceInfo.strDevice_RTU[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_RTU[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)) &&
                                (strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_RTU[m, clsDeviceInfo.iIndex_Split]))[
                                Convert.ToInt32(clsDeviceInfo.strDevice_RTU[m, clsDeviceInfo.iIndex_SplitNum])] ==
                                clsDeviceInfo.strDevice_RTU[m, clsDeviceInfo.iIndex_Result]))
                            {
                                COMPort.Close();
                                System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RTU[m,
                                    clsDeviceInfo.iIndex_Path]);
                                return true;
                            }
                        }
                        //###########################OK(541 RTU)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_TXT541.GetLength(0); m++)
                        {

                            // For 541 tables, only the part of Result before its first underscore
                            // is compared. A Result of "V5_X" matches a piece "V5". The Split cell
                            // must be exactly one character, because Convert.ToChar throws for any
                            // other length.
                            if ((clsDeviceInfo.strDevice_TXT541[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_TXT541[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)))
                            {
                                string[] a = strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_TXT541[m,
                                clsDeviceInfo.iIndex_Split]));
                                string[] m541 = clsDeviceInfo.strDevice_TXT541[m,
                                     clsDeviceInfo.iIndex_Result].Split('_');
                                if (a[Convert.ToInt32(clsDeviceInfo.strDevice_TXT541[m,
                                     clsDeviceInfo.iIndex_SplitNum])] == m541[0])
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(
                                    clsDeviceInfo.strDevice_TXT541[m, clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        // RTU541 rows use the same underscore-prefix rule as TXT541 and are
                        // checked after them.
                        for (int m = 0; m < clsDeviceInfo.strDevice_RTU541.GetLength(0); m++)
                        {

                            if ((clsDeviceInfo.strDevice_RTU541[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_RTU541[m, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                string[] a = strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_RTU541[m,
                                clsDeviceInfo.iIndex_Split]));
                                string[] m541 = clsDeviceInfo.strDevice_RTU541[m,
                                     clsDeviceInfo.iIndex_Result].Split('_');
                                if (a[Convert.ToInt32(clsDeviceInfo.strDevice_RTU541[m,
                                     clsDeviceInfo.iIndex_SplitNum])] == m541[0])
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(
                                    clsDeviceInfo.strDevice_RTU541[m, clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }

                        //###########################OK(SMS)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_SMS.GetLength(0); m++)
                        {

                            // SMS rows use the same exact, whole-Result comparison as RTU rows.
                            if ((clsDeviceInfo.strDevice_SMS[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_SMS[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)) &&
                                (strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_SMS[m, clsDeviceInfo.iIndex_Split]))[
                                Convert.ToInt32(clsDeviceInfo.strDevice_SMS[m, clsDeviceInfo.iIndex_SplitNum])] ==
                                clsDeviceInfo.strDevice_SMS[m, clsDeviceInfo.iIndex_Result]))
                            {
                                COMPort.Close();
                                System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_SMS[m,
                                    clsDeviceInfo.iIndex_Path]);
                                return true;
                            }
                        }
                        //###########################OK(541 SMS)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_SMS541.GetLength(0); m++)
                        {

                            // SMS541, RMV541 and VSPE541 rows all use the underscore-prefix rule,
                            // in that order.
                            if ((clsDeviceInfo.strDevice_SMS541[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_SMS541[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)))
                            {
                                string[] a = strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_SMS541[m,
                                clsDeviceInfo.iIndex_Split]));
                                string[] m541 = clsDeviceInfo.strDevice_SMS541[m,
                                     clsDeviceInfo.iIndex_Result].Split('_');
                                if (a[Convert.ToInt32(clsDeviceInfo.strDevice_SMS541[m,
                                     clsDeviceInfo.iIndex_SplitNum])] == m541[0])
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(
                                    clsDeviceInfo.strDevice_SMS541[m, clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        //###########################OK(541 RMV)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_RMV541.GetLength(0); m++)
                        {

                            if ((clsDeviceInfo.strDevice_RMV541[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_RMV541[m, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                string[] a = strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_RMV541[m,
                                clsDeviceInfo.iIndex_Split]));
                                string[] m541 = clsDeviceInfo.strDevice_RMV541[m,
                                     clsDeviceInfo.iIndex_Result].Split('_');
                                if (a[Convert.ToInt32(clsDeviceInfo.strDevice_RMV541[m,
                                     clsDeviceInfo.iIndex_SplitNum])] == m541[0])
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(
                                    clsDeviceInfo.strDevice_RMV541[m, clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        for (int m = 0; m < clsDeviceInfo.strDevice_VSPE541.GetLength(0); m++)
                        {

                            if ((clsDeviceInfo.strDevice_VSPE541[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_VSPE541[m, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                string[] a = strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_VSPE541[m,
                                clsDeviceInfo.iIndex_Split]));
                                string[] m541 = clsDeviceInfo.strDevice_VSPE541[m,
                                     clsDeviceInfo.iIndex_Result].Split('_');
                                if (a[Convert.ToInt32(clsDeviceInfo.strDevice_VSPE541[m,
                                     clsDeviceInfo.iIndex_SplitNum])] == m541[0])
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(
                                    clsDeviceInfo.strDevice_VSPE541[m, clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }

                        //###########################OK(RMV)####################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_RMV.GetLength(0); m++)
                        {

                            // RMV rows are checked near the end, so a reply that also matches an
                            // earlier table launches that earlier program.
                            if ((clsDeviceInfo.strDevice_RMV[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_RMV[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)) &&
                                (strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_RMV[m, clsDeviceInfo.iIndex_Split]))[
                                Convert.ToInt32(clsDeviceInfo.strDevice_RMV[m, clsDeviceInfo.iIndex_SplitNum])] ==
                                clsDeviceInfo.strDevice_RMV[m, clsDeviceInfo.iIndex_Result]))
                            {
                                COMPort.Close();
                                System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RMV[m,
                                    clsDeviceInfo.iIndex_Path]);
                                return true;
                            }

                        }
                        //###########################OK(MB)#########################################
                        for (int m = 0; m < clsDeviceInfo.strDevice_MB.GetLength(0); m++)
                        {
                            //m 表示要搜尋的檔案的index
                            //去除方才所要比較內容的format
                            if ((clsDeviceInfo.strDevice_MB[m, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                (clsDeviceInfo.strDevice_MB[m, clsDeviceInfo.iIndex_Baudrate] ==
                                Convert.ToString(br)) &&
                                (strVer.Split(Convert.ToChar(clsDeviceInfo.strDevice_MB[m, clsDeviceInfo.iIndex_Split]))[
                                Convert.ToInt32(clsDeviceInfo.strDevice_MB[m, clsDeviceInfo.iIndex_SplitNum])] ==
                                clsDeviceInfo.strDevice_MB[m, clsDeviceInfo.iIndex_Result]))
                            {
                                COMPort.Close();
                                System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_MB[m,
                                    clsDeviceInfo.iIndex_Path]);
                                return true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A malformed row or reply lands here, for example a SplitNum past the last
                    // piece. The branch then falls through to the final return false, so Search
                    // moves on to the next command type.
                    COMPort.Close();
                    MessageBox.Show("Search err(string) ==>" + e);
                }
            }

            else if (cmd_type == "modbus")
            {
                int i1, j1, k1;
                // Both buffers hold mb_datanum bytes, so the copy below needs every row of
                // bCMD_MODBUS to be at most 8 columns wide.
                byte[] bBuff = new byte[mb_datanum];
                byte[] bCMDBack = new byte[mb_datanum];
                setDebug(0, cmd_type);
                try
                {

                    // Each row of bCMD_MODBUS is one raw request frame, sent exactly as stored.
                    for (i1 = 0; i1 < clsDeviceInfo.bCMD_MODBUS.GetLength(0); i1++)
                    {
                        //將要傳送的指令放進去
                        for (j1 = 0; j1 < clsDeviceInfo.bCMD_MODBUS.GetLength(1); j1++)
                        {
                            bBuff[j1] = clsDeviceInfo.bCMD_MODBUS[i1, j1];
                        }
                        // bCMDBack always comes back with 8 bytes. Bytes not received before the
                        // timeout stay zero.
                        getFVbyModbus(bBuff, out bCMDBack);

                        //檢查同一道工作中的指令中,是否有array已經做完了
                        string strVer;
                        // Only RTU, RMV, SMS, SMS541, MB and RMV541 are searched for Modbus
                        // replies, in that order. A row matches when its type and baud agree and
                        // its Result equals the reply's hex code from ByteToString, such as
                        // "0x1A05".
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_RTU.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_RTU[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_RTU[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                if (clsDeviceInfo.strDevice_RTU[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RTU[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_RMV.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_RMV[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_RMV[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                // A matching GTP-500M RMV row opens frmMain modally, just as the
                                // manual double click does. The port is closed first, and ChkFw
                                // returns true only after that window closes.
                                if ((clsDeviceInfo.strDevice_RMV[k1, clsDeviceInfo.iIndex_Result] == strVer) &&
                                    (clsDeviceInfo.strDevice_RMV[k1, clsDeviceInfo.iIndex_Device] == "GTP-500M"))
                                {
                                    COMPort.Close();
                                    frmMain frmNew = new frmMain();
                                    frmNew.ShowDialog();
                                    return true;

                                }
                                else if (clsDeviceInfo.strDevice_RMV[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RMV[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }

                            }
                        }
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_SMS.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_SMS[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_SMS[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                if (clsDeviceInfo.strDevice_SMS[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_SMS[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_SMS541.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_SMS541[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_SMS541[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                if (clsDeviceInfo.strDevice_SMS541[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_SMS541[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_MB.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_MB[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_MB[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                if (clsDeviceInfo.strDevice_MB[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_MB[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                        for (k1 = 0; k1 < clsDeviceInfo.strDevice_RMV541.GetLength(0); k1++)
                        {
                            if ((clsDeviceInfo.strDevice_RMV541[k1, clsDeviceInfo.iIndex_CMDType] == cmd_type) &&
                                 (clsDeviceInfo.strDevice_RMV541[k1, clsDeviceInfo.iIndex_Baudrate] ==
                                 Convert.ToString(br)))
                            {
                                ByteToString(bCMDBack, out strVer);
                                if (clsDeviceInfo.strDevice_RMV541[k1, clsDeviceInfo.iIndex_Result] == strVer)
                                {
                                    COMPort.Close();
                                    System.Diagnostics.Process.Start(clsDeviceInfo.strDevice_RMV541[k1,
                                        clsDeviceInfo.iIndex_Path]);
                                    return true;
                                }
                            }
                        }
                    }
                    // Every Modbus command was sent and no row matched.
                    return false;
                }
                catch (Exception e)
                {
                    // A failure while building or comparing a reply ends the Modbus branch with
                    // false, after the port has been closed.
                    COMPort.Close();
                    MessageBox.Show("Search err(modbus) ==>" + e);
                    return false;
                }
            }
            return false;
        }

        //Debug顯示(韌體版本查詢)
        private bool setDebug(uint iEnb, string cmd_type)
        {
            try
            {
                // SerialPort.ReadLine either returns a line or throws after ReadTimeout. With iEnb
                // 0, this loop therefore keeps reading until no line arrives within the timeout,
                // then leaves through the catch.
                if (cmd_type == "string")
                {
                    COMPort.Write("@DEBUG;" + iEnb + "\r");
                    if (iEnb == 0)
                    {
                        while (COMPort.ReadLine() != null) ;
                    }
                    else
                    {
                        while (COMPort.ReadLine() == null) ;
                    }
                    return true;
                }
                else if (cmd_type == "modbus")
                {
                    // Sends this fixed 8-byte frame and reads exactly 8 bytes back. The reply is
                    // shown as dash-separated hex in a message box, and this path always returns
                    // false.
                    byte[] bCmd ={ 0X00, 0X41, 0X00, 0XFF, 0X00, 0X01, 0XCD, 0XE4 };
                    byte[] bBack = new byte[8];
                    int i = 0;
                    COMPort.DiscardOutBuffer();
                    COMPort.DiscardInBuffer();
                    COMPort.Write(bCmd, 0, 8);
                    do
                    {
                        bBack[i] = (byte)COMPort.ReadByte();
                        i++;
                    } while (i < 8);
                    MessageBox.Show(BitConverter.ToString(bBack));

                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        //字串指令取得韌體版本(需要透過通訊指令的方式取得)
        private bool getFVbyString(string cmd, out string strVer, out string strReport)
        {
            try
            {
                // ReadLine waits for the port's NewLine, which PortInit leaves at the SerialPort
                // default of "\n". A silent device makes it throw after ReadTimeout, which the
                // catch handles.
                COMPort.Write(cmd + "\r");
                strReport = COMPort.ReadLine();

                if (strReport == null || strReport == "")
                {
                    strVer = null;
                    return false;
                }

                //判斷是否成功取得正確的值
                string[] a = strReport.Split(';');
                if (a[2] == "OK")
                {
                    strVer = a[3];
                    if (strVer == "GTP-541PM")
                    {
                        strVer = a[4];
                    }
                    return true;
                }
                else
                {
                    strVer = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                strVer = null;
                // After an exception, strReport carries the exception message instead of device
                // text.
                strReport = e.Message;
                return false;
            }
        }

        //Modbus取得韌體版本
        private void getFVbyModbus(byte[] buff, out byte[] buff_ref)
        {
            // buff_ref is allocated first, so the out value exists even if the write or a read
            // throws. Such exceptions are swallowed, and unread bytes stay zero.
            buff_ref = new byte[buff.Length];
            int i = 0;
            try
            {
                COMPort.DiscardOutBuffer();
                COMPort.DiscardInBuffer();
                COMPort.Write(buff, 0, buff.Length);

                // Exactly mb_datanum bytes are read, however long buff is, and each ReadByte waits
                // up to ReadTimeout.
                for (i = 0; i < mb_datanum; i++)
                {
                    buff_ref[i] = (byte)COMPort.ReadByte();
                }
            }
            catch (Exception) { }
        }

        //Byte to String for modbus
        private void ByteToString(byte[] buff, out string str)
        {
            try
            {
                // The byte at position iIndex_mb_SplitNum in the reply becomes two uppercase hex
                // digits, taken from the quotient and remainder by 16. For example, 0x1A is 26:
                // 26/16 is 1, giving "1", and 26%16 is 10, giving "A".
                int iNumOver16 = buff[clsDeviceInfo.iIndex_mb_SplitNum] / 16;//商
                int iNumLess16;//餘
                string strNow;
                string strBuff1;
                string strBuff2;
                DigToHex(iNumOver16, out strBuff2);
                iNumLess16 = buff[clsDeviceInfo.iIndex_mb_SplitNum] % 16;
                DigToHex(iNumLess16, out strBuff1);
                strNow = strBuff2 + strBuff1;
                // iIndex_SplitNum is used here as a byte position in the reply, and that byte's
                // two digits are appended. For example, 0x1A followed by 0x05 gives "0x1A05".
                iNumOver16 = buff[clsDeviceInfo.iIndex_SplitNum]/16;//商
                DigToHex(iNumOver16, out strBuff2);
                iNumLess16 = buff[clsDeviceInfo.iIndex_SplitNum]%16;
                DigToHex(iNumLess16, out strBuff1);
                strNow += strBuff2 + strBuff1;
                str = "0x" + strNow;
            }
            catch (Exception e) 
            {
                // An index past the end of the buffer ends here with str set to null, which equals
                // no Result.
                MessageBox.Show("ByteToString ==>" + e);
                str = null;
            }

        }
        /// <summary>
        /// Maps 0 to 9 to their digit and 10 to 15 to "A" to "F". Anything else gives null and
        /// false. ByteToString only passes a byte's quotient or remainder by 16, which is always 0
        /// to 15.
        /// </summary>
        private bool DigToHex(int i, out string str)
        {
            try
            {
                if (i >= 0 && i < 10)
                {
                    str = Convert.ToString(i);
                }
                else if (i > 9 && i < 16)
                {
                    switch (i)
                    {
                        case 10: { str = "A"; break; }
                        case 11: { str = "B"; break; }
                        case 12: { str = "C"; break; }
                        case 13: { str = "D"; break; }
                        case 14: { str = "E"; break; }
                        case 15: { str = "F"; break; }
                        default: { str = null; return false; }
                    }
                }
                else
                {
                    str = null;
                    return false;
                }
                return true;
            }
            catch
            {
                str = null;
                return false;
            }

        }

        private void PortInit(int br)
        {
            try
            {
                // With an empty port list, a message is shown but nothing is thrown, and COMPort
                // keeps its previous settings.
                if (tsp_COM.Items.Count == 0)
                {
                    MessageBox.Show("Not found SerialPort!!");
                }
                else
                {
                    // The settings go onto the shared static COMPort: the chosen name, the given
                    // baud, 8 data bits, no parity and one stop bit. The 2000 ms ReadTimeout
                    // bounds every ReadLine and ReadByte during the search.
                    COMPort.PortName = tsp_COM.Text;
                    COMPort.BaudRate = br;
                    COMPort.Parity = Parity.None;
                    COMPort.StopBits = StopBits.One;
                    COMPort.DataBits = 8;
                    COMPort.ReadTimeout = 2000;
                }
            }
            catch (Exception e)
            {
                // Thrown on, so that Search stops instead of opening the old port.
                throw new Exception("Init_Port ==> " + e.Message);
            }
        }

        private void tvw_device_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void FormStart_Load(object sender, EventArgs e)
        {

        }

        private void lbl_desc_Click(object sender, EventArgs e)
        {

        }

        //自動偵測port名稱,排列先後
        private void PortSort(ComboBox PortComBox)
        {
        
            // comparer orders by number, not text, so "COM2" comes before "COM10".
            string[] Buff = SerialPort.GetPortNames();
            Array.Sort<string>(Buff, comparer);  //重新排序
            // The list is emptied before refilling, so each current port name appears exactly
            // once.
            tsp_COM.Items.Clear();   //清空顯示COM
            foreach (string s in Buff)
            {
                tsp_COM.Items.Add(s);
            }
        }

        private void lbl_link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The address opens with the system's default handler, and a failure is shown in a
                // message box instead of escaping the handler.
                System.Diagnostics.Process.Start("http://m2m.example/");
            }
            catch (Exception a)
            {
                MessageBox.Show("Link ==> " + a.Message);
            }
        }
    }
}
