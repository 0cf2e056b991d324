/*
 * Tests frmMain start-up checks against a database reached through an ADO connection string, with
 * the registry cleared before each test. Uruchom registers an OK answer before Show, so a message
 * raised while the form starts up is answered and its text captured. A company NIP not accepted by
 * the form yields a refusal naming that NIP, and an unreachable catalog yields an error text; in
 * both cases the form ends up disposed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class StartTests
    {
        [SetUp]
        public void SetUp()
        {
            Pomocnik.WyczyscRejestr();
        }

        // The host's start: frmMain over an ADO connection, shown; its message box answered.
        static List<string> Uruchom(string polaczenie, out frmMain frm)
        {
            ADODB.Connection con = new ADODB.Connection();
            con.ConnectionString = polaczenie;
            frm = new frmMain(con);
            List<string> teksty = Pomocnik.Odpowiadaj(f => f.DialogResult = DialogResult.OK);
            frm.Show();
            return teksty;
        }

        [Test]
        public void CompanyNipNotOnTheListIsRefused()
        {
            // Reads the company's own NIP, so the expected refusal text does not hard-code it.
            object nip = Pomocnik.Sql("SELECT adr_NIP FROM adr__Ewid WHERE adr_TypAdresu = 8 AND adr_IdObiektu = 1");
            frmMain frm;
            List<string> teksty = Uruchom(Pomocnik.Polaczenie, out frm);
            Assert.AreEqual(new[] { "Zestawienie nie jest przeznaczone do pracy z podmiotem o numerze NIP " + nip + "." }, teksty);
            Assert.IsTrue(frm.IsDisposed);
        }

        [Test]
        public void UnreachableDatabaseIsAnError()
        {
            frmMain frm;
            // The replacement takes effect only if the shared string contains "Catalog=przesunvat"
            // exactly; otherwise the test would use the working database.
            List<string> teksty = Uruchom(Pomocnik.Polaczenie.Replace("Catalog=przesunvat", "Catalog=brak"), out frm);
            Assert.AreEqual(1, teksty.Count);
            StringAssert.StartsWith("Wystąpił błąd.", teksty[0]);
            Assert.IsTrue(frm.IsDisposed);
        }
    }
}
