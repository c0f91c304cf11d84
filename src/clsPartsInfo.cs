/*
 * Keeps a device's settings in two shared forms: static string tables for display (system settings
 * and per-port serial settings) and static byte arrays that hold the same values at fixed offsets.
 * GetGridData and SetGridData read and write table cells, chosen by a tree-node name. DefaultData
 * resets the tables. MAddr_To_PartsInfo decodes bSystem into the tables, and PartsInfo_To_MAddr
 * clears the arrays and then encodes the tables back into bSystem. All state is static, so every
 * instance works on the same tables and arrays, and the constructor only computes row counts.
 */
using System;
using System.Text;
using System.Windows.Forms;//add MsgBox

namespace M2M_Utility
{
    public class clsPartsInfo
    {
        /// <summary>
        /// These are the byte images the conversions go through. bSystem holds the system and
        /// serial fields at fixed offsets, while bPhoneBook and bAlarmMessage are only cleared in
        /// this class.
        /// </summary>
        public static byte[] bSystem = new byte[1024];
        public static byte[] bPhoneBook = new byte[8192];
        public static byte[] bAlarmMessage = new byte[0x8000];
        /// <summary>
        /// Number of serial ports, which is the first dimension of strRS232; the default, decode
        /// and encode loops all run over this many ports.
        /// </summary>
        public static int iRS232_Max = 2;
        public static int iPhoneGroup_Max = 16;
        public static int iAlarmChannel_Max = 128;

        /// <summary>
        /// These are the keys for the strType argument of GetGridData and SetGridData; only the
        /// System and RS232 names select a table there.
        /// </summary>
        public static string TreeName_SYSTEM = "System";
        public static string TreeName_RS232 = "RS232";
        public static string TreeName_PBOOK = "Phone Book";
        public static string TreeName_ALARMMSG = "Alarm Message";

        public static string DeviceTypeStr = "NULL";

        /// <summary>
        /// Holds one default per strSystem row, in row order, copied by DefaultData. It needs at
        /// least as many entries as strSystem has rows (twelve), or that loop throws.
        /// </summary>
        public static string[] SysDefaultInfo = 
        {
                "VxComm", "1", "0.0.0.0", "11000", "GUEST", "GUEST", "INTERNET",
                "127.0.11.22", "RMV", "10", "0", "0"
        };

        public static int iSystemLen;
        public static int iRS232Len;
        public static int iPhoneBookLen;
        public static int iAlarmMsgLen;

        /// <summary>
        /// Columns per table row, used to turn a table's total cell count into a row count.
        /// </summary>
        private static int Column_Number = 9;
        /// <summary>
        /// Column index of the value cell; every default, decode and encode step reads or writes
        /// only this column.
        /// </summary>
        private const int pValueCol = 1;
        public static int pGroupInAlarmMsg_row = 5;

        /// <summary>
        /// Each row is one setting: column 0 is its label, column 1 its current value and column 2
        /// its help text; the other columns are not read by this class.
        /// </summary>
        public static string[,] strSystem =
        {
               {"Protocol","VxComm mode","Device Function","1","con","non","10","10","1"},
               {"Address","1","Read Only","0","num","non","247","1","1"},
               {"Remote Server","0.0.0.0","Type remote server's IP or domain name (max. 32 characters)","1","txt","non","247","1","1"},
               {"Remote Server Port","11000","Type remote server's port. 1 ~ 65535","1","num","non","65535","1","1"},
               {"Internet user name","GUEST","This parameter must be provided by your carrier","1","txt","non","32","0","1"},
               {"Internet password","GUEST","This parameter must be provided by your carrier","1","txt","non","32","0","1"},
               {"Internet APN","INTERNET","This parameter must be provided by your carrier","1","txt","non","32","1","1"},
               {"Virtual IP","127.0.11.22","Range: 127.0.0.2 ~ 127.255.255.254","1","txt","non","32","1","1"},
               {"Device Alias","RMV","Module's alias, max. 7 characters","1","txt","non","7","1","1"},
               {"Heartbeat Time","10","Heartbeat Time keeps this connection that is alive. Unit:sec. 10 ~ 65535.","1","num","non","65535","10","1"},
               {"Com End Method","0","This parameter means the com data end method. 0: Fixed time (Range: 2 ~ 65535 ms), 1: Fixed length (Range: 1 ~ 1000), 2: Fixed end of the byte (Range: 0 ~ 255)","1","num","non","2","0","1"},
               {"Com End Param.","0","This parameter means the parameter of the com data end method. Fixed time (Range: 2 ~ 65535 ms), Fixed length (Range: 1 ~ 1000), Fixed end of the byte (Range: 0 ~ 255)","1","num","non","65535","0","1"}
        };

        public clsPartsInfo()
        {
            // Length counts every cell, so 12 rows of 9 give 108 / 9 = 12. For strRS232, 90 cells
            // / 2 ports / 9 = 5 rows per port. These are static, so each new instance recomputes
            // the same values.
            iSystemLen = strSystem.Length / Column_Number;
            iRS232Len = strRS232.Length / iRS232_Max / Column_Number;
        }

        /// <summary>
        /// Indexed as [port, row, column], with rows Port, Data Bit, Stop Bit, Parity Bit and
        /// Baudrate; the encode and decode code addresses rows 1 to 4 by these fixed positions.
        /// </summary>
        private static string[,,] strRS232 =
        {
           {
            {"Port","COM1 (RS-232)","Read Only","0","txt","non","20","0","1"},
            {"Data Bit","8","Read Only","1","num","non","8","8","1"},
            {"Stop Bit","1","Read Only","1","num","non","2","1","1"},
            {"Parity Bit","none","Read Only","1","txt","pty","0","0","1"},
            {"Baudrate","9600","Read Only","1","txt","bdr","0","0","1"},
           },
           {
            {"Port","COM2 (RS-485)","Read Only","0","txt","non","20","0","1"},
            {"Data Bit","8","Read Only","1","num","non","8","8","1"},
            {"Stop Bit","1","Read Only","1","num","non","2","1","1"},
            {"Parity Bit","none","Read Only","1","txt","pty","0","0","1"},
            {"Baudrate","9600","Read Only","1","txt","bdr","0","0","1"},
           }
        };

        /// <summary>
        /// cIndex picks the port and is ignored for System; an unknown type returns an empty
        /// string.
        /// </summary>
        public string GetGridData(string strType, int cIndex, int column, int row)
        {
            try
            {
                if (strType == TreeName_SYSTEM)
                {
                    return strSystem[row, column];
                }
                else if (strType == TreeName_RS232)
                {
                    return strRS232[cIndex, row, column];
                }
            }
            catch (Exception ex)
            {
                // An out-of-range index is reported in a message box and falls through to return
                // an empty string, so callers cannot tell it from an empty cell.
                MessageBox.Show(ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Unlike GetGridData, nothing is caught here, so an out-of-range index throws to the
        /// caller; an unknown type changes nothing.
        /// </summary>
        public void SetGridData(string strType, int cIndex, int column, int row, string strData)
        {
            if (strType == TreeName_SYSTEM)
            {
                strSystem[row, column] = strData;
            }
            else if (strType == TreeName_RS232)
            {
                strRS232[cIndex, row, column] = strData;
            }
        }

        /// <summary>
        /// Restores the value column of both tables: SysDefaultInfo supplies the System rows, and
        /// each serial port gets 8 data bits, 1 stop bit, no parity and 9600.
        /// </summary>
        public void DefaultData()
        {
            //SYSTEM
            for (int i = 0; i < strSystem.GetLength(0); i++)
            {
                strSystem[i, pValueCol] = SysDefaultInfo[i];
            }

            //RS232
            for (int j = 0; j < iRS232_Max; j++)
            {
                // Row 0, the port name, is not reset.
                strRS232[j, 1, pValueCol] = "8";
                strRS232[j, 2, pValueCol] = "1";
                strRS232[j, 3, pValueCol] = "none";
                strRS232[j, 4, pValueCol] = "9600";
            }
        }

        /// <summary>
        /// Fills the value column of both tables from bSystem; the Protocol row is set to fixed
        /// text instead of being read from the bytes.
        /// </summary>
        public void MAddr_To_PartsInfo()
        {
            // len counts bytes of the text fields here and later serves as the port index.
            int len = 0;
            //System
            strSystem[0, pValueCol] = "VxComm Mode";
            strSystem[1, pValueCol] = bSystem[261].ToString();
            // Each text field is read up to its size (32 bytes, or 8 for the alias) and stops at
            // the first 0 or 0xFF byte, so a field of all 0xFF reads as empty.
            for (len = 0; len < 32; len++)
            {
                if (bSystem[2 + len] == 0 || bSystem[2 + len] == 0xFF) break;
            }
            strSystem[2, pValueCol] = Encoding.ASCII.GetString(bSystem, 2, len);
            // Two-byte numbers are big-endian: bytes 0x2A and 0xF8 give 42 * 256 + 248 = 11000.
            strSystem[3, pValueCol] = ((bSystem[34] << 8) + bSystem[35]).ToString();
            for (len = 0; len < 32; len++)
            {
                if (bSystem[36 + len] == 0 || bSystem[36 + len] == 0xFF) break;
            }
            strSystem[4, pValueCol] = Encoding.ASCII.GetString(bSystem, 36, len);
            for (len = 0; len < 32; len++)
            {
                if (bSystem[68 + len] == 0 || bSystem[68 + len] == 0xFF) break;
            }
            strSystem[5, pValueCol] = Encoding.ASCII.GetString(bSystem, 68, len);
            for (len = 0; len < 32; len++)
            {
                if (bSystem[100 + len] == 0 || bSystem[100 + len] == 0xFF) break;
            }
            strSystem[6, pValueCol] = Encoding.ASCII.GetString(bSystem, 100, len);
            strSystem[7, pValueCol] = bSystem[243].ToString() + "." + bSystem[242].ToString() + "."
                + bSystem[245].ToString() + "." + bSystem[244].ToString();
            for (len = 0; len < 8; len++)
            {
                if (bSystem[246 + len] == 0 || bSystem[246 + len] == 0xFF) break;
            }
            strSystem[8, pValueCol] = Encoding.ASCII.GetString(bSystem, 246, len);
            strSystem[9, pValueCol] = ((bSystem[240] << 8) + bSystem[241]).ToString();
            // A stored heartbeat of zero is shown as 10, not 0.
            if (strSystem[9, pValueCol] == "0")
                strSystem[9, pValueCol] = "10";
            strSystem[10, pValueCol] = ((bSystem[254] << 8) + bSystem[255]).ToString();
            strSystem[11, pValueCol] = ((bSystem[256] << 8) + bSystem[257]).ToString();
            //RS232
            string[] datastr = new string[3];
            for (len = 0; len < iRS232_Max; len++)
            {
                // Port n uses the byte pair at (101 + n) * 2. Port 0 has its baud code at 202 and
                // its line settings at 203, and port 1 uses 204 and 205.
                strRS232[len, 4, pValueCol] = ByteToBaudrate(bSystem[(101 + len) * 2]);
                datastr = ByteToDatabit(bSystem[(101 + len) * 2 + 1]);
                strRS232[len, 1, pValueCol] = datastr[0];
                strRS232[len, 2, pValueCol] = datastr[1];
                strRS232[len, 3, pValueCol] = datastr[2];
            }
        }

        public static void Clear_ModbusArray()
        {
            // Zeroes all three byte images, the phone book and alarm message included.
            Array.Clear(bSystem, 0, bSystem.Length);
            Array.Clear(bPhoneBook, 0, bPhoneBook.Length);
            Array.Clear(bAlarmMessage, 0, bAlarmMessage.Length);
        }

        /// <summary>
        /// Rebuilds bSystem from the value column of both tables, the reverse of
        /// MAddr_To_PartsInfo, using the same offsets.
        /// </summary>
        public void PartsInfo_To_MAddr()
        {
            // Clearing first leaves every byte after a shorter text as 0, which MAddr_To_PartsInfo
            // reads as the end of that text. It also zeroes bPhoneBook and bAlarmMessage each time
            // this runs.
            Clear_ModbusArray();

            //System
            bSystem[261] = byte.Parse(strSystem[1, pValueCol]);
            // The server, user name and password are cut to their 32-byte fields; the other texts
            // are copied without a length check. byte.Parse, Convert.ToUInt16 and Convert.ToByte
            // throw on non-numeric text or on values above 255 or 65535.
            String datastr = strSystem[2, pValueCol];
            Encoding.ASCII.GetBytes(datastr, 0, Math.Min(datastr.Length, 32), bSystem, 2);
            datastr = strSystem[3, pValueCol];
            bSystem[34] = (byte)((Convert.ToUInt16(datastr) >> 8) & 0xFF);
            bSystem[35] = (byte)((Convert.ToUInt16(datastr)) & 0xFF);
            datastr = strSystem[4, pValueCol];
            Encoding.ASCII.GetBytes(datastr, 0, Math.Min(datastr.Length, 32), bSystem, 36);
            datastr = strSystem[5, pValueCol];
            Encoding.ASCII.GetBytes(datastr, 0, Math.Min(datastr.Length, 32), bSystem, 68);
            datastr = strSystem[6, pValueCol];
            Encoding.ASCII.GetBytes(datastr, 0, datastr.Length, bSystem, 100);
            datastr = strSystem[7, pValueCol];
            // The address must split into at least four parts or the indexing below throws; any
            // extra parts are ignored.
            string[] splitstr = datastr.Split('.');
            bSystem[243] = Convert.ToByte(splitstr[0]);
            bSystem[242] = Convert.ToByte(splitstr[1]);
            bSystem[245] = Convert.ToByte(splitstr[2]);
            bSystem[244] = Convert.ToByte(splitstr[3]);
            datastr = strSystem[8, pValueCol];
            Encoding.ASCII.GetBytes(datastr, 0, datastr.Length, bSystem, 246);
            datastr = strSystem[9, pValueCol];
            // The heartbeat is written as given, so unlike on the read side a zero is stored as
            // zero.
            bSystem[240] = (byte)((Convert.ToUInt16(datastr) >> 8) & 0xFF);
            bSystem[241] = (byte)((Convert.ToUInt16(datastr)) & 0xFF);
            datastr = strSystem[10, pValueCol];
            bSystem[254] = (byte)((Convert.ToUInt16(datastr) >> 8) & 0xFF);
            bSystem[255] = (byte)((Convert.ToUInt16(datastr)) & 0xFF);
            datastr = strSystem[11, pValueCol];
            bSystem[256] = (byte)((Convert.ToUInt16(datastr) >> 8) & 0xFF);
            bSystem[257] = (byte)((Convert.ToUInt16(datastr)) & 0xFF);
            //Rs232
            for (int i = 0; i < iRS232_Max; i++)
            {
                datastr = strRS232[i, 4, pValueCol];
                bSystem[(101 + i) * 2] = BaudrateToByte(datastr);
                // Built in the order "parity,databits,stopbits", which is the order DatabitToByte
                // expects.
                datastr = strRS232[i, 3, pValueCol] + "," +
                            strRS232[i, 1, pValueCol] + "," + strRS232[i, 2, pValueCol];
                bSystem[(101 + i) * 2 + 1] = DatabitToByte(datastr);
            }
        }

        /// <summary>
        /// Any text that is not exactly one of the listed rates becomes code 6, the same as 9600.
        /// </summary>
        private Byte BaudrateToByte(string strBaud)
        {
            switch (strBaud)
            {
                case "2400":
                    return 4;
                case "4800":
                    return 5;
                case "9600":
                    return 6;
                case "19200":
                    return 7;
                case "38400":
                    return 8;
                case "57600":
                    return 9;
                case "115200":
                    return 10;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Each listed code maps back to the rate BaudrateToByte took it from, and any other code
        /// reads as 9600.
        /// </summary>
        private String ByteToBaudrate(Byte bBaud)
        {
            switch (bBaud)
            {
                case 4:
                    return "2400";
                case 5:
                    return "4800";
                case 6:
                    return "9600";
                case 7:
                    return "19200";
                case 8:
                    return "38400";
                case 9:
                    return "57600";
                case 10:
                    return "115200";
                default:
                    return "9600";
            }
        }

        private Byte DatabitToByte(string strData)
        {
            byte bytedata;
            // The input needs at least three comma-separated parts, or reading splitstr[2] throws.
            string[] splitstr = strData.Split(',');
            // Bits 0 and 1 start set. Stop bits other than "1" set 0x08, and odd or even parity
            // sets 0x20 or 0x40. The data-bit part is not read. For example, "even,8,2" gives 3 |
            // 0x08 | 0x40 = 0x4B.
            bytedata = 3;
            if (splitstr[2] == "1")
                bytedata |= 0;
            else if (splitstr[2] == "2")
                bytedata |= 8;
            else
                bytedata |= 8;

            if (splitstr[0] == "none")
                bytedata |= 0;
            else if (splitstr[0] == "odd")
                bytedata |= 0x20;
            else if (splitstr[0] == "even")
                bytedata |= 0x40;
            else
                bytedata |= 0;
            return bytedata;
        }

        /// <summary>
        /// Decodes stop bits from bits 3-4 and parity from bits 5-6. Data bits always read as "8",
        /// and unknown codes fall back to 1 stop bit and no parity. The result order is {databits,
        /// stopbits, parity}, unlike the input order of DatabitToByte.
        /// </summary>
        private String[] ByteToDatabit(Byte bData)
        {
            String[] datastr = new string[3];
            datastr[0] = "8";
            byte temp = (byte)((bData >> 3) & 0x03);
            if (temp == 0)
                datastr[1] = "1";
            else if (temp == 1)
                datastr[1] = "2";
            else
                datastr[1] = "1";
            // For 0x4B, (0x4B >> 3) & 3 = 1 gives stop bits "2", and (0x4B >> 5) & 3 = 2 gives
            // "even", which undoes DatabitToByte.
            temp = (byte)((bData >> 5) & 0x03);
            if (temp == 0)
                datastr[2] = "none";
            else if (temp == 1)
                datastr[2] = "odd";
            else if (temp == 2)
                datastr[2] = "even";
            else
                datastr[2] = "none";
            return datastr;
        }
    }
}
