/*
 * Tests the Parametry dialog, which shows and hides grid columns and their sort menu items, and
 * the layout the form stores in the registry on close and restores when it next opens. The
 * Parametry helper registers an action that sets one checkbox and presses a button, then opens the
 * dialog from the menu. Visibility changes are checked against the sort menu state, the DataView
 * sort string and the column headers.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class UstawieniaTests : ZBaza
    {
        // Opens Parametry from the main menu; the action sets the dialog, then the button is clicked.
        void Parametry(string kolumna, bool widoczna, string przycisk)
        {
            // The checkbox is searched for through nested containers, since the Find call searches
            // all child controls.
            Pomocnik.Odpowiadaj(f =>
            {
                ((CheckBox)f.Controls.Find(kolumna, true)[0]).Checked = widoczna;
                Pomocnik.Przycisk(f, przycisk);
            });
            Kontrolka<ToolStripMenuItem>("mnParametry").PerformClick();
        }

        [Test]
        public void ParametersShowAndHideColumns()
        {
            Otworz();
            Wybierz(901);
            Kontrolka<ToolStripMenuItem>("mnAdres").PerformClick();

            // Showing the column keeps the address sort chosen before it.
            Parametry("chKolumnaAdres", true, "cmdOK");
            Assert.AreEqual("mnAdres mnRosnaco", Sortowanie());
            Assert.AreEqual("ev_UlicaKh ASC", grid.dataView.Sort);

            // Hiding the sorted column moves the sort to Data wpisu ascending and hides its menu
            // item.
            Parametry("chKolumnaAdres", false, "cmdOK");
            Assert.AreEqual("|Data odliczenia|Dokument|Data wpisu|NIP|Nazwa|Miasto|", Naglowki());
            Assert.IsFalse(Kontrolka<ToolStripMenuItem>("mnAdres").Available);
            Assert.AreEqual("mnDataWpisu mnRosnaco", Sortowanie());
            Assert.AreEqual("ev_DataWpisu ASC", grid.dataView.Sort);

            // Cancel leaves the headers as they were and the stored setting still 1.
            Parametry("chKolumnaNazwa", false, "cmdCancel");
            Assert.AreEqual("|Data odliczenia|Dokument|Data wpisu|NIP|Nazwa|Miasto|", Naglowki());
            Assert.AreEqual(1, Registry.CurrentUser.OpenSubKey(ControlTools.AppRegistryKey + @"\Parametry").GetValue("KolumnaNazwa"));

            // A column hidden before the sorted one: the sort, its item and refreshes stay on it.
            Parametry("chKolumnaAdres", true, "cmdOK");
            Kontrolka<ToolStripMenuItem>("mnMiasto").PerformClick();
            // The hidden Nazwa column sits before Miasto, so column positions shift under the
            // sort.
            Parametry("chKolumnaNazwa", false, "cmdOK");
            Kontrolka<ToolStripMenuItem>("mnMalejaco").PerformClick();
            Assert.AreEqual("mnMiasto mnMalejaco", Sortowanie());
            Assert.AreEqual("ev_MiastoKh DESC", grid.dataView.Sort);
            // The chosen direction carries over to a new sort column and survives two refreshes.
            Kontrolka<ToolStripMenuItem>("mnAdres").PerformClick();
            Kontrolka<ToolStripMenuItem>("mnOdswiez").PerformClick();
            Kontrolka<ToolStripMenuItem>("mnOdswiez").PerformClick();
            Assert.AreEqual("mnAdres mnMalejaco", Sortowanie());
            Assert.AreEqual("ev_UlicaKh DESC", grid.dataView.Sort);
        }

        [Test]
        public void CloseStoresTheLayoutThatTheNextLoadReads()
        {
            Otworz();
            Wybierz(901);
            frm.SetBounds(30, 40, 850, 400);
            grid.RowHeight = 25;
            grid.TableStyles[0].GridColumnStyles["ev_NrDokumentu"].Width = 150;
            // The private connection is read by reflection and its State is read late-bound, as
            // the field is typed object.
            object polaczenie = Pomocnik.Pole<object>(frm, "m_Connection");

            Kontrolka<ToolStripMenuItem>("mnZakoncz").PerformClick();
            Assert.AreEqual("Closed", polaczenie.GetType().GetProperty("State").GetValue(polaczenie, null).ToString());
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(ControlTools.AppRegistryKey + @"\ListaDokumentow");
            // Each pair is compared as a "name=value" string, so a failure shows which stored
            // value differs.
            foreach (string v in new[] { "State=0", "X=30", "Y=40", "Width=850", "Height=400", "RowHeight=25", "ev_NrDokumentu=150" })
                Assert.AreEqual(v, v.Split('=')[0] + "=" + rKey.GetValue(v.Split('=')[0]));

            Otworz();
            // The bounds are restored when the form opens, before any listing is chosen.
            Assert.AreEqual(new System.Drawing.Rectangle(30, 40, 850, 400), frm.Bounds);
            Wybierz(901);
            // Row height and column widths are applied only once the grid has been filled by
            // Wybierz.
            Assert.AreEqual(25, grid.TableStyles[0].PreferredRowHeight);
            Assert.AreEqual(150, grid.TableStyles[0].GridColumnStyles["ev_NrDokumentu"].Width);
        }
    }
}
