/*
 * Edits column visibility, default filter values and the VAT shift offset, and persists them under
 * the Parametry subkey of the application's current-user registry key. Load replaces the
 * designer's plain combo items with ComboItem entries carrying month offsets from -5 to +15, sets
 * hard defaults, then overrides them with stored registry values. OK writes the choices back under
 * the same value names Load reads, so the two handlers must stay in step; Cancel saves nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PrzesunVAT
{
    public partial class frmParametry : Form
    {
        public frmParametry()
        {
            InitializeComponent();
        }

        void FrmParametryLoad(object sender, EventArgs e)
        {
            // Both combo boxes share these instances; Text is shown via ToString and Value holds
            // the month offset as an int, so index i maps to offset i - 5.
            ComboItem[] miesiace = new ComboItem[]
            {
                new ComboItem("-5 miesięcy", -5),
                new ComboItem("-4 miesiące", -4),
                new ComboItem("-3 miesiące", -3),
                new ComboItem("-2 miesiące", -2),
                new ComboItem("-1 miesiąc", -1),
                new ComboItem("bieżący miesiąc", 0),
                new ComboItem("+1 miesiąc", 1),
                new ComboItem("+2 miesiące", 2),
                new ComboItem("+3 miesiące", 3),
                new ComboItem("+4 miesiące", 4),
                new ComboItem("+5 miesięcy", 5),
                new ComboItem("+6 miesięcy", 6),
                new ComboItem("+7 miesięcy", 7),
                new ComboItem("+8 miesięcy", 8),
                new ComboItem("+9 miesięcy", 9),
                new ComboItem("+10 miesięcy", 10),
                new ComboItem("+11 miesięcy", 11),
                new ComboItem("+12 miesięcy", 12),
                new ComboItem("+13 miesięcy", 13),
                new ComboItem("+14 miesięcy", 14),
                new ComboItem("+15 miesięcy", 15)
            };
            this.cmbFiltrDataOdliczenia.Items.Clear();
            this.cmbDataPrzesuniecia.Items.Clear();
            this.cmbFiltrDataOdliczenia.Items.AddRange(miesiace);
            this.cmbDataPrzesuniecia.Items.AddRange(miesiace);
            // Index 4 is offset -1 and index 6 is offset +1; these selections stand whenever the
            // registry has no matching value.
            this.cmbFiltrDataOdliczenia.SelectedIndex = 4;
            this.cmbDataPrzesuniecia.SelectedIndex = 6;

            this.chKolumnaAdres.Checked = this.chKolumnaMiasto.Checked = this.chKolumnaNazwa.Checked = true;
            this.txtFiltrNumerDok.Text = "KFS";
            this.cmbFiltrDataOdliczenia.SelectedIndex = 4; //-1 miesiąc
            this.cmbDataPrzesuniecia.SelectedIndex = 6; //+1 miesiąc

            //Pobranie danych z Registry
            RegistryKey rkey = null;
            string mastKey = ControlTools.AppRegistryKey + @"\Parametry";
            object val = null;
            Int32 ival = 0;
            // Opened read-only; if the subkey is missing it is created empty, so every GetValue
            // below falls back to its default.
            rkey = Registry.CurrentUser.OpenSubKey(mastKey);
            if (rkey == null)
                rkey = Registry.CurrentUser.CreateSubKey(mastKey);
            if (rkey != null)
            {
                // A missing value yields the default 1 and a checked box; a stored 0 unchecks it,
                // and text that does not parse as Int32 leaves ival at 0, which also unchecks.
                val = rkey.GetValue("KolumnaAdres", 1);
                Int32.TryParse(val.ToString(), out ival);
                this.chKolumnaAdres.Checked = (ival != 0);
                val = rkey.GetValue("KolumnaMiasto", 1);
                Int32.TryParse(val.ToString(), out ival);
                this.chKolumnaMiasto.Checked = (ival != 0);
                val = rkey.GetValue("KolumnaNazwa", 1);
                Int32.TryParse(val.ToString(), out ival);
                this.chKolumnaNazwa.Checked = (ival != 0);
                val = rkey.GetValue("FiltrNumerDok", this.txtFiltrNumerDok.Text);
                txtFiltrNumerDok.Text = val.ToString();
                ival = -1;
                val = rkey.GetValue("FiltrDataOdlicz", ival); //-1 miesiąc
                // A stored value that fails to parse leaves ival at 0, which selects the
                // current-month item at index 5.
                Int32.TryParse(val.ToString(), out ival);
                for (int i = 0; i < this.cmbFiltrDataOdliczenia.Items.Count; i++)
                {
                    // Offsets are matched as strings: a stored 3 gives "3", equal to the Value of
                    // the item at index 8, while a value outside -5..15 matches nothing and the
                    // earlier default selection stays.
                    if (((ComboItem)cmbFiltrDataOdliczenia.Items[i]).Value.ToString() == ival.ToString())
                    {
                        cmbFiltrDataOdliczenia.SelectedIndex = i;
                        break;
                    }
                }
                ival = 1;
                val = rkey.GetValue("DataPrzesuniecia", ival); //1 miesiąc
                Int32.TryParse(val.ToString(), out ival);
                for (int i = 0; i < this.cmbDataPrzesuniecia.Items.Count; i++)
                {
                    if (((ComboItem)cmbDataPrzesuniecia.Items[i]).Value.ToString() == ival.ToString())
                    {
                        cmbDataPrzesuniecia.SelectedIndex = i;
                        break;
                    }
                }
                rkey.Close();
            }
        }

        void CmdCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        void CmdOKClick(object sender, EventArgs e)
        {
            //Zapis danych w Registry
            RegistryKey rkey = null;
            string mastKey = ControlTools.AppRegistryKey + @"\Parametry";
            Int32 ival = 0;
            // Opened writable this time, because SetValue below needs write access.
            rkey = Registry.CurrentUser.OpenSubKey(mastKey, true);
            if (rkey == null)
                rkey = Registry.CurrentUser.CreateSubKey(mastKey);
            if (rkey != null)
            {
                // Checkboxes are stored as 1 or 0 integers, which Load parses back with non-zero
                // meaning checked.
                rkey.SetValue("KolumnaAdres", this.chKolumnaAdres.Checked ? 1 : 0);
                rkey.SetValue("KolumnaMiasto", this.chKolumnaMiasto.Checked ? 1 : 0);
                rkey.SetValue("KolumnaNazwa", this.chKolumnaNazwa.Checked ? 1 : 0);
                rkey.SetValue("FiltrNumerDok", this.txtFiltrNumerDok.Text);
                ival = -1;
                // SelectedItem is a ComboItem because Load replaced the items and always set a
                // selection; its int offset is written so Load can match it against item values.
                Int32.TryParse(((ComboItem)cmbFiltrDataOdliczenia.SelectedItem).Value.ToString(), out ival);
                rkey.SetValue("FiltrDataOdlicz", ival);
                ival = 1;
                Int32.TryParse(((ComboItem)cmbDataPrzesuniecia.SelectedItem).Value.ToString(), out ival);
                rkey.SetValue("DataPrzesuniecia", ival);
                rkey.Close();
            }
        }
    }
}
