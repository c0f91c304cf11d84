/*
 * Tests the gateway settings path end to end: grid rows are encoded into a byte block, written to
 * a device and read back, then decoded into rows again. It also covers the field checks, the
 * parts-info encoder, and the Modbus CRC and reply checks. Several cases build a block by hand at
 * fixed offsets and compare every row's text, so the expected arrays are the reference for what
 * each byte holds.
 */
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Xunit;
using static M2M_Utility.Tests.Helpers;

namespace M2M_Utility.Tests
{
    public class GatewayTests
    {
        /// <summary>
        /// Each test gets a fresh grid, so no test sees rows that another one changed.
        /// </summary>
        static CDataGrid NewGrid()
        {
            var grid = new CDataGrid();
            grid.DataGrid_Init(null);
            return grid;
        }

        /// <summary>
        /// Reads a grid's private row list by field name: SystemGrid, Port1Grid or Port2Grid.
        /// </summary>
        static BindingList<SystemConfig> Rows(CDataGrid grid, string name)
        {
            return Field<BindingList<SystemConfig>>(grid, name);
        }

        static string[] Values(CDataGrid grid, string name)
        {
            return Rows(grid, name).Select(row => row.Value).ToArray();
        }

        [Fact]
        public void Gateway_window_writes_the_settings_and_reads_them_back()
        {
            using (var device = new DeviceOnPty("0x021F"))
            using (var form = new frmMain())
            {
                form.Show();
                var ports = Field<System.Windows.Forms.ToolStripComboBox>(form, "tsp_COM");
                ports.Items.Add(device.Link);
                ports.SelectedItem = device.Link;
                var system = Rows(Field<CDataGrid>(form, "DataGrid"), "SystemGrid");
                // Rows 2 and 8 land at offsets 2 and 246 of the block, as the asserts after the
                // read-back show.
                system[2].Value = "10.1.2.3";
                system[8].Value = "GW1";
                Assert.True((bool)Call(form, "WriteSettings"));

                // Clearing the block first means the asserts can only pass on bytes that came back
                // from the device.
                clsPartsInfo.Clear_ModbusArray();
                Assert.True((bool)Call(form, "ReadSettings"));
                Assert.Equal("10.1.2.3\0", Encoding.ASCII.GetString(clsPartsInfo.bSystem, 2, 9));
                Assert.Equal("GW1\0", Encoding.ASCII.GetString(clsPartsInfo.bSystem, 246, 4));
                Assert.Equal(1, clsPartsInfo.bSystem[261]);
                Assert.False(FormStart.COMPort.IsOpen);

                // The default alias and a long user name are cut to their fields.
                system[8].Value = "RMV Series";
                system[4].Value = new string('u', 40);
                system[10].Value = "Char";
                system[11].Value = "13";
                Assert.True((bool)Call(form, "WriteSettings"));
                Assert.True((bool)Call(form, "ReadSettings"));
                Field<CDataGrid>(form, "DataGrid").ReadDataDecode(clsPartsInfo.bSystem);
                // The alias keeps its first 7 characters and the user name its first 32; row 5 was
                // never set and shows GUEST.
                Assert.Equal(new[] { "RMV Ser", new string('u', 32), "GUEST", "Char", "13" },
                             new[] { 8, 4, 5, 10, 11 }.Select(row => system[row].Value));
            }
        }

        [Fact]
        public void Decode_shows_the_block_and_encode_writes_the_same_block()
        {
            // Each byte set below maps to one expected row value; all other bytes stay 0.
            byte[] block = new byte[1024];
            block[261] = 7;
            // Choice index: 2 here selects VSPE, and 2 at offset 255 below selects Char.
            block[1] = 2;
            Encoding.ASCII.GetBytes("m2m.example", 0, 11, block, 2);
            // The port number is stored high byte first: 0x2AF8 = 11000.
            block[34] = 0x2A; block[35] = 0xF8;
            Encoding.ASCII.GetBytes(new string('u', 32), 0, 32, block, 36);
            Encoding.ASCII.GetBytes("pw", 0, 2, block, 68);
            block[70] = 0xFF;
            Encoding.ASCII.GetBytes("APN", 0, 3, block, 100);
            block[242] = 0; block[243] = 127; block[244] = 22; block[245] = 11;
            Encoding.ASCII.GetBytes("GW1", 0, 3, block, 246);
            // 0x012C = 300, the value shown in row 9.
            block[240] = 0x01; block[241] = 0x2C;
            block[255] = 2;
            block[257] = 13;
            block[202] = 4; block[203] = 0x4B;
            block[204] = 7; block[205] = 0x23;
            var grid = NewGrid();

            grid.ReadDataDecode(block);

            Assert.Equal(new[] { "7", "VSPE", "m2m.example", "11000", new string('u', 32), "pw", "APN",
                                 "127.0.11.22", "GW1", "300", "Char", "13" }, Values(grid, "SystemGrid"));
            Assert.Equal(new[] { "COM1", "115200", "8", "2", "Even" }, Values(grid, "Port1Grid"));
            Assert.Equal(new[] { "COM2", "19200", "8", "1", "Odd" }, Values(grid, "Port2Grid"));

            byte[] written = new byte[1024];
            // Encoding into a zeroed block must reproduce every decoded byte, which shows that the
            // two directions agree.
            grid.WriteDataEncode(written);
            block[70] = 0; // 0xFF ends a text as 0 does; encode ends it with 0
            Assert.Equal(block, written);
        }

        [Fact]
        public void Decode_falls_back_to_the_first_choice_and_shows_heartbeat_0_as_10()
        {
            byte[] block = new byte[1024];
            // 9 and 5 lie beyond the choice lists and fall back to the first entry; the heartbeat
            // bytes stay 0 and show as 10.
            block[1] = 9;
            block[255] = 5;
            block[202] = 20; block[203] = 0x07;
            block[204] = 2; block[205] = 0x78;
            var grid = NewGrid();

            grid.ReadDataDecode(block);

            var system = Values(grid, "SystemGrid");
            Assert.Equal(new[] { "VxComm", "10", "Time" }, new[] { system[1], system[9], system[10] });
            Assert.Equal(new[] { "COM1", "115200", "7", "1", "None" }, Values(grid, "Port1Grid"));
            Assert.Equal(new[] { "COM2", "2400", "7", "1", "None" }, Values(grid, "Port2Grid"));
        }

        [Fact]
        public void Parts_info_encodes_its_defaults_and_settings_and_decodes_them_back()
        {
            var parts = new clsPartsInfo();
            string system = clsPartsInfo.TreeName_SYSTEM, rs232 = clsPartsInfo.TreeName_RS232;
            parts.DefaultData();
            parts.SetGridData(system, 0, 1, 2, "10.0.0.5");
            parts.SetGridData(rs232, 1, 1, 4, "19200");
            parts.SetGridData(rs232, 1, 1, 3, "even");

            // Encodes into the static clsPartsInfo.bSystem, which the asserts read directly.
            parts.PartsInfo_To_MAddr();

            byte[] block = clsPartsInfo.bSystem;
            Assert.Equal(1, block[261]);
            Assert.Equal("10.0.0.5\0", Encoding.ASCII.GetString(block, 2, 9));
            Assert.Equal(new byte[] { 6, 0x03, 7, 0x43 }, block.Skip(202).Take(4).ToArray());

            // Patching the port bytes to 0x1F90 = 8080 shows that the decoder reads the block
            // rather than cached text.
            block[34] = 0x1F; block[35] = 0x90;
            parts.MAddr_To_PartsInfo();

            Assert.Equal(new[] { "1", "10.0.0.5", "8080" },
                         new[] { 1, 2, 3 }.Select(row => parts.GetGridData(system, 0, 1, row)));
            Assert.Equal(new[] { "8", "1", "even", "19200" },
                         new[] { 1, 2, 3, 4 }.Select(row => parts.GetGridData(rs232, 1, 1, row)));

            parts.SetGridData(system, 0, 1, 2, new string('s', 40));
            parts.PartsInfo_To_MAddr();
            parts.MAddr_To_PartsInfo();
            // The 40-character text is cut to 32 on its way through the block.
            Assert.Equal(new[] { new string('s', 32), "GUEST" },
                         new[] { 2, 4 }.Select(row => parts.GetGridData(system, 0, 1, row)));
        }

        [Fact]
        public void Checks_refuse_bad_fields_and_put_their_defaults_back()
        {
            var grid = NewGrid();
            var system = Rows(grid, "SystemGrid");
            // With the defaults the check passes with 1; each failing field returns its own
            // negative code and is reset to its default.
            Assert.Equal(1, grid.CheckIP());
            system[2].Value = "m2m.example";
            Assert.Equal(-1, grid.CheckIP());
            Assert.Equal("1.2.3.4", system[2].Value);
            system[7].Value = "10.0.0.1";
            // Row 2 was reset above, so -2 now comes from row 7 alone.
            Assert.Equal(-2, grid.CheckIP());
            Assert.Equal("127.0.0.11", system[7].Value);
            // A missing dot or an empty last part is refused the same way as 10.0.0.1.
            foreach (var virtualIP in new[] { "12700122", "127.0.0." })
            {
                system[7].Value = virtualIP;
                Assert.Equal(-2, grid.CheckIP());
            }

            system[3].Value = "65535";
            Assert.True(grid.CheckServerPort());
            // Both values just outside 1..65535 fail and put 11000 back.
            foreach (var port in new[] { "0", "65536" })
            {
                system[3].Value = port;
                Assert.False(grid.CheckServerPort());
                Assert.Equal("11000", system[3].Value);
            }

            foreach (var (method, value, result, fallback) in new[] {
                ("Time", "1", -1, "2"), ("Length", "1001", -2, "2"), ("Char", "256", -3, "49") })
            {
                system[10].Value = method;
                system[11].Value = value;
                // Each end method has its own code and fallback; the second call passes, so each
                // fallback is itself valid.
                Assert.Equal(result, grid.CheckEndParam());
                Assert.Equal(fallback, system[11].Value);
                Assert.Equal(1, grid.CheckEndParam());
            }
        }

        [Fact]
        public void Crc_matches_the_first_commits_frames()
        {
            var data = new clsMData();
            byte[] idQuery = Enumerable.Range(0, 8).Select(i => clsDeviceInfo.bCMD_MODBUS[0, i]).ToArray();
            // The CRC of the query's first six bytes must equal its last two bytes, read low byte
            // first.
            Assert.Equal(idQuery[6] | idQuery[7] << 8, data.CRC16(idQuery, 6));
            Assert.Equal(0xE4CD, data.CRC16(new byte[] { 0x00, 0x41, 0x00, 0xFF, 0x00, 0x01 }, 6));
        }

        [Fact]
        public void Modbus_refuses_a_bad_crc_an_exception_another_address_and_silence()
        {
            using (var peer = new PtyPeer())
            {
                FormStart.COMPort.PortName = peer.SlavePath;
                FormStart.COMPort.BaudRate = 115200;
                FormStart.COMPort.ReadTimeout = 300;
                FormStart.COMPort.Open();
                try
                {
                    var modbus = new clsModbus(1);
                    byte[] buffer = new byte[8];
                    byte[] good = Frame(1, 0x03, 2, 0x12, 0x34);
                    peer.AnswerNext(good);
                    // The two data bytes of register 1 land at buffer index 2, so data is placed
                    // by register number, two bytes each.
                    Assert.True(modbus.ReadHoldingRegisters(1, 1, buffer));
                    Assert.Equal(new byte[] { 0, 0, 0x12, 0x34, 0, 0, 0, 0 }, buffer);

                    byte[] badCrc = (byte[])good.Clone();
                    // Index 6 is the high CRC byte of the seven-byte frame.
                    badCrc[6] ^= 1;
                    // These are refused in turn: a bad CRC, an exception reply (the function code
                    // with 0x80 set), address 2 instead of 1, and a frame one data byte short of
                    // its count.
                    foreach (var reply in new[] { badCrc, Frame(1, 0x83, 2), Frame(2, 0x03, 2, 0x12, 0x34), Frame(1, 0x03, 2, 0x12) })
                    {
                        peer.AnswerNext(reply);
                        Assert.False(modbus.ReadHoldingRegisters(1, 1, buffer));
                    }
                    // No reply is queued, so this read times out after the 300 ms ReadTimeout and
                    // fails.
                    Assert.False(modbus.ReadHoldingRegisters(1, 1, buffer));

                    // An exception reply to a write is refused too.
                    peer.AnswerNext(Frame(1, 0x90, 2));
                    Assert.False(modbus.WriteMultipleRegisters(0, 1, buffer));
                }
                finally
                {
                    FormStart.COMPort.Close();
                }
            }
        }
    }
}
