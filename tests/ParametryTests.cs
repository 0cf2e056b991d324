/*
 * These tests drive the parameters dialog against the program's registry key, starting each test
 * from an empty key. ShowDialog blocks, so each test first queues its actions through
 * Pomocnik.Odpowiadaj, whose timer fills and clicks the dialog from inside the modal loop. The
 * first test saves with OK and then reopens the dialog to see that the stored values come back.
 * The second checks that Cancel stores nothing.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class ParametryTests
    {
        /// <summary>
        /// The registry key, under the current user, where the dialog's values are expected to be
        /// stored.
        /// </summary>
        const string Klucz = @"SOFTWARE\FENVEREN\PrzesunVAT\Parametry";

        [SetUp]
        public void SetUp()
        {
            // Deleting the program's key first makes every dialog start from its defaults.
            Pomocnik.WyczyscRejestr();
        }

        static Control Pole(Form f, string name)
        {
            // Find searches nested controls too and the first match is taken; a missing name
            // throws.
            return f.Controls.Find(name, true)[0];
        }

        [Test]
        public void DefaultsThenOkStoresWhatTheNextDialogShows()
        {
            using (frmParametry frm = new frmParametry())
            {
                // Must be queued before ShowDialog, because the timer's tick only runs once the
                // dialog's modal loop is pumping messages.
                Pomocnik.Odpowiadaj(f =>
                {
                    Assert.IsTrue(((CheckBox)Pole(f, "chKolumnaNazwa")).Checked && ((CheckBox)Pole(f, "chKolumnaAdres")).Checked && ((CheckBox)Pole(f, "chKolumnaMiasto")).Checked);
                    Assert.AreEqual("KFS", Pole(f, "txtFiltrNumerDok").Text);
                    Assert.AreEqual("-1 miesiąc", Pole(f, "cmbFiltrDataOdliczenia").Text);
                    Assert.AreEqual("+1 miesiąc", Pole(f, "cmbDataPrzesuniecia").Text);
                    ((CheckBox)Pole(f, "chKolumnaAdres")).Checked = false;
                    Pole(f, "txtFiltrNumerDok").Text = "FZ";
                    ((ComboBox)Pole(f, "cmbFiltrDataOdliczenia")).SelectedIndex = 0;
                    ((ComboBox)Pole(f, "cmbDataPrzesuniecia")).SelectedIndex = 20;
                    Pomocnik.Przycisk(f, "cmdOK");
                });
                Assert.AreEqual(DialogResult.OK, frm.ShowDialog());
            }
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(Klucz);
            // Check boxes are stored as 0 or 1, the number filter as text and the month offsets as
            // signed ints.
            Assert.AreEqual(0, rKey.GetValue("KolumnaAdres"));
            Assert.AreEqual(1, rKey.GetValue("KolumnaNazwa"));
            Assert.AreEqual("FZ", rKey.GetValue("FiltrNumerDok"));
            Assert.AreEqual(-5, rKey.GetValue("FiltrDataOdlicz"));
            Assert.AreEqual(15, rKey.GetValue("DataPrzesuniecia"));

            using (frmParametry frm = new frmParametry())
            {
                Pomocnik.Odpowiadaj(f =>
                {
                    Assert.IsFalse(((CheckBox)Pole(f, "chKolumnaAdres")).Checked);
                    Assert.IsTrue(((CheckBox)Pole(f, "chKolumnaMiasto")).Checked);
                    Assert.AreEqual("FZ", Pole(f, "txtFiltrNumerDok").Text);
                    // The stored offset -5 is expected to come back as its list text.
                    Assert.AreEqual("-5 miesięcy", Pole(f, "cmbFiltrDataOdliczenia").Text);
                    Assert.AreEqual("+15 miesięcy", Pole(f, "cmbDataPrzesuniecia").Text);
                    Pomocnik.Przycisk(f, "cmdCancel");
                });
                frm.ShowDialog();
            }
        }

        [Test]
        public void CancelStoresNothing()
        {
            using (frmParametry frm = new frmParametry())
            {
                Pomocnik.Odpowiadaj(f =>
                {
                    Pole(f, "txtFiltrNumerDok").Text = "FZ";
                    Pomocnik.Przycisk(f, "cmdCancel");
                });
                Assert.AreEqual(DialogResult.Cancel, frm.ShowDialog());
            }
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(Klucz);
            // After Cancel the key either does not exist or holds no values.
            Assert.IsTrue(rKey == null || rKey.ValueCount == 0);
        }
    }
}
