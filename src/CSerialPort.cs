using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;//資訊傳遞(傳遞名稱）

namespace M2M_Utility
{
    /// <summary>
    /// Lists the COM ports in numeric order and keeps the user's selection across a refresh.
    /// </summary>
    class CSerialPort
    {
        //將COM號碼小到大排列
        internal static Comparison<string> comparer = delegate(string Name1, string Name2)
        {
            // Trim(數字),ex：COM98,12
           int s1 = Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(Name1, @"\d+$").Value);
           // Takes the number that ends the name, so a name without one throws. Sorting by number
           // puts COM2 before COM10, and /dev/ttyS1 before /dev/ttyUSB2; equal numbers go by text.
           int s2 = Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(Name2, @"\d+$").Value);
 
           //// Sort them from smallest to largest
           return (s1 != s2) ? s1 - s2 : string.CompareOrdinal(Name1, Name2);
        };

        /// <summary>
        /// Refreshes the port list. The current choice is saved before Items.Clear, because
        /// clearing discards the selection.
        /// </summary>
        public static void PortSort(ToolStripComboBox PortComBox)
        {
            int index = -1;
            string text = PortComBox.Text;
            if (PortComBox.SelectedIndex != -1)
            {
                text = PortComBox.SelectedItem.ToString();
            }

            PortComBox.Items.Clear();

            //GetPortNames()-->名稱搜尋電腦上的Com號碼,ex:把搜尋結果放入List,將List陣列變為字母排列
            List<string> comList = new List<string>(SerialPort.GetPortNames());
            //將搜尋結果排序
            comList.Sort(comparer);

            //將結果放入ComBox
            PortComBox.Items.AddRange(comList.ToArray());

            // 找string比對,並回存我選的Com號碼 
            PortComBox.SelectedItem = text;
            // FindStringExact matches the whole name, so "COM1" never finds COM10.
            if (text != "")
            {
                index = PortComBox.FindStringExact(text);
            }

            // If the old port is gone, nothing is selected.
            if (index != -1)
            {
                PortComBox.SelectedIndex = index;
            }
        }
    }
}
