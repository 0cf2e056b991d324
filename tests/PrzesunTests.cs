/*
 * Tests moving the VAT deduction month of ticked grid entries, run through the form and grid set
 * up by the ZBaza base. Zaznacz ticks a row by sending Space to the form's grid key handler,
 * MiesiacWBazie reads the stored month back by document number, and Logi lists the ZmianyVAT*.txt
 * files so a test can find its new log by comparing lists taken before and after.
 * Pomocnik.Odpowiadaj registers answers for the windows the next click opens and returns the texts
 * they showed, so it is always called before the click.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class PrzesunTests : ZBaza
    {
        /// <summary>
        /// Gives the "yyyy/MM" form used in the log lines, with invariant culture so the separator
        /// does not depend on the machine; a date in March 2026 gives "2026/03".
        /// </summary>
        static string Miesiac(int offset)
        {
            return Koniec(offset).ToString("yyyy/MM", CultureInfo.InvariantCulture);
        }

        static List<string> Logi()
        {
            // The pattern matches every earlier log in the folder too, so tests compare against a
            // list taken before the move.
            return new List<string>(Directory.GetFiles(ControlTools.GetUserDataPath(), "ZmianyVAT*.txt"));
        }

        DateTime MiesiacWBazie(string nr)
        {
            // The id lookup keys on the document number, so the name must match an entry known to
            // the base.
            return (DateTime)Pomocnik.Sql("SELECT ev_MiesiacOdliczVAT FROM vat__EwidVAT WHERE ev_Id = @p0", id[nr]);
        }

        void Zaznacz(int wiersz)
        {
            // The current row must be set first, because the key handler acts on the current row.
            grid.CurrentRowIndex = wiersz;
            Pomocnik.Wywolaj(frm, "MyResultGridKeyDown", grid, new KeyEventArgs(Keys.Space));
        }

        // The date dialog: checks the preset month, picks the one at the given offset, OK.
        static Action<Form> Dialog(int offset)
        {
            return f =>
            {
                ComboBox cmb = (ComboBox)f.Controls["cmbDataPrzesuniecia"];
                // The preset is next calendar month in the spaced "yyyy / MM" form, which differs
                // from the log format.
                Assert.AreEqual(DateTime.Today.AddMonths(1).ToString("yyyy / MM", CultureInfo.InvariantCulture), cmb.Text);
                // Index 5 matches offset 0, so Dialog(2) picks index 7, the month the test then
                // expects as Koniec(2).
                cmb.SelectedIndex = offset + 5;
                Pomocnik.Przycisk(f, "cmdOK");
            };
        }

        [Test]
        public void MovesTheTickedEntriesAndLogsThem()
        {
            Otworz();
            Wybierz(901);
            Zaznacz(0);
            Kontrolka<ToolStripComboBox>("tcmbDataOdliczenia").SelectedIndex = 5;
            // Row 0 of the list after the filter change is a different entry; the first tick
            // survives the change, so two entries get moved.
            Zaznacz(0);
            List<string> przed = Logi();

            // The date dialog is answered first, then Yes confirms the move.
            List<string> teksty = Pomocnik.Odpowiadaj(Dialog(2), f => f.DialogResult = DialogResult.Yes);
            Kontrolka<ToolStripButton>("tbtnPrzesunVAT").PerformClick();

            Assert.AreEqual(2, teksty.Count);
            Assert.AreEqual(Koniec(2), MiesiacWBazie("KFS 3/T"));
            Assert.AreEqual(Koniec(2), MiesiacWBazie("KFS 4/T"));
            // Entries that were not ticked keep their month.
            Assert.AreEqual(Koniec(-1), MiesiacWBazie("KFS 1/T"));
            Assert.AreEqual(Koniec(-1), MiesiacWBazie("KFS 9/T"));

            List<string> nowe = Logi();
            // Removing the files seen earlier leaves only logs written by this move; exactly one
            // is expected.
            nowe.RemoveAll(przed.Contains);
            Assert.AreEqual(1, nowe.Count);
            string[] linie = File.ReadAllLines(nowe[0]);
            // Deleting the log leaves the folder as it was before the test.
            File.Delete(nowe[0]);
            // Each line holds the document number, a date, a value, the old month, an arrow and
            // the new month, separated by semicolons.
            Assert.AreEqual(new[]
            {
                "KFS 3/T;2026-11-03;333;" + Miesiac(-1) + "; -> ;" + Miesiac(2),
                "KFS 4/T;2026-11-05;444;" + Miesiac(0) + "; -> ;" + Miesiac(2)
            }, linie);

            // Index 7 filters on the target month, so only the two moved entries are listed.
            Kontrolka<ToolStripComboBox>("tcmbDataOdliczenia").SelectedIndex = 7;
            Assert.AreEqual(new[] { "KFS 3/T", "KFS 4/T" }, Kolumna("ev_NrDokumentu"));
        }

        [Test]
        public void NothingTickedCancelOrNoChangeNothing()
        {
            Otworz();
            Wybierz(901);
            List<string> przed = Logi();

            List<string> teksty = Pomocnik.Odpowiadaj(f => f.DialogResult = DialogResult.OK);
            Kontrolka<ToolStripMenuItem>("mnPrzesunVAT").PerformClick();
            // The menu item and the toolbar button start the same move; with nothing ticked only
            // this message appears.
            Assert.AreEqual(new[] { "Nie wybrano żadnej pozycji." }, teksty);

            Zaznacz(0);
            // Cancelling the date dialog ends the move before any confirmation.
            teksty = Pomocnik.Odpowiadaj(f => Pomocnik.Przycisk(f, "cmdCancel"));
            Kontrolka<ToolStripButton>("tbtnPrzesunVAT").PerformClick();
            Assert.AreEqual(1, teksty.Count);

            teksty = Pomocnik.Odpowiadaj(Dialog(2), f => f.DialogResult = DialogResult.No);
            Kontrolka<ToolStripButton>("tbtnPrzesunVAT").PerformClick();
            Assert.AreEqual(2, teksty.Count);

            // Neither the cancel nor the No answer changed the month or wrote a log.
            Assert.AreEqual(Koniec(-1), MiesiacWBazie("KFS 3/T"));
            Assert.AreEqual(przed, Logi());
        }
    }
}
