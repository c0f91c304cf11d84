using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace M2M_Utility
{
    /// <summary>
    /// The gateway's settings window: reads and writes its settings block over Modbus RTU and shows
    /// it through CDataGrid.
    /// </summary>
    public partial class frmMain : Form
    {
        //Gateway 的 Modbus 位址
        public static byte Current_Modbus_Address = 1;

        //設定區塊: bSystem 的 byte 0~263, Register 0~131
        const int mb_regnum = 132;

        private CDataGrid DataGrid = new CDataGrid();
        private clsModbus MdevCmd = new clsModbus(Current_Modbus_Address);

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            DataGrid.DataGrid_Init(dgv_param);
            // AfterSelect shows the System grid.
            tvw_param.SelectedNode = tvw_param.Nodes[0];
            // Starts from the port that Search used, so that it stays chosen.
            tsp_COM.Items.Add(FormStart.COMPort.PortName);
            tsp_COM.SelectedIndex = 0;
            CSerialPort.PortSort(tsp_COM);
        }

        private void tsp_COM_DropDown(object sender, EventArgs e)
        {
            CSerialPort.PortSort(tsp_COM);
        }

        private void tvw_param_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowGrid();
        }

        private void dgv_param_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // ShowInstruction counts the nodes from 1 (1 = System).
            DataGrid.ShowInstruction(tvw_param.SelectedNode.Index + 1, e.RowIndex, txt_instruction);
        }

        /// <summary>
        /// Shows the grid of the chosen node again. SystemConfig raises no change events, so the
        /// binding is set anew.
        /// </summary>
        private void ShowGrid()
        {
            dgv_param.DataSource = null;
            if (tvw_param.SelectedNode.Index == 0)
            {
                DataGrid.DataGridUpdate_SYS(dgv_param);
            }
            else
            {
                DataGrid.DataGridUpdate_Port(dgv_param, tvw_param.SelectedNode.Index - 1);
            }
        }

        private void btn_read_Click(object sender, EventArgs e)
        {
            if (ReadSettings())
            {
                DataGrid.ReadDataDecode(clsPartsInfo.bSystem);
                ShowGrid();
            }
            else
            {
                MessageBox.Show("Read failed, please check the COM Port and the device.");
            }
        }

        private void btn_write_Click(object sender, EventArgs e)
        {
            // A ToolStrip button takes no focus, so a cell still in edit is committed here.
            dgv_param.EndEdit();
            string strField = null;
            int iCheck = DataGrid.CheckIP();
            if (iCheck != 1)
            {
                strField = (iCheck == -2) ? "Virtual IP" : "Remote Server";
            }
            else if (!DataGrid.CheckServerPort())
            {
                strField = "Remote Server Port";
            }
            else if (DataGrid.CheckEndParam() != 1)
            {
                strField = "Com End Param.";
            }
            if (strField != null)
            {
                // The check has already put the field's default back.
                ShowGrid();
                MessageBox.Show(strField + " is invalid, the default value is restored.");
                return;
            }
            if (WriteSettings())
            {
                MessageBox.Show("Write OK.");
            }
            else
            {
                MessageBox.Show("Write failed, please check the COM Port and the device.");
            }
        }

        /// <summary>
        /// Opens FormStart.COMPort on the chosen port at the RMV row's baud rate, as PortInit does,
        /// runs the Modbus work and closes the port. False when the port or the work fails.
        /// </summary>
        private bool OnPort(Func<bool> ModbusWork)
        {
            try
            {
                if (FormStart.COMPort.IsOpen)
                {
                    FormStart.COMPort.Close();
                }
                FormStart.COMPort.PortName = tsp_COM.Text;
                FormStart.COMPort.BaudRate = Convert.ToInt32(clsDeviceInfo.strDevice_RMV[0, clsDeviceInfo.iIndex_Baudrate]);
                FormStart.COMPort.Parity = Parity.None;
                FormStart.COMPort.StopBits = StopBits.One;
                FormStart.COMPort.DataBits = 8;
                FormStart.COMPort.ReadTimeout = 2000;
                FormStart.COMPort.Open();
                return ModbusWork();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                FormStart.COMPort.Close();
            }
        }

        //讀取設定區塊到 clsPartsInfo.bSystem
        private bool ReadSettings()
        {
            return OnPort(() => MdevCmd.ReadHoldingRegisters(0, mb_regnum, clsPartsInfo.bSystem));
        }

        //將表格寫入設定區塊
        private bool WriteSettings()
        {
            // Cleared first, so a shorter text ends in 0.
            clsPartsInfo.Clear_ModbusArray();
            DataGrid.WriteDataEncode(clsPartsInfo.bSystem);
            return OnPort(() => MdevCmd.WriteMultipleRegisters(0, mb_regnum, clsPartsInfo.bSystem));
        }
    }
}
