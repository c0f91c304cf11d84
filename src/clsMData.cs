using System;

namespace M2M_Utility
{
    /// <summary>
    /// Modbus RTU frame data: the CRC-16 that ends every frame, low byte first.
    /// </summary>
    public class clsMData
    {
        /// <summary>
        /// CRC-16 of the first iLen bytes, polynomial 0xA001 and start 0xFFFF. For 01 04 00 18 00 01
        /// it is 0xCDB1, sent as B1 CD.
        /// </summary>
        public UInt16 CRC16(byte[] buff, int iLen)
        {
            UInt16 crc = 0xFFFF;
            for (int i = 0; i < iLen; i++)
            {
                crc ^= buff[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (UInt16)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (UInt16)(crc >> 1);
                    }
                }
            }
            return crc;
        }
    }
}
