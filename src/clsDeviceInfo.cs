/*
 * Holds static lookup tables for supported devices. Each device table is one row of eight text
 * columns, read by the iIndex_ column constants: name, command type, baud, split text, split
 * count, expected result text, a relative program path and a description. Separate arrays hold the
 * command type names, baud numbers, query command strings, result split characters, a debug
 * command string and fixed Modbus request frames. Every member is static and none is readonly, so
 * any assignment elsewhere changes the value for every reader.
 */
using System;

namespace M2M_Utility
{
    public class clsDeviceInfo
    {
        /// <summary>
        /// The constructor does nothing. All data lives in static fields, so no instance is needed
        /// to read it.
        /// </summary>
        public clsDeviceInfo()
        {
            //================Device Info Description=============
            //#01 strDevice_Name
            //#02 strCMD_Type
            //#03 strBaudrate
            //#04 strSpiit 
            //#05 strSplitNum 
            //#06 strResult 
            //#07 strPath
            //#-------------------------------------------------
        }

        /// <summary>
        /// These are column indexes into the eight-column device rows.
        /// </summary>
        public static int iIndex_Device = 0;
        public static int iIndex_CMDType = 1;
        public static int iIndex_Baudrate = 2;
        public static int iIndex_Split = 3;
        /// <summary>
        /// This has the same value as iIndex_Split, so both read column 3.
        /// </summary>
        public static int iIndex_mb_SplitNum = 3;
        public static int iIndex_SplitNum = 4;
        public static int iIndex_Result = 5;
        public static int iIndex_Path = 6;
        public static int iIndex_Description = 7;

        // Sample contents:GT-500M
        // Device String, CMD Type(str or modbus), baudrate, split char,  check num, @FVER/@FWVER Resp, 
        public static string[,] strDevice_RTU = new string[1,8]
            { 
                {"GTP-500M", "string", "9600", ".", "0", "GTP-500M_RTU", "RTU\\RTU_Utility.exe", "Intelligent 3G Remote Terminal Unit(RTU).\r\n\r\n-Support max 3 Modbus RTU devices via RS-485 Port.\r\n\r\n-Support M2M OPC server for SCADA system.\r\n\r\n-Support data transferring by e-mail."} 
            };
        /// <summary>
        /// Each device table is declared as [1, 8], so only row 0 exists. For example,
        /// strDevice_RTU541[0, iIndex_Path] is its program path.
        /// </summary>
        public static string[,] strDevice_RTU541 = new string[1, 8]
            {
                {"GTP-541M(RTU)", "string", "115200", "-", "0", "GTP", "RTU\\GTP-541-RTU Utility.exe", "Intelligent 4G Remote Terminal Unit(RTU).\r\n\r\n-Support max 3 Modbus RTU devices via RS-485 Port.\r\n\r\n-Support M2M OPC server for SCADA system.\r\n\r\n-Support data transferring by e-mail."}
            };

        /// <summary>
        /// This row has the same name column as strDevice_RTU and strDevice_SMS. The command type
        /// and result columns are what tell them apart.
        /// </summary>
        public static string[,] strDevice_RMV = new string[1, 8]
            { 
                {"GTP-500M", "modbus", "115200", "3", "4", "0x021F", "", "Intelligent serial to 2G/3G Gateway(RMV).\r\n\r\n-Support remote maintenace PLC devices that used serial.\r\n\r\n-Support network automatic re-connection.\r\n\r\n-Virtual COM extend real COM Ports."} 
            };

        /// <summary>
        /// In the two "modbus" rows, columns 3 and 4 hold "3" and "4" rather than a split
        /// character.
        /// </summary>
        public static string[,] strDevice_MB = new string[1, 8]
            {
                {"GTP-541M(SMS_Modbus)", "modbus", "115200", "3", "4", "0x0218", "GTP541MMB\\Modbus_Utility.exe", "Intelligent 4G SMS ModBus alarm controller(SMS).\r\n\r\n-Support max. 160 ASCII and 70 Unicode characters.\r\n\r\n-Built-in ASCII commands and SMS tunnel Communication Modes.\r\n\r\n-Max. 160 default Phone Numbers.\r\n\r\n-Support SMS setting and control.\r\n\r\n-Support simple command to send SMS via RS-232/RS-485 Port"}
            };

        public static string[,] strDevice_RMV541 = new string[1, 8]
            {
                {"GTP-541M(SMS_RMV)", "string", "115200", "_", "0", "RMV_V1.02_2018", "GTP541MRMV\\RMV_Utility.exe", "Intelligent serial to 4G Gateway(RMV).\r\n\r\n-Support remote maintenace PLC devices that used serial.\r\n\r\n-Support network automatic re-connection.\r\n\r\n-Virtual COM extend real COM Ports."}
            };

        public static string[,] strDevice_SMS541 = new string[1, 8]
            {
                {"GTP-541M(SMS_DIO)", "string", "115200", "_", "0", "SMSIO_v1.2.2 2019", "GTP541MSMS\\SMS_Utility.exe", "Intelligent 4G SMS alarm controller(SMS).\r\n\r\n-Support max. 140 ASCII and 70 Unicode characters.\r\n\r\n-Built-in ASCII commands and SMS tunnel Communication Modes.\r\n\r\n-Max. 140 default Phone Numbers.\r\n\r\n-Support SMS setting and control.\r\n\r\n-Support simple command to send SMS via RS-232/RS-485 Port."}
            };
        public static string[,] strDevice_TXT541 = new string[1, 8]
            {
                {"GTP-541M(SMS_TXT)", "string", "115200", "_", "0", "SMSTXT_2018", "GTP541MTXT\\TXT_Utility.exe", "Intelligent 4G Clear SMS alarm controller(SMS).\r\n\r\n-Support max. 140 ASCII and 70 Unicode characters.\r\n\r\n-Built-in ASCII commands and SMS tunnel Communication Modes.\r\n\r\n-Max. 140 default Phone Numbers.\r\n\r\n-Support SMS setting and control.\r\n\r\n-Support simple command to send SMS via RS-232/RS-485 Port."}
            };

        /// <summary>
        /// Its baud column is "115200", while strDevice_RTU with the same name uses "9600".
        /// </summary>
        public static string[,] strDevice_SMS = new string[1, 8]
            { 
                {"GTP-500M", "string", "115200", ".", "0", "GTP-500M_SMS", "SMS\\SMS_Utility.exe", "Intelligent 3G SMS alarm controller(SMS).\r\n\r\n-Need I/O expansion board.\r\n\r\n-Support max. 140 ASCII and 70 Unicode characters.\r\n\r\n-Built-in ASCII commands and SMS tunnel Communication Modes.\r\n\r\n-Max. 10 default Phone Numbers.\r\n\r\n-Support SMS setting and control.\r\n\r\n-Support simple command to send SMS via RS-232 Port."} 
            };
        public static string[,] strDevice_VSPE541 = new string[1, 8]
            {
                {"GTP-541M(VSPE)", "string", "115200", "_", "0", "VSPE_V1.00_2020", "GTP541MVSPE\\VSPE_Utility.exe", "Intelligent serial to 4G Gateway(VSPE).\r\n\r\n-Support remote maintenace PLC devices that used serial.\r\n\r\n-Support network automatic re-connection.\r\n\r\n-Virtual COM extend real COM Ports."}
            };
        
  
        /// <summary>
        /// Holds the two values that appear in the command type column of the device rows.
        /// </summary>
        public static string[] strCMD_TYPE = new string[2]
            { "string", "modbus" };

        /// <summary>
        /// Holds the two numeric bauds, which match the text bauds that appear in the device rows.
        /// </summary>
        public static int[] iBaudrate = new int[2]
            { 115200, 9600 };

        // Sample contents: Result String
        public static string[] strCMD_STRING = new string[2] 
            { "@FVER", "@FWVER" };
        //------Split------
        public static char[] cRESULT_SPLIT = new char[4]{'.', ' ', ';', ','}; //add ' ; ,'
        /// <summary>
        /// A single-entry array, so index 0 is its only valid element.
        /// </summary>
        public static string[] strDBG_STRING = new string[1]
            { "@DEBUG"};

        /// <summary>
        /// Two rows of 8 bytes each, with identical contents.
        /// </summary>
        public static Byte[,] bCMD_MODBUS = new Byte[2,8]
            {
                { 0x01, 0x04, 0x00, 0x18, 0x00, 0x01, 0xB1, 0xCD },
                { 0x01, 0x04, 0x00, 0x18, 0x00, 0x01, 0xB1, 0xCD }
            };

        /// <summary>
        /// A zero-size array, so any element access throws IndexOutOfRangeException.
        /// </summary>
        public static Byte[,] bDBG_MODBUS = new Byte[0,0];

    }
}
