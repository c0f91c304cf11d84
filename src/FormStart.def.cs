/*
 * Declares the static serial port that all FormStart probing shares.
 */
using System.Windows.Forms;

namespace M2M_Utility
{
    partial class FormStart : Form
    {
        public static System.IO.Ports.SerialPort COMPort = new System.IO.Ports.SerialPort();
    }
}
