/*
 * Drives the start window through reflection: its designer state, the two port-name sort orders,
 * the manual device tree, and the automatic run-up that asks a device on a pseudo-terminal for its
 * firmware and starts the matching utility. Private members are reached through the Helpers Call
 * and Field methods, so renaming one of them breaks these tests at run time, not at compile time.
 * The auto run-up test shares the static FormStart.COMPort with other tests, which is why it
 * closes the port in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static M2M_Utility.Tests.Helpers;

namespace M2M_Utility.Tests
{
    public class FormStartTests
    {
        [Fact]
        public void Start_window_opens_with_its_designer_resources()
        {
            using (var form = new FormStart())
            {
                Assert.Equal("M2M Utility", form.Text);
                Assert.NotNull(Field<Button>(form, "GW_BTN").Image);
                Assert.False(Field<Button>(form, "btn_opn").Enabled);
            }
        }

        [Fact]
        public void Both_port_lists_sort_by_the_number_that_ends_the_name()
        {
            // Plain string order would put COM10 before COM2; these comparers order by the
            // trailing number (0, 1, 2, 10) whatever the prefix.
            var expected = new[] { "/dev/ttyS0", "/dev/ttyUSB1", "COM2", "COM10" };
            using (var form = new FormStart())
            {
                foreach (var comparer in new[] { Field<Comparison<string>>(form, "comparer"),
                                                 StaticField<Comparison<string>>(typeof(CSerialPort), "comparer") })
                {
                    var names = new List<string> { "COM10", "COM2", "/dev/ttyUSB1", "/dev/ttyS0" };
                    names.Sort(comparer);
                    Assert.Equal(expected, names);
                }
            }
        }

        [Fact]
        public void Manual_run_up_lists_a_family_and_a_click_shows_the_description()
        {
            using (var form = new FormStart())
            {
                // Showing the form creates the tree's handle; without it node Bounds are empty and
                // the click point below would miss.
                form.Show();
                Call(form, "btn_rmv_Click", form, EventArgs.Empty);
                var tree = Field<TreeView>(form, "tvw_device");
                Assert.Equal(new[] { "GTP-500M", "GTP-541M(SMS_RMV)", "GTP-541M(VSPE)" },
                             tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
                var bounds = tree.Nodes[2].Bounds;
                Call(form, "tvw_device_NodeMouseClick", tree,
                     new TreeNodeMouseClickEventArgs(tree.Nodes[2], MouseButtons.Left, 1, bounds.X + 2, bounds.Y + 2));
                // Node 2 is the VSPE entry, so the label must show the description in row 0 of
                // that family's table.
                Assert.Equal(clsDeviceInfo.strDevice_VSPE541[0, clsDeviceInfo.iIndex_Description],
                             Field<Label>(form, "lbl_desc").Text);
            }
        }

        [Theory]
        [InlineData("RMV_V1.02_2018", "string", "GTP541MRMV/RMV_Utility.exe")]
        [InlineData("0x0218", "modbus", "GTP541MMB/Modbus_Utility.exe")]
        public void Auto_run_up_starts_the_utility_of_the_device_that_answers(string answer, string cmdType, string utility)
        {
            string folder = Path.Combine(Path.GetTempPath(), "m2m-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, utility)));
            // The fake utility only touches a marker file beside itself, which proves it was
            // started.
            File.WriteAllText(Path.Combine(folder, utility), "#!/bin/sh\ntouch \"$0.started\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(folder, utility) + "\"").WaitForExit();
            string oldFolder = Environment.CurrentDirectory;
            // The utility is created under the temp folder and checked by a relative path, so the
            // current directory moves there and is put back in finally.
            Environment.CurrentDirectory = folder;
            try
            {
                using (var device = new DeviceOnPty(answer))
                using (var form = new FormStart())
                {
                    var ports = Field<ComboBox>(form, "tsp_COM");
                    ports.Items.Add(device.Link);
                    ports.SelectedIndex = 0;
                    Call(form, "PortInit", 115200);
                    FormStart.COMPort.Open();
                    Assert.True((bool)Call(form, "ChkFw", cmdType, 115200));
                    // A successful check leaves the port closed.
                    Assert.False(FormStart.COMPort.IsOpen);
                    // Start-up is asynchronous, so this polls for up to 50 × 100 ms = 5 s.
                    for (int i = 0; i < 50 && !File.Exists(utility + ".started"); i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.True(File.Exists(utility + ".started"));
                }
            }
            finally
            {
                FormStart.COMPort.Close();
                Environment.CurrentDirectory = oldFolder;
                Directory.Delete(folder, true);
            }
        }
    }
}
