/*
 * Keeps three row lists (system settings, port 1 and port 2) that a DataGridView shows, and
 * converts their text values to and from a device configuration byte buffer at fixed offsets.
 * DataGrid_Init must run first: it fills the combo choice arrays that the grid update, decode and
 * encode methods all index into. ReadDataDecode fills row values from a buffer, and
 * WriteDataEncode writes them back into a caller's buffer. The Check methods validate single rows
 * and reset bad values to defaults, using return codes. Most methods catch their own exceptions
 * and show a message box instead of throwing.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace M2M_Utility
{
    /// <summary>
    /// Rows are found by fixed position in each list (for example SystemGrid[3] is the server
    /// port), so reordering the list initializers changes which buffer field each row reads and
    /// writes.
    /// </summary>
    class CDataGrid
    {
        private const int SerialPort_Max = 2;

        //DataBuffer Address
        private const int 	Address_NetID 			= 261;	//0~255
        /// <summary>
        /// The following are byte offsets into the buffer that DataDecode_SYS reads and
        /// DataEncode_SYS writes. The highest offset used is Address_NetID, so a buffer needs at
        /// least 262 bytes.
        /// </summary>
        private const int 	Address_DeviceFunction 		= 1;
        private const int 	Address_RemoteServerIP 		= 2;
        /// <summary>
        /// Two bytes with the high byte first: 11000 is stored as 0x2A at 34 and 0xF8 at 35.
        /// </summary>
        private const int 	Address_RemoteServerPort 	= 34;
        /// <summary>
        /// The user name, password and APN strings are each read up to 32 bytes, and each stops
        /// early at a 0 or 0xFF byte.
        /// </summary>
        private const int 	Address_InternetUserName 	= 36;	//Length=32, Maximun User Name value length 
        private const int 	Address_InternetPassword 	= 68;	//=32
        private const int 	Address_InternetAPN 		= 100;	//=32
        private const int 	Address_VirtualIP 		= 242;	
        /// <summary>
        /// The decoder scans up to 8 bytes here, while the encoder writes at most 7 characters.
        /// </summary>
        private const int 	Address_ModuleAlias 		= 246;	//max 7 characters
        /// <summary>
        /// Occupies bytes 240 and 241, with the high byte first.
        /// </summary>
        private const int 	Address_HeartbeatTime 		= 240;	//8+8bit = 16bit, 16bit value 0~65536
        /// <summary>
        /// The decoder reads two bytes (254 high, 255 low), while the encoder writes only byte 255.
        /// </summary>
        private const int 	Address_EndMethod 		= 254;	//0=Time, 1=Length, 2=End of char
        private const int 	Address_EndParam 		= 256;
        /// <summary>
        /// This is not used as a byte offset directly: the port code computes (101 + PortNum) * 2,
        /// so port 1 uses bytes 202 and 203 and port 2 uses bytes 204 and 205.
        /// </summary>
        private const int 	Address_SerialPort 		= 101;	//start index address, 2x2Bytes=4 Bytes, Each Port occupied 2 Bytes.

        //DataGrid Init====================================================
        public void DataGrid_Init(DataGridView FormDataGrid)
        {
            // This must run before any decode, because DataDecode_SYS indexes SystemGrid[1] and
            // SystemGrid[10].ComboxText, which stay unset until this call.
            ParamInit_SYS();                            //init DataGridRow  
            
            // ParamInit_Port tells the two lists apart by reference, so port 1 gets a single baud
            // choice and port 2 gets the full list.
            ParamInit_Port(Port1Grid);                  //Port1
            ParamInit_Port(Port2Grid);                  //Port2
        }

        //DataGrid Update==================================================
        public void DataGridUpdate_SYS(DataGridView FormDataGrid)
        {
            try
            {
                // With no new-row line, grid row indexes match list indexes one to one, and
                // DataGridUpdate relies on that.
                FormDataGrid.AllowUserToAddRows = false;
                FormDataGrid.DataSource = SystemGrid;

                // This must follow the DataSource assignment, because it replaces cells in the
                // rows that the binding has just created.
                DataGridUpdate(FormDataGrid, SystemGrid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataGridUpdate_SYS ==> " + ex.Message);
            }

        }
        public void DataGridUpdate_Port(DataGridView FormDataGrid, int PortNum)
        {
            try
            {
                FormDataGrid.AllowUserToAddRows = false;

                // PortNum 0 selects Port1Grid and 1 selects Port2Grid. Any other value leaves the
                // grid bound to whatever it showed before.
                if (PortNum == 0)
                {
                    FormDataGrid.DataSource = Port1Grid;
                    DataGridUpdate(FormDataGrid, Port1Grid);
                }
                else 
                if (PortNum == 1)
                {
                    FormDataGrid.DataSource = Port2Grid;
                    DataGridUpdate(FormDataGrid, Port2Grid);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataGridUpdate_Port ==> " + ex.Message);
            }
        }
        /// <summary>
        /// For each row whose IsComboType is nonzero, this replaces the cell at column index 1 of
        /// the same row with a combo cell listing that row's ComboxText. Other rows keep their
        /// plain text cell.
        /// </summary>
        private void DataGridUpdate(DataGridView FormDataGrid , BindingList<SystemConfig> ParamConfig )
        {
            try
            {
                //Set Combox style
                int iIndex = 0;
                for (iIndex = 0; iIndex < ParamConfig.Count; iIndex++)
                {
                    if (ParamConfig[iIndex].IsComboType != 0)
                    {
                        DataGridViewComboBoxCell dgvCobox = new DataGridViewComboBoxCell();
                        dgvCobox.DataSource = ParamConfig[iIndex].ComboxText;
                        FormDataGrid[1, iIndex] = dgvCobox;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataGridUpdate ==> " + ex.Message);
            }
        }

        //DataGrid ParamInit===============================================
        public void ParamInit_SYS()
        {
            try
            {
                int iIndex = 0;
                for (iIndex = 0; iIndex < SystemGrid.Count; iIndex++)
                {
                    // Rows are matched by their Parameters text, so renaming a row in the
                    // initializer silently drops its combo setup.
                    if (SystemGrid[iIndex].Parameters == "Function")
                    {
                        // The order is the stored code: the index of the chosen text (0, 1 or 2)
                        // is the byte at Address_DeviceFunction.
                        SystemGrid[iIndex].ComboxText = new string[] { "VxComm", "Modbus TCP/RTU Converter", "VSPE"};
                        SystemGrid[iIndex].IsComboType = 1; // 1=>Combox Type
                    }
                    else 
                    if (SystemGrid[iIndex].Parameters == "Com End Method")
                    {
                        // Time = 0, Length = 1, Char = 2 in the buffer. CheckEndParam also
                        // switches on these exact strings.
                        SystemGrid[iIndex].ComboxText = new string[] { "Time", "Length", "Char" };
                        SystemGrid[iIndex].IsComboType = 1; // 1=>Combox Type
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ParamInit_SYS ==> " + ex.Message);
            }
            
        }
        /// <summary>
        /// Every row except "Port Name" becomes a combo row. The baud, data bit, stop bit and
        /// parity rows also get their choice lists here.
        /// </summary>
        private void ParamInit_Port(BindingList<SystemConfig> ParamConfig)
        {
            try
            {
                int iIndex = 0;
                for (iIndex = 0; iIndex < ParamConfig.Count; iIndex++)
                {
                    //Add 'EditType' to SelectType ComboxBox
                    if (ParamConfig[iIndex].Parameters != "Port Name")
                    {
                        ParamConfig[iIndex].IsComboType = 1;  //1 => ComboxType
                    }
                    //Set Combox choice
                    if (ParamConfig[iIndex].Parameters == "BaudRate")
                    {
                        // This compares references, not contents. Because the baud code is the
                        // choice index plus 4, "115200" encodes as 4 on port 1 (index 0) but as 10
                        // on port 2 (index 6).
                        if (ParamConfig == Port1Grid)
                        {
                            ParamConfig[iIndex].ComboxText = new string[] { "115200" };
                        }
                        else
                        {
                            ParamConfig[iIndex].ComboxText = new string[] {"2400", "4800", "9600", "19200", "38400", "57600", "115200"};
                        }
                    }
                    else if (ParamConfig[iIndex].Parameters == "Data Bit")
                    {
                        // Index 0 = "7" and 1 = "8". The encoder adds 2, so the low three bits
                        // hold 2 or 3.
                        ParamConfig[iIndex].ComboxText = new string[] { "7", "8" };
                    }
                    else if (ParamConfig[iIndex].Parameters == "Stop Bit")
                    {
                        // Index 0 = "1" and 1 = "2", stored in bits 3–4.
                        ParamConfig[iIndex].ComboxText = new string[] {"1", "2"};
                    }
                    else if (ParamConfig[iIndex].Parameters == "Parity")
                    {
                        // Index 0 = "None", 1 = "Odd" and 2 = "Even", stored in bits 5–6.
                        ParamConfig[iIndex].ComboxText = new string[] { "None", "Odd", "Even" };
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ParamInit_SYS ==> " + ex.Message);
            }
        }

        //DataDecode;=====================================================
        public void ReadDataDecode(byte[] ParamData)
        {
            try
            {
                // Each step catches its own errors, so a failure in the system decode still lets
                // both port decodes run.
                DataDecode_SYS(ParamData);
                DataDecode_SerialPort(ParamData, 0, Port1Grid);          
                DataDecode_SerialPort(ParamData, 1, Port2Grid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("RecvDataDecode ==> " + ex.Message);
            }
        }
        /// <summary>
        /// Fills SystemGrid rows 0–11 in list order from the buffer. A buffer shorter than 262
        /// bytes throws on the first read at offset 261, so no system row changes.
        /// </summary>
        public void DataDecode_SYS(Byte[] ParamData) 
        {
            try
            {            
                SystemGrid[0].Value = ParamData[Address_NetID].ToString();
                
                // A code past the end of the choice list falls back to index 0, the first choice.
                int iSelectedIdx = Convert.ToInt16(ParamData[Address_DeviceFunction]);
                if (iSelectedIdx >= SystemGrid[1].ComboxText.Length)
                {
                    iSelectedIdx = 0;
                }
                SystemGrid[1].Value = SystemGrid[1].ComboxText[iSelectedIdx];

                //RemoteServer IP
                int iCount = SearchEndAddress(Address_RemoteServerIP, ParamData, 32);
                // The string length comes from SearchEndAddress, so the text stops at the first 0
                // or 0xFF byte, or at 32 bytes.
                SystemGrid[2].Value = Encoding.ASCII.GetString(ParamData, Address_RemoteServerIP, iCount);

                // Big-endian: bytes 0x2A and 0xF8 give 0x2AF8 = 11000.
                SystemGrid[3].Value = ((UInt16)(ParamData[Address_RemoteServerPort] << 8) + ParamData[Address_RemoteServerPort + 1]).ToString();

                //Internet User Name
                iCount = SearchEndAddress(Address_InternetUserName, ParamData, 32);
                SystemGrid[4].Value = Encoding.ASCII.GetString(ParamData, Address_InternetUserName, iCount);
                //Internet Password
                iCount = SearchEndAddress(Address_InternetPassword, ParamData, 32);
                SystemGrid[5].Value = Encoding.ASCII.GetString(ParamData, Address_InternetPassword, iCount);
                //Internet APN
                iCount = SearchEndAddress(Address_InternetAPN, ParamData, 32);
                SystemGrid[6].Value = Encoding.ASCII.GetString(ParamData, Address_InternetAPN, iCount);
                //VirtualIP
                SystemGrid[7].Value = ParamData[Address_VirtualIP + 1] + "." + ParamData[Address_VirtualIP] + "." + ParamData[Address_VirtualIP + 3] + "." + ParamData[Address_VirtualIP + 2];
                //Module Alias
                iCount = SearchEndAddress(Address_ModuleAlias, ParamData, 8);
                // Up to 8 bytes are read here, even though the encoder writes at most 7.
                SystemGrid[8].Value = Encoding.ASCII.GetString(ParamData, Address_ModuleAlias, iCount);
                //Heartbeat Time
                SystemGrid[9].Value =((UInt16)(ParamData[Address_HeartbeatTime] << 8) + ParamData[Address_HeartbeatTime + 1]).ToString();
                // A stored heartbeat of 0 is shown as "10" rather than 0.
                if (SystemGrid[9].Value == "0")
                {
                    SystemGrid[9].Value = "10";
                }
                // Com End Method
                iSelectedIdx = (UInt16)(ParamData[Address_EndMethod] << 8) + ParamData[Address_EndMethod + 1];
                // For example, bytes 0x00, 0x02 give 2, which is "Char". Any value of 3 or more
                // shows "Time".
                if (iSelectedIdx >= SystemGrid[10].ComboxText.Length)
                {
                    iSelectedIdx = 0;
                }
                SystemGrid[10].Value = SystemGrid[10].ComboxText[iSelectedIdx];
                // Com End Parameter
                SystemGrid[11].Value =((UInt16)(ParamData[Address_EndParam] << 8) + ParamData[Address_EndParam + 1]).ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataDecode_SYS ==> " + ex.Message);
            }
        }
        public int SearchEndAddress(int StartAddress, byte[] Data ,int MaxChar)
        {
            try
            {
                int I;
                for (I = 0; I < MaxChar; I++)
                {
                    if (Data[StartAddress + I] == 0 || Data[StartAddress + I] == 0xff)   //0 => Null char, 0xff => No data
                    {
                        break;  //for
                    }
                    
                }
                return I;
            }
            catch (Exception ex)
            {
                MessageBox.Show("SearchEndAddress ==> " + ex.Message);
                return -1;
            }          
        }
        public void DataDecode_SerialPort(byte[] ParamData, int PortNum, BindingList<SystemConfig> PortConfig)
        {
            int iValue = 0;
            // PortNum 0 gives (101 + 0) * 2 = 202 for the baud byte and 203 for the packed
            // line-settings byte.
            int Port_Idx = (Address_SerialPort + PortNum) * 2;    //index

            try
            {
                //Baud rate
                SystemConfig CheckClass;                        //temp to check collection parameters
                // Rows 1–4 are baud, data bit, stop bit and parity. Row 0 (the port name) is never
                // touched by the decoder.
                CheckClass = PortConfig[1];
                // The stored baud code is the choice index plus 4. On port 2, a byte of 6 gives
                // index 2, which is "9600". On port 1, any byte other than 4 falls back to
                // "115200".
                iValue = ParamData[Port_Idx] - 4;
                CheckIndexRange(ref CheckClass, iValue);     //only check an index, it needs to use 'ref'

                //Data Bit,It's a byte value at  0 ~ 2 bit range.  7 or 8 bit
                CheckClass = PortConfig[2];
                // A byte of 0x23 has low bits 3, which gives index 1, which is "8".
                iValue = (ParamData[Port_Idx + 1] & 7) - 2;
                CheckIndexRange(ref CheckClass, iValue);     //only check an index, it needs to use 'ref'

                //Stop Bit,It's a byte value at  3 ~ 4 bit range.  1 or 2 bit
                CheckClass = PortConfig[3];
                // With 0x23, bits 3–4 are 0, which gives "1". Values 2 and 3 are out of range and
                // fall back to "1".
                iValue = (ParamData[Port_Idx + 1] >> 3) & 3;
                CheckIndexRange(ref CheckClass, iValue);     //only check an index, it needs to use 'ref'

                //Parity,It's a byte value at  5 ~ 6 bit range.  Non, Odd, Even
                CheckClass = PortConfig[4];
                // With 0x23, bits 5–6 are 1, which gives "Odd". A value of 3 falls back to "None".
                iValue = (ParamData[Port_Idx + 1] >> 5) & 3;
                CheckIndexRange(ref CheckClass, iValue);     //only check an index, it needs to use 'ref'
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataDecode_SerialPort ==> " + ex.Message);
            } 
        }
        /// <summary>
        /// Sets Value to the chosen choice text. A negative or too-large index picks choice 0
        /// instead of throwing.
        /// </summary>
        public void CheckIndexRange(ref SystemConfig Param, int SelectedIndex)
        {
            try
            {
                if (SelectedIndex < 0 || SelectedIndex >= Param.ComboxText.Length)
                {
                    Param.Value = Param.ComboxText[0];
                }
                else
                {
                    Param.Value = Param.ComboxText[SelectedIndex];   //Value is Index
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("CheckIndexRange ==> " + ex.Message);
            }
        }

        //DataEncode;=====================================================
        public void WriteDataEncode(byte[] WriteBuffer)
        {
            try
            {
                // The encoders write in place. Bytes outside the written fields keep whatever the
                // caller's buffer already held.
                DataEncode_SYS(WriteBuffer);
                DataEncode_SerialPort(WriteBuffer, 0, Port1Grid);
                DataEncode_SerialPort(WriteBuffer, 1, Port2Grid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("WriteDataEncode ==> " + ex.Message);
            }
        }
        public void DataEncode_SYS(byte[] WriteBuffer)
        {
            // The steps run in field order, so a parse failure (for example a Net ID outside 0–255
            // in byte.Parse) stops the encode at that field. Fields after it keep their earlier
            // buffer bytes.
            try
            {
            
                //Net ID
                WriteBuffer[Address_NetID] = byte.Parse(SystemGrid[0].Value);
               
                //Device Function
                WriteBuffer[Address_DeviceFunction] = SearchIndex(SystemGrid[1].ComboxText, SystemGrid[1].Value);

                //Remote Server
                Encoding.ASCII.GetBytes(SystemGrid[2].Value, 0, SystemGrid[2].Value.Length, WriteBuffer, Address_RemoteServerIP);
                
                //Remote Server Port, high byte first
                int port_1 = Convert.ToInt32(SystemGrid[3].Value);
                // This mirrors the decoder: 11000 gives 0x2A here and 0xF8 for the low byte.
                int port_1_left  =  (port_1 >>8) & 0xff;
                WriteBuffer[Address_RemoteServerPort] = (byte)port_1_left;

                int port_1_right =  port_1 & 0xff;
                WriteBuffer[Address_RemoteServerPort + 1] = (byte)port_1_right;
                
                //Internet User Name, cut to its 32-byte field
                Encoding.ASCII.GetBytes(SystemGrid[4].Value,
                                            0, Math.Min(SystemGrid[4].Value.Length, 32),
                                            WriteBuffer, Address_InternetUserName);

                //Internet Password, cut to its 32-byte field
                Encoding.ASCII.GetBytes(SystemGrid[5].Value,
                                            0, Math.Min(SystemGrid[5].Value.Length, 32),
                                            WriteBuffer, Address_InternetPassword);
                //Internet APN
                Encoding.ASCII.GetBytes(SystemGrid[6].Value,
                                            0, SystemGrid[6].Value.Length,
                                            WriteBuffer, Address_InternetAPN);
                

                //Virtual IP
                String[] Temp = SystemGrid[7].Value.Split('.');                
                WriteBuffer[Address_VirtualIP + 1] = Convert.ToByte(Temp[0]);
                WriteBuffer[Address_VirtualIP] = Convert.ToByte(Temp[1]);                                
                WriteBuffer[Address_VirtualIP + 3] = Convert.ToByte(Temp[2]);
                WriteBuffer[Address_VirtualIP + 2] = Convert.ToByte(Temp[3]);
                
                //Module Alias, cut to its 7 characters
                Encoding.ASCII.GetBytes(SystemGrid[8].Value, 
                                            0, Math.Min(SystemGrid[8].Value.Length, 7), 
                                            WriteBuffer, Address_ModuleAlias);

                //Heartbeat Time, high byte first
                int iHeartbeatTime = Convert.ToInt32(SystemGrid[9].Value);
                // For example, 300 gives 0x01 at 240 and 0x2C at 241. Only the low 16 bits of
                // larger values are kept.
                int iHeartbeatTime_Temp = (iHeartbeatTime >>8) & 0xff;
                WriteBuffer[Address_HeartbeatTime] = (byte)iHeartbeatTime_Temp;

                iHeartbeatTime_Temp = iHeartbeatTime & 0xff;
                WriteBuffer[Address_HeartbeatTime + 1] = (byte)iHeartbeatTime_Temp;

                //Com End Method
                WriteBuffer[Address_EndMethod+1] = SearchIndex(SystemGrid[10].ComboxText, SystemGrid[10].Value);                

                //Com End Parameter, high byte first
                int iEndParam = Convert.ToInt32(SystemGrid[11].Value);
                // For example, with "Char" and 49, byte 256 gets 0x00 and byte 257 gets 0x31.
                int iEndParam_Temp = (iEndParam >>8) & 0xff;
                WriteBuffer[Address_EndParam] = (byte)iEndParam_Temp;
                              
                iEndParam_Temp = iEndParam & 0xff;
                WriteBuffer[Address_EndParam + 1] = (byte)iEndParam_Temp;

            }
            catch (Exception ex)
            {
                MessageBox.Show("DataEncode_SYS ==> " + ex.Message);
            }
        }
        /// <summary>
        /// The baud byte is the choice index plus 4. The next byte packs parity, stop bit and data
        /// bit codes so that DataDecode_SerialPort reads them back unchanged.
        /// </summary>
        public void DataEncode_SerialPort(byte[] WriteBuffer, int PortNum, BindingList<SystemConfig> PortConfig)
        {
            try
            {
                int iDataBit;
                int iStopBit;
                int iParity;

                int Port_Idx = (Address_SerialPort + PortNum) * 2;    //index

                //Baud rate
                WriteBuffer[Port_Idx] = (byte)(SearchIndex(PortConfig[1].ComboxText, PortConfig[1].Value) + 4);
                //Data Bit,It's a byte value at  0 ~ 2 bit range.  7 or 8 bit
                iDataBit = SearchIndex(PortConfig[2].ComboxText, PortConfig[2].Value) + 2;
                //Stop Bit,It's a byte value at  3 ~ 4 bit range.  1 or 2 bit
                iStopBit = SearchIndex(PortConfig[3].ComboxText, PortConfig[3].Value);
                //Parity,It's a byte value at  5 ~ 6 bit range.  Non, Odd, Even
                iParity = SearchIndex(PortConfig[4].ComboxText, PortConfig[4].Value);

                // "8", "1", "Odd" gives data 1 + 2 = 3, stop 0 and parity 1, so the byte is 0x20 |
                // 0x00 | 0x03 = 0x23. That decodes back to the same three values.
                WriteBuffer[Port_Idx + 1] = (byte)((iParity << 5) | (iStopBit << 3) | iDataBit);
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataEncode_SerialPort ==> " + ex.Message);
            }
        }
        /// <summary>
        /// This is a linear search for an exact string match. When nothing matches, the loop runs
        /// to the end and the result equals the array length. The decoders map that length back to
        /// choice 0.
        /// </summary>
        public byte SearchIndex(string[] ConfigParam, string NowConfig)
        {
            try
            {
                
                byte iIndex;
                for (iIndex = 0; iIndex < ConfigParam.Length; iIndex++)
                {
                    if (ConfigParam[iIndex] == NowConfig)
                    {
                        break;
                    }
                }              
               return iIndex;     
            }
            catch(Exception ex)
            {
                MessageBox.Show("SearchIndex ==> " + ex.Message);
                return 0;
            }
        }
        
        //Check Valid
        public int CheckIP()
        {
            try
            {
                // The server address is checked first. If it fails, the virtual IP is not checked
                // in this call. The return codes are 1 (both valid), -1 (server reset), -2
                // (virtual IP reset) and -9 (exception).
                if (CheckIPFormat(1, SystemGrid[2].Value) == false)
                {
                    SystemGrid[2].Value = "1.2.3.4";
                    return -1;
                }
                if (CheckIPFormat(2, SystemGrid[7].Value) == false)
                {
                    SystemGrid[7].Value = "127.0.0.11";
                    return -2;
                }
                return 1;
            }
            catch(Exception ex)
            {
                MessageBox.Show("CheckRemoteServerIP ==> " + ex.Message);
                return -9;
            }
        }
        private bool CheckIPFormat(int PatternMode, string NowIP)
        {
            // Each part matches 250–255, 200–249, 100–199, or one or two digits.
            String segment = @"(25[0-5]|2[0-4]\d|1\d\d|[0-9]\d{0,1}?)";
            string pattern;

            //PatternMode = 1 is Server IP;   2 is VirtualIP   
            if (PatternMode == 1)
            {
                // The dots are optional here, so digits run together without separators can still
                // match.
                pattern =
                        @"^(" + segment + @"\.?" + segment + @"\.?" + segment + @"\.?" + segment +
                        @")$";
            }
            else
            {
                // Virtual IP pattern: first part up to 127, second part a literal 0, third any
                // 0-255, last one 0-255. The dots and the parts are required, as the encoder splits
                // on the dots and converts each part.
                String segment1 = @"(12[0-7]|1[0-1]\d|\d)";
                String segment2 = @"(25[0-5]|2[0-4]\d|1\d\d|[0-9]\d|[3-9])";

                // The integer 0 becomes the text "0" through string concatenation, so the second
                // part must be exactly "0".
                pattern =
                        @"^(" + segment1 + @"\." + 0 + @"\." + segment + @"\." + segment2 +
                        @")$";
            }

            try
            {
                // A null input makes Regex.IsMatch throw ArgumentNullException, which this method
                // turns into false.
                return Regex.IsMatch(NowIP, pattern);
            }
            catch(Exception ex)
            {
                MessageBox.Show("CheckIPFormat ==> " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns true for a port of 1–65535. Otherwise it resets the row to "11000" and returns
        /// false.
        /// </summary>
        public bool CheckServerPort()
        {
            try
            {
                if (CheckPort(SystemGrid[3].Value) == true)
                {
                    return true;
                }
                else
                {
                    SystemGrid[3].Value = "11000";
                    return false;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("CheckServerPort ==> " + ex.Message);
                return false;
            }
        }
        private bool CheckPort(string NowPort)
        {
            try
            {
                // Non-numeric or out-of-Int32 text throws here. The catch shows a message and
                // returns false, so CheckServerPort still resets the row: "abc" ends up as
                // "11000".
                int iPort = Convert.ToInt32(NowPort);
                if((iPort > 65535) || (iPort < 1))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("CheckPort ==> " + ex.Message);
                return false;
            }
        }
        public int CheckEndParam()
        {
            try
            {
                // A non-numeric parameter throws before the switch, which gives -9 with no reset.
                int iValue = Convert.ToInt32(SystemGrid[11].Value);

                switch(SystemGrid[10].Value)
                {
                    case "Time":
                            // Time accepts 2–65535. For example, "1" is reset to "2" and returns
                            // -1.
                            if (iValue  <= 1 || iValue > 65535)
                            {
                                SystemGrid[11].Value = "2";
                                return -1;
                            }
                        break;
                    case "Length":
                            // Length accepts 1–1000. For example, "0" is reset to "2" and returns
                            // -2.
                            if (iValue >1000  || iValue < 1)
                            {
                                SystemGrid[11].Value = "2";
                                return -2;
                            }
                        break;
                    case "Char":
                            // Char accepts 0–255. For example, "300" is reset to "49" and returns
                            // -3. A method text other than these three cases skips all checks and
                            // returns 1.
                            if (iValue < 0 || iValue > 255)
                            {
                                SystemGrid[11].Value = "49";
                                return -3;
                            }
                        break;
                }

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CheckEndParam ==> " + ex.Message);
                return -9;
            }
        }

        //Show Instruction==================================================
        public void ShowInstruction(int NodeSelected, int RowIndex, TextBox MsgText)
        {
            try
            {
                // Node 1 reads from the system rows. A RowIndex past the list end throws, and the
                // catch shows it in a message box.
                if (NodeSelected == 1)
                {
                    MsgText.Text = SystemGrid[RowIndex].Instruction;
                }
                else
                {
                    // Every node other than 1 reads its help text from Port1Grid. Both port grids
                    // carry the same Instruction strings in each row.
                    MsgText.Text = Port1Grid[RowIndex].Instruction;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ShowInstruction ==> " + ex.Message);
            }
            
        }

        //Class SystemConfig===============================================
        BindingList<SystemConfig> SystemGrid = new BindingList<SystemConfig>()
            {
                new SystemConfig(){Parameters = "Net ID", 
                                        Value = "1", 
                                    Instruction = "Read only"},
                new SystemConfig(){Parameters = "Function", 
                                        Value = "VxComm", 
                                    Instruction = "The parameter decide device function. VxComm:Virtual Serial Port, Modbus TCP/RTU Converter:Modbus TCP Server to Modbus RTU slave function, VSPE: support 'VIRTUAL SERIAL PORTS EMULATOR' software."},
                new SystemConfig(){Parameters = "Remote Server", 
                                        Value = "1.2.3.4", 
                                    Instruction = "Type remote server's IP or domain name (max. 32 characters)"},
                new SystemConfig(){Parameters = "Remote Server Port", 
                                        Value = "11000", 
                                    Instruction = "Type remote server's port. 1 ~ 65535"},
                new SystemConfig(){Parameters = "Internet User Name", 
                                        Value = "GUEST", 
                                    Instruction = "This parameter must be provided by your carrier"},
                new SystemConfig(){Parameters = "Internet Password", 
                                        Value = "GUEST",
                                    Instruction = "This parameter must be provided by your carrier"},
                new SystemConfig(){Parameters = "Internet APN", 
                                        Value = "INTERNET", 
                                    Instruction = "This parameter must be provided by your carrier"},
                new SystemConfig(){Parameters = "Virtual IP", 
                                        Value = "127.0.0.22", 
                                    Instruction = "This parameter must be not the same with other GT-541. Range: 127.0.0.2 ~ 127.255.255.254"},
                new SystemConfig(){Parameters = "Device Alias", 
                                        Value = "RMV Series", 
                                    Instruction = "Module's alias, max. 7 characters"},
                new SystemConfig(){Parameters = "Heartbeat Time", 
                                        Value = "10", 
                                    Instruction = "Heartbeat Time keeps this connection that is alive. Unit:sec. 10 ~ 65535."},
                new SystemConfig(){Parameters = "Com End Method", 
                                        Value = "Time", 
                                    Instruction = "This parameter means the com data end method. Time: Fixed time (Range: 2 ~ 65535 ms), length: Fixed length (Range: 1 ~ 1000), char: Fixed end of the byte (Range: 0 ~ 255)"},
                new SystemConfig(){Parameters = "Com End Param.", 
                                        Value = "2", 
                                    Instruction = "This parameter means the parameter of the com data end method. Fixed time (Range: 2 ~ 65535 ms), Fixed length (Range: 1 ~ 1000), Fixed end of the byte (Range: 0 ~ 255)"}
            };

            //Session:Port1Grid===================================================
        BindingList<SystemConfig> Port1Grid = new BindingList<SystemConfig>()
        {
                new SystemConfig(){Parameters = "Port Name", 
                                        Value = "COM1", 
                                    Instruction = "Read only"},
                new SystemConfig(){Parameters = "BaudRate", 
                                        Value = "115200", 
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Data Bit", 
                                        Value = "8", 
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Stop Bit", 
                                        Value = "1",
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Parity", 
                                        Value = "None", 
                                    Instruction = "it's only support Modbus gateway function"},
            };

        //Session:Port2Grid===================================================
        BindingList<SystemConfig> Port2Grid = new BindingList<SystemConfig>()
        {
                new SystemConfig(){Parameters = "Port Name", 
                                        Value = "COM2", 
                                    Instruction = "Read only"},
                new SystemConfig(){Parameters = "BaudRate", 
                                        Value = "115200", 
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Data Bit", 
                                        Value = "8", 
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Stop Bit", 
                                        Value = "1",
                                    Instruction = "it's only support Modbus gateway function"},
                new SystemConfig(){Parameters = "Parity", 
                                        Value = "None", 
                                    Instruction = "it's only support Modbus gateway function"},
            };

    }
}
