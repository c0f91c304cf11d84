/*
 * One row of a settings grid: Parameters and Value are properties, so grid data binding shows and
 * edits them, while the public fields, including the drop-down choices, stay out of the columns.
 */
using System;

namespace M2M_Utility
{
    internal class SystemConfig
    {
        public string Parameters { get; set; }
        public string Value { get; set; }
        public string[] ComboxText;
        public int IsComboType;
        public string Instruction;                       //Instruction

        //Init Class
        public SystemConfig()
        {
            //DataGrid Editor
            IsComboType = 0;                            //1-Combox Type
        }
    }
}
