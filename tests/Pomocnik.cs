/*
 * Shared test steps. Sql runs statements on its own short-lived PostgreSQL connection. The
 * registry is cleared, private fields and methods are reached by reflection, and modal windows are
 * answered from a timer. ZBaza seeds three registers and six entries before each test and deletes
 * them afterwards. Its Otworz opens frmMain with its Load handler detached and loads the data
 * directly, so each test starts from a known window.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    /// <summary>
    /// Shared test steps: the stand-in database, the registry, private members and modal windows.
    /// </summary>
    static class Pomocnik
    {
        /// <summary>
        /// This is the OLE DB form of the same database that Sql reaches; OleDbConnection maps its
        /// Data Source, Initial Catalog, User ID and Password to Npgsql settings.
        /// </summary>
        public const string Polaczenie = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=przesunvat;User ID=przesunvat;Password=przesunvat";

        /// <summary>
        /// Runs SQL with parameters @p0, @p1, ... and returns the first value.
        /// </summary>
        public static object Sql(string sql, params object[] args)
        {
            // A new connection for each call, closed when the using block ends, so calls share no
            // state.
            using (NpgsqlConnection c = new NpgsqlConnection("Host=127.0.0.1;Database=przesunvat;Username=przesunvat;Password=przesunvat"))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                // Each argument becomes parameter p{index}, matching @p0, @p1 and so on in the
                // text.
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, args[i]);
                // Gives the first column of the first row, such as a RETURNING id; statements
                // returning no rows give null.
                return cmd.ExecuteScalar();
            }
        }

        public static void WyczyscRejestr()
        {
            // The false argument makes a missing key no error.
            Registry.CurrentUser.DeleteSubKeyTree(ControlTools.AppRegistryKey, false);
        }

        public static T Pole<T>(object o, string name)
        {
            // GetField returns null for a wrong name, so such a name fails on GetValue with a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static object Wywolaj(object o, string name, params object[] args)
        {
            // The method is looked up by name alone; overloaded names throw
            // AmbiguousMatchException.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Answers the modal windows that open next, one action each, from a WinForms timer;
        /// the list receives each window's text (a message box's message).
        /// </summary>
        public static List<string> Odpowiadaj(params Action<Form>[] odpowiedzi)
        {
            // Still empty when this method returns; it fills as windows are answered, so callers
            // read it after ShowDialog returns.
            List<string> teksty = new List<string>();
            Timer timer = new Timer();
            // A WinForms timer ticks on the UI thread, including inside a modal ShowDialog loop,
            // which is what lets it reach a blocking dialog.
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Only visible modal windows are answered, and none once every action has been
                    // used.
                    if (!f.Modal || !f.Visible || teksty.Count >= odpowiedzi.Length)
                        continue;
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Windows whose type has a private msgbox_text field give that text; others
                    // give their title.
                    teksty.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    // The nth window answered gets the nth action.
                    odpowiedzi[teksty.Count - 1](f);
                    if (teksty.Count == odpowiedzi.Length)
                        timer.Stop();
                    // One window per tick, so a window the action has just closed is not answered
                    // twice.
                    break;
                }
            };
            timer.Start();
            return teksty;
        }

        public static void Przycisk(Form f, string name)
        {
            ((Button)f.Controls[name]).PerformClick();
        }
    }

    /// <summary>
    /// Tests behind the licence check: own VAT registers (901 kind 1, 902 kind 0, 903 other) and
    /// entries, frmMain opened over them with WczytajDane in place of FrmMainLoad.
    /// </summary>
    public abstract class ZBaza
    {
        /// <summary>
        /// Filled by Otworz; Sprzatnij closes frm after each test.
        /// </summary>
        protected frmMain frm;
        protected Sirius.GridView grid;
        /// <summary>
        /// Maps each seeded document number to its ev_Id, for tests that change one row in the
        /// database.
        /// </summary>
        protected Dictionary<string, int> id = new Dictionary<string, int>();

        // The last day of the month at the given offset from today.
        protected static DateTime Koniec(int offset)
        {
            // Offset -1 gives the last day of the previous month, whether that month has 28, 29,
            // 30 or 31 days.
            DateTime d = DateTime.Today.AddMonths(offset);
            return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
        }

        [SetUp]
        public void Wstaw()
        {
            Pomocnik.WyczyscRejestr();
            // Rows left behind by an earlier failed run are deleted before seeding.
            Usun();
            // Ids above 900 keep seeded rows apart from others, so Usun deletes only these.
            Pomocnik.Sql("INSERT INTO sl_TypEwidVAT VALUES (901, 1, 'Test zakupy', 0), (902, 0, 'Test sprzedaż', 0), (903, 5, 'Test inna', 0)");
            // Every entry except KFS 4/T falls in the previous month. The days 1 to 9 set the
            // entry-date order: FZ 2/T, KFS 3/T, KFS 4/T, KFS 5/T, KFS 1/T.
            Wpis(901, -1, "KFS 3/T", 3, "333", "Cezar", "Łódź");
            Wpis(901, -1, "KFS 1/T", 9, "222", "Adam", "Kalisz");
            Wpis(901, -1, "FZ 2/T", 1, "111", "Bogdan", "Gniezno");
            Wpis(901, 0, "KFS 4/T", 5, "444", "Dawid", "Poznań");
            Wpis(901, -1, "KFS 5/T", 7, "100", "Edward", "Opole");
            Wpis(902, -1, "KFS 9/T", 2, "999", "Zenon", "Sopot");
        }

        void Wpis(int rejestr, int miesiac, string nr, int dzien, string nip, string nazwa, string miasto)
        {
            // RETURNING ev_Id comes back through ExecuteScalar and is cast to int. The street is
            // "ul. " plus the name.
            id[nr] = (int)Pomocnik.Sql("INSERT INTO vat__EwidVAT (ev_IdTypuEwidVAT, ev_MiesiacOdliczVAT, ev_NrDokumentu, ev_DataWpisu, ev_NIPKh, ev_NazwaKh, ev_MiastoKh, ev_UlicaKh)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING ev_Id", rejestr, Koniec(miesiac), nr, new DateTime(2026, 11, dzien), nip, nazwa, miasto, "ul. " + nazwa);
        }

        [TearDown]
        public void Sprzatnij()
        {
            // The window is closed before its rows are deleted.
            if (frm != null && !frm.IsDisposed)
                frm.Close();
            Usun();
            Pomocnik.WyczyscRejestr();
        }

        static void Usun()
        {
            // Entries are deleted before their register types.
            Pomocnik.Sql("DELETE FROM vat__EwidVAT WHERE ev_IdTypuEwidVAT > 900");
            Pomocnik.Sql("DELETE FROM sl_TypEwidVAT WHERE te_Id > 900");
        }

        protected void Otworz()
        {
            ADODB.Connection con = new ADODB.Connection();
            con.ConnectionString = Pomocnik.Polaczenie;
            frm = new frmMain(con);
            // Creating a delegate for the same form and method is enough for -= to remove the
            // handler the form subscribed, since delegates compare by target and method.
            MethodInfo load = typeof(frmMain).GetMethod("FrmMainLoad", BindingFlags.NonPublic | BindingFlags.Instance);
            // Must happen before Show, which raises Load.
            frm.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, load);
            frm.Show();
            // The form's private connection is opened by reflection.
            Pomocnik.Wywolaj(Pomocnik.Pole<object>(frm, "m_Connection"), "Open");
            // WczytajDane then fills the window over that connection.
            Pomocnik.Wywolaj(frm, "WczytajDane");
            // The grid is read only after the data is loaded.
            grid = Pomocnik.Pole<Sirius.GridView>(frm, "myResultGrid");
        }

        protected T Kontrolka<T>(string name)
        {
            return Pomocnik.Pole<T>(frm, name);
        }

        protected void Wybierz(int rejestr)
        {
            ToolStripComboBox cmb = Kontrolka<ToolStripComboBox>("tcmbEwidencjaVAT");
            // Values are compared as text; with no match the selection stays as it was.
            for (int i = 0; i < cmb.Items.Count; i++)
                if (((ComboItem)cmb.Items[i]).Value.ToString() == rejestr.ToString())
                    cmb.SelectedIndex = i;
        }

        // The checked sort items and direction items, by name.
        protected string Sortowanie()
        {
            string wynik = "";
            // Sort items first, then the two direction items, in a fixed order so the result
            // string is stable.
            foreach (string name in new string[] { "mnData", "mnDokument", "mnDataWpisu", "mnNIP", "mnNazwa", "mnAdres", "mnMiasto", "mnRosnaco", "mnMalejaco" })
                if (Kontrolka<ToolStripMenuItem>(name).Checked)
                    wynik += name + " ";
            return wynik.Trim();
        }

        // The grid's column headers, the tick column's empty one first.
        protected string Naglowki()
        {
            string wynik = "";
            foreach (DataGridColumnStyle cs in grid.TableStyles[0].GridColumnStyles)
                wynik += cs.HeaderText + "|";
            return wynik;
        }

        // The visible rows' values of a column, in the grid's order.
        protected string[] Kolumna(string name)
        {
            // Count is the number of rows the view shows after its filters, so hidden rows are
            // left out.
            string[] wynik = new string[grid.Count];
            for (int i = 0; i < grid.Count; i++)
                wynik[i] = grid.dataView[i][name].ToString();
            return wynik;
        }
    }
}
