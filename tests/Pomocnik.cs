using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;

namespace PrzesunVAT.Tests
{
    /// <summary>
    /// Shared test steps: the stand-in database, the registry, private members and modal windows.
    /// </summary>
    static class Pomocnik
    {
        public const string Polaczenie = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=przesunvat;User ID=przesunvat;Password=przesunvat";

        /// <summary>
        /// Runs SQL with parameters @p0, @p1, ... and returns the first value.
        /// </summary>
        public static object Sql(string sql, params object[] args)
        {
            using (NpgsqlConnection c = new NpgsqlConnection("Host=127.0.0.1;Database=przesunvat;Username=przesunvat;Password=przesunvat"))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static void WyczyscRejestr()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ControlTools.AppRegistryKey, false);
        }

        public static T Pole<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static object Wywolaj(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Answers the modal windows that open next, one action each, from a WinForms timer;
        /// the list receives each window's text (a message box's message).
        /// </summary>
        public static List<string> Odpowiadaj(params Action<Form>[] odpowiedzi)
        {
            List<string> teksty = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Modal || !f.Visible || teksty.Count >= odpowiedzi.Length)
                        continue;
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    teksty.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    odpowiedzi[teksty.Count - 1](f);
                    if (teksty.Count == odpowiedzi.Length)
                        timer.Stop();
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
}
