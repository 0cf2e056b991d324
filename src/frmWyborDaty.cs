using System;
using System.Globalization;
using System.Windows.Forms;

namespace PrzesunVAT
{
    public partial class frmWyborDaty : Form
    {
        public frmWyborDaty(int A_nOffset)
        {
            InitializeComponent();

            // The same months as the main window's filter, 5 back to 15 ahead; the month at the
            // given offset from today is preselected.
            DateTime dt = DateTime.Today.AddMonths(A_nOffset);
            for (int i = -5; i <= 15; i++)
            {
                DateTime d = DateTime.Today.AddMonths(i);
                cmbDataPrzesuniecia.Items.Add(new ComboItem(d.ToString("yyyy / MM", new CultureInfo("pt-BR")), d));
                if (d.Year == dt.Year && d.Month == dt.Month)
                    cmbDataPrzesuniecia.SelectedIndex = cmbDataPrzesuniecia.Items.Count - 1;
            }
        }

        /// <summary>
        /// The last day of the chosen month.
        /// </summary>
        public DateTime DataPrzesuniecia
        {
            get
            {
                DateTime d = (DateTime)((ComboItem)cmbDataPrzesuniecia.SelectedItem).Value;
                return d.AddDays(DateTime.DaysInMonth(d.Year, d.Month) - d.Day);
            }
        }
    }
}
