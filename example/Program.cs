using System;
using System.Windows.Forms;

namespace PrzesunVAT.Example
{
    /// <summary>
    /// The host's part: the accounting system opens the report over its ADO connection.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ADODB.Connection connection = new ADODB.Connection();
            connection.ConnectionString = args[0];
            Application.Run(new frmMain(connection));
        }
    }
}
