/*
 * These tests open the main window through ZBaza over the seeded registers and check what it
 * shows: register and month lists, headers, filters, the sort menu, ticks and refresh. Rows are
 * read back through the grid's DataView, so each expected array is in the view's current sort and
 * filter. The default filters come from an empty registry: one month back and document numbers
 * containing "KFS". For register 901 that leaves KFS 3/T, KFS 5/T and KFS 1/T, and the other
 * filter and sort cases are traced against those rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class ListaTests : ZBaza
    {
        // Ticks of the whole table, hidden rows included, as "document=tick" in document order.
        string Zaznaczenia()
        {
            // Reads the underlying table rather than the view, so rows hidden by the filters are
            // listed too; the ordinal sort makes the string independent of the grid's sort.
            List<string> wynik = new List<string>();
            foreach (System.Data.DataRow r in grid.dataView.Table.Rows)
                wynik.Add(r["ev_NrDokumentu"] + "=" + r["w_IsSelect"]);
            wynik.Sort(StringComparer.Ordinal);
            return String.Join(" ", wynik);
        }

        [Test]
        public void LoadFillsTheWindow()
        {
            Otworz();
            List<string> ewidencje = new List<string>();
            foreach (object o in Kontrolka<ToolStripComboBox>("tcmbEwidencjaVAT").Items)
                ewidencje.Add(o.ToString());
            // The first entry is a placeholder. The seeded registers are expected after it: kind 0
            // (902) labelled "SPD - ", then kind 1 (901) labelled "ZAK - ", then the other kind
            // (903) with no prefix.
            Assert.AreEqual("Wybierz ewidencję VAT", ewidencje[0]);
            int spd = ewidencje.IndexOf("SPD - Test sprzedaż");
            int zak = ewidencje.IndexOf("ZAK - Test zakupy");
            int inna = ewidencje.IndexOf("Test inna");
            Assert.IsTrue(0 < spd && spd < zak && zak < inna, String.Join("|", ewidencje));

            ToolStripComboBox miesiace = Kontrolka<ToolStripComboBox>("tcmbDataOdliczenia");
            // 21 entries are the months from 5 back to 15 ahead, 5 + 1 + 15, so index 0 is today
            // minus 5 months.
            Assert.AreEqual(21, miesiace.Items.Count);
            Assert.AreEqual(DateTime.Today.AddMonths(-5).ToString("yyyy / MM", CultureInfo.InvariantCulture), miesiace.Items[0].ToString());
            // One month back is preselected when the registry holds no setting.
            Assert.AreEqual(DateTime.Today.AddMonths(-1).ToString("yyyy / MM", CultureInfo.InvariantCulture), miesiace.Text);
            Assert.AreEqual("KFS", Kontrolka<ToolStripTextBox>("txtNrDokumentu").Text);

            // The tick column has an empty header, so the string starts with "|".
            Assert.AreEqual("|Data odliczenia|Dokument|Data wpisu|NIP|Nazwa|Adres|Miasto|", Naglowki());
            // With nothing stored, the default sort is by entry date, ascending.
            Assert.AreEqual("mnDataWpisu mnRosnaco", Sortowanie());
        }

        [Test]
        public void RegisterShowsItsRowsInTheSort()
        {
            Otworz();
            Wybierz(901);
            // Register 901 under the default filters: FZ 2/T fails the "KFS" filter and KFS 4/T
            // lies in the current month. The rest sort by entry day: 3, 7, 9.
            Assert.AreEqual(new[] { "KFS 3/T", "KFS 5/T", "KFS 1/T" }, Kolumna("ev_NrDokumentu"));
            Wybierz(902);
            Assert.AreEqual(new[] { "KFS 9/T" }, Kolumna("ev_NrDokumentu"));
        }

        [Test]
        public void MonthAndDocumentFilters()
        {
            Otworz();
            Wybierz(901);
            // Index 5 is offset 0, the current month, where only KFS 4/T is entered.
            Kontrolka<ToolStripComboBox>("tcmbDataOdliczenia").SelectedIndex = 5;
            Assert.AreEqual(new[] { "KFS 4/T" }, Kolumna("ev_NrDokumentu"));
            // Index 4 is one month back again; clearing the number filter lets FZ 2/T (day 1) in,
            // first by date.
            Kontrolka<ToolStripComboBox>("tcmbDataOdliczenia").SelectedIndex = 4;
            Kontrolka<ToolStripTextBox>("txtNrDokumentu").Text = "";
            Assert.AreEqual(new[] { "FZ 2/T", "KFS 3/T", "KFS 5/T", "KFS 1/T" }, Kolumna("ev_NrDokumentu"));
            // "Z 2" matches inside "FZ 2/T", so the number filter is expected to match anywhere in
            // the number, not only at its start.
            Kontrolka<ToolStripTextBox>("txtNrDokumentu").Text = "Z 2";
            Assert.AreEqual(new[] { "FZ 2/T" }, Kolumna("ev_NrDokumentu"));

            KeyPressEventArgs e = new KeyPressEventArgs('\'');
            // The apostrophe is expected to be refused in the document-number box, as
            // ControlTools.TextBox_KeyPress refuses it.
            Pomocnik.Wywolaj(frm, "TxtNrDokumentuKeyPress", Kontrolka<ToolStripTextBox>("txtNrDokumentu"), e);
            Assert.IsTrue(e.Handled);
        }

        [Test]
        public void SortMenu()
        {
            Otworz();
            Wybierz(901);
            Kontrolka<ToolStripMenuItem>("mnDokument").PerformClick();
            // The Document item sorts by number text, ascending by default.
            Assert.AreEqual(new[] { "KFS 1/T", "KFS 3/T", "KFS 5/T" }, Kolumna("ev_NrDokumentu"));
            Assert.AreEqual("mnDokument mnRosnaco", Sortowanie());
            Kontrolka<ToolStripMenuItem>("mnMalejaco").PerformClick();
            Assert.AreEqual(new[] { "KFS 5/T", "KFS 3/T", "KFS 1/T" }, Kolumna("ev_NrDokumentu"));
            Assert.AreEqual("mnDokument mnMalejaco", Sortowanie());
            // Switching the column keeps the chosen direction: descending NIP gives 333, 222, 100,
            // the last being KFS 5/T.
            Kontrolka<ToolStripMenuItem>("mnNIP").PerformClick();
            Assert.AreEqual(new[] { "333", "222", "100" }, Kolumna("ev_NIPKh"));
            Assert.AreEqual("mnNIP mnMalejaco", Sortowanie());
            Kontrolka<ToolStripMenuItem>("mnRosnaco").PerformClick();
            Assert.AreEqual(new[] { "100", "222", "333" }, Kolumna("ev_NIPKh"));
            Assert.AreEqual("mnNIP mnRosnaco", Sortowanie());
        }

        [Test]
        public void ClickAndSpaceToggleTheTick()
        {
            Otworz();
            Wybierz(901);
            // DataGridCell takes row then column; column 0 is the tick column, and row 1 under the
            // default sort is KFS 5/T.
            grid.CurrentCell = new DataGridCell(1, 0);
            System.Drawing.Rectangle r = grid.GetCellBounds(1, 0);
            // The click lands 2 pixels inside the cell's corner, so it hits that cell and not the
            // border.
            Pomocnik.Wywolaj(frm, "MyResultGridMouseClick", grid, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0));
            Assert.AreEqual("1", grid.dataView[1]["w_IsSelect"].ToString());
            Pomocnik.Wywolaj(frm, "MyResultGridKeyDown", grid, new KeyEventArgs(Keys.Space));
            Assert.AreEqual("0", grid.dataView[1]["w_IsSelect"].ToString());

            // A click beside the tick column ticks nothing.
            grid.CurrentCell = new DataGridCell(1, 2);
            r = grid.GetCellBounds(1, 2);
            Pomocnik.Wywolaj(frm, "MyResultGridMouseClick", grid, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0));
            Assert.AreEqual("0", grid.dataView[1]["w_IsSelect"].ToString());
        }

        [Test]
        public void SelectAllTicksOnlyVisibleRows()
        {
            Otworz();
            Wybierz(901);
            // Ticks are set in the table directly, including on FZ 2/T, which the number filter
            // hides.
            grid.dataView.Table.Rows[0]["w_IsSelect"] = 1;
            foreach (System.Data.DataRow r in grid.dataView.Table.Rows)
                if (r["ev_NrDokumentu"].ToString() == "FZ 2/T")
                    r["w_IsSelect"] = 1;
            Kontrolka<ToolStripMenuItem>("mnZaznaczWszystkie").PerformClick();
            // After select-all, the visible KFS 1/T, 3/T and 5/T are ticked. The hidden FZ 2/T is
            // expected unticked even though it was ticked before, and so is KFS 4/T.
            Assert.AreEqual("FZ 2/T=0 KFS 1/T=1 KFS 3/T=1 KFS 4/T=0 KFS 5/T=1", Zaznaczenia());
            Kontrolka<ToolStripButton>("toolStripButton3").PerformClick();
            // toolStripButton3 is expected to clear every tick in the table.
            Assert.AreEqual("FZ 2/T=0 KFS 1/T=0 KFS 3/T=0 KFS 4/T=0 KFS 5/T=0", Zaznaczenia());
        }

        [Test]
        public void RefreshKeepsRowFiltersAndSort()
        {
            Otworz();
            Wybierz(901);
            Kontrolka<ToolStripMenuItem>("mnNIP").PerformClick();
            Kontrolka<ToolStripMenuItem>("mnMalejaco").PerformClick();
            // Under descending NIP the order is KFS 3/T (333), KFS 1/T (222), KFS 5/T (100), so
            // row 1 is KFS 1/T.
            grid.CurrentRowIndex = 1;
            Assert.AreEqual("KFS 1/T", grid.dataView[grid.CurrentRowIndex]["ev_NrDokumentu"]);
            // The name is changed in the database directly, so only a reload can bring it into the
            // grid.
            Pomocnik.Sql("UPDATE vat__EwidVAT SET ev_NazwaKh = 'Zmieniona' WHERE ev_Id = @p0", id["KFS 1/T"]);

            Kontrolka<ToolStripMenuItem>("mnOdswiez").PerformClick();
            // After the refresh the same rows and sort come back, the changed row shows its new
            // name, and the current row index stays 1.
            Assert.AreEqual(new[] { "KFS 3/T", "KFS 1/T", "KFS 5/T" }, Kolumna("ev_NrDokumentu"));
            Assert.AreEqual("Zmieniona", grid.dataView[1]["ev_NazwaKh"]);
            Assert.AreEqual(1, grid.CurrentRowIndex);
            Assert.AreEqual("mnNIP mnMalejaco", Sortowanie());
        }
    }
}
