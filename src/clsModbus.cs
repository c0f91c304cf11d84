using System;

namespace M2M_Utility
{
    /// <summary>
    /// Modbus RTU master on FormStart.COMPort, which the caller opens. Holding register n is byte
    /// 2n (high) and byte 2n+1 (low) of the caller's buffer.
    /// </summary>
    public class clsModbus
    {
        //每次最多123個Register,function 0x10 的上限 (0x03 可到125)
        const int mb_maxreg = 123;

        private byte bAddress;
        private clsMData MData = new clsMData();

        public clsModbus(byte address)
        {
            bAddress = address;
        }

        //讀取 Holding Register (0x03)
        public bool ReadHoldingRegisters(int iStart, int iCount, byte[] buff)
        {
            for (int iReg = iStart; iReg < iStart + iCount; iReg += mb_maxreg)
            {
                int iNum = Math.Min(mb_maxreg, iStart + iCount - iReg);
                byte[] bBack = Request(Command(0x03, iReg, iNum, 8), 5 + iNum * 2);
                // The byte count must fit the registers asked for.
                if (bBack == null || bBack[2] != iNum * 2)
                {
                    return false;
                }
                Array.Copy(bBack, 3, buff, iReg * 2, iNum * 2);
            }
            return true;
        }

        //寫入多個 Register (0x10)
        public bool WriteMultipleRegisters(int iStart, int iCount, byte[] buff)
        {
            for (int iReg = iStart; iReg < iStart + iCount; iReg += mb_maxreg)
            {
                int iNum = Math.Min(mb_maxreg, iStart + iCount - iReg);
                byte[] bCmd = Command(0x10, iReg, iNum, 9 + iNum * 2);
                bCmd[6] = (byte)(iNum * 2);
                Array.Copy(buff, iReg * 2, bCmd, 7, iNum * 2);
                // The reply repeats the start register and the count.
                byte[] bBack = Request(bCmd, 8);
                if (bBack == null || bBack[2] != bCmd[2] || bBack[3] != bCmd[3] ||
                    bBack[4] != bCmd[4] || bBack[5] != bCmd[5])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A request of iLen bytes that starts with the address, the function, the start register
        /// and the count; the CRC goes into its last two bytes in Request.
        /// </summary>
        private byte[] Command(byte function, int iReg, int iNum, int iLen)
        {
            byte[] bCmd = new byte[iLen];
            bCmd[0] = bAddress;
            bCmd[1] = function;
            bCmd[2] = (byte)(iReg >> 8);
            bCmd[3] = (byte)iReg;
            bCmd[4] = (byte)(iNum >> 8);
            bCmd[5] = (byte)iNum;
            return bCmd;
        }

        /// <summary>
        /// Puts the CRC into the last two bytes of bCmd, sends it and reads a reply of iLen bytes.
        /// Returns null for an exception reply, a short reply or a timeout, and for a reply with
        /// another address, another function or a bad CRC.
        /// </summary>
        private byte[] Request(byte[] bCmd, int iLen)
        {
            UInt16 crc = MData.CRC16(bCmd, bCmd.Length - 2);
            bCmd[bCmd.Length - 2] = (byte)crc;
            bCmd[bCmd.Length - 1] = (byte)(crc >> 8);
            byte[] bBack = new byte[iLen];
            int i = 0;
            try
            {
                FormStart.COMPort.DiscardInBuffer();
                FormStart.COMPort.Write(bCmd, 0, bCmd.Length);
                do
                {
                    bBack[i] = (byte)FormStart.COMPort.ReadByte();
                    i++;
                    // An exception reply (function | 0x80) is five bytes long.
                    if (i == 5 && bBack[1] == (bCmd[1] | 0x80))
                    {
                        return null;
                    }
                } while (i < iLen);
            }
            catch (Exception)
            {
                return null;
            }
            crc = MData.CRC16(bBack, iLen - 2);
            if (bBack[0] != bCmd[0] || bBack[1] != bCmd[1] ||
                bBack[iLen - 2] != (byte)crc || bBack[iLen - 1] != (byte)(crc >> 8))
            {
                return null;
            }
            return bBack;
        }
    }
}
