using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sirius
{
    /// <summary>
    /// DataGrid over a DataView that sorts by a chosen column, keeps one row height for every
    /// table style and remembers column widths in the registry.
    /// </summary>
    public class GridView : DataGrid
    {
        private DataView m_dataView = null;
        private int m_nSortedColumn = 0;
        private bool m_bSortAscent = true;
        private int m_nRowHeight = 0;
        private string m_strRegisterPrefsPath = String.Empty;

        public event EventHandler SortChanged;

        public GridView()
        {
            this.TableStyles.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(TableStylesChanged);
        }

        /// <summary>
        /// The DataView shown; follows DataSource whenever a DataView is set there.
        /// </summary>
        public DataView dataView
        {
            set { m_dataView = value; }
            get { return m_dataView; }
        }

        /// <summary>
        /// Rows in the DataView, 0 when there is none.
        /// </summary>
        public int Count
        {
            get { return m_dataView == null ? 0 : m_dataView.Count; }
        }

        /// <summary>
        /// 1-based position of the sort column among the columns with a header; 0 is unsorted.
        /// </summary>
        public int SortedColumn
        {
            set { m_nSortedColumn = value; }
            get { return m_nSortedColumn; }
        }

        public bool SortAscent
        {
            set { m_bSortAscent = value; }
            get { return m_bSortAscent; }
        }

        /// <summary>
        /// HKCU key under which the column widths are stored when the grid is destroyed.
        /// </summary>
        public string RegisterPrefsPath
        {
            set { m_strRegisterPrefsPath = value; }
            get { return m_strRegisterPrefsPath; }
        }

        /// <summary>
        /// Height of the rows in every table style, including styles added later.
        /// </summary>
        public int RowHeight
        {
            set
            {
                m_nRowHeight = value;
                TableStylesChanged(this, null);
            }
            get { return m_nRowHeight > 0 ? m_nRowHeight : PreferredRowHeight; }
        }

        /// <summary>
        /// Text lines per row.
        /// </summary>
        public int RowLines
        {
            get { return 1; }
        }

        /// <summary>
        /// Sorts the DataView by the sorted column and raises SortChanged.
        /// </summary>
        public void MakeSort()
        {
            if (m_dataView != null)
                m_dataView.Sort = SortExpression();
            if (SortChanged != null)
                SortChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the first row whose column text equals the value current.
        /// </summary>
        public void SafeSelect(string column, string value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (m_dataView[i][column].ToString() == value)
                {
                    CurrentRowIndex = i;
                    break;
                }
            }
        }

        private string SortExpression()
        {
            int iCol = 0;
            if (m_nSortedColumn > 0 && TableStyles.Count > 0)
            {
                foreach (DataGridColumnStyle cs in TableStyles[0].GridColumnStyles)
                {
                    if (cs.HeaderText.Length > 0 && ++iCol == m_nSortedColumn)
                        return cs.MappingName + (m_bSortAscent ? " ASC" : " DESC");
                }
            }
            return String.Empty;
        }

        private void TableStylesChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // A style change over an empty list fails in Mono's DataGrid (it ends an edit of a row
            // that does not exist), so the height waits for rows; OnDataSourceChanged applies it.
            if (m_nRowHeight > 0 && Count > 0)
            {
                foreach (DataGridTableStyle ts in TableStyles)
                    ts.PreferredRowHeight = m_nRowHeight;
            }
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (DataSource is DataView)
            {
                m_dataView = (DataView)DataSource;
                m_dataView.Sort = SortExpression();
                // A read-only grid offers no new row (Mono's DataGrid would start editing one in
                // an empty list).
                if (ReadOnly)
                    m_dataView.AllowNew = false;
            }
            base.OnDataSourceChanged(e);
            TableStylesChanged(this, null);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (m_strRegisterPrefsPath != null && m_strRegisterPrefsPath.Length > 0 && TableStyles.Count > 0)
            {
                RegistryKey rKey = Registry.CurrentUser.CreateSubKey(m_strRegisterPrefsPath);
                foreach (DataGridColumnStyle cs in TableStyles[0].GridColumnStyles)
                    rKey.SetValue(cs.MappingName, cs.Width);
                rKey.Close();
            }
            base.OnHandleDestroyed(e);
        }
    }
}
