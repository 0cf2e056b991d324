using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sirius
{
    /// <summary>
    /// Text column of a GridView; ListNumber is the column's index in the table.
    /// </summary>
    public class TextColumn : DataGridTextBoxColumn
    {
        private int m_nListNumber = -1;

        public TextColumn(GridView gv, Font font)
        {
            this.NullText = String.Empty;
        }

        public int ListNumber
        {
            set { m_nListNumber = value; }
            get { return m_nListNumber; }
        }
    }
}
