// Stand-in for System.Data.OleDb, which Mono does not implement: the three classes that frmMain
// uses, handing on to Npgsql, with PostgreSQL standing in for the accounting system's MS SQL server.
using System;
using System.Data;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal NpgsqlConnection Inner;

        /// <summary>
        /// Unlike the real OleDbConnection, which hands the string to the OLE DB provider it names,
        /// this stub ignores Provider. It rebuilds the string for Npgsql from the SQL Server keys,
        /// taking a port after a comma in Data Source.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            // SQL Server OLE DB keys of the host's connection string; others are ignored.
            NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                    continue;
                string value = part.Substring(eq + 1).Trim();
                switch (part.Substring(0, eq).Trim().ToLowerInvariant())
                {
                    case "data source":
                        string[] hostPort = value.Split(',');
                        csb.Host = hostPort[0];
                        if (hostPort.Length > 1)
                            csb.Port = Int32.Parse(hostPort[1]);
                        break;
                    case "initial catalog":
                        csb.Database = value;
                        break;
                    case "user id":
                        csb.Username = value;
                        break;
                    case "password":
                        csb.Password = value;
                        break;
                    case "connection timeout":
                        csb.Timeout = Int32.Parse(value);
                        break;
                }
            }
            Inner = new NpgsqlConnection(csb.ConnectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class OleDbCommand : IDisposable
    {
        private NpgsqlCommand m_Inner = new NpgsqlCommand();
        private OleDbConnection m_Connection;

        public OleDbConnection Connection
        {
            get { return m_Connection; }
            // Setting null throws here because value.Inner is read; the real OleDbCommand accepts
            // a null connection.
            set
            {
                m_Connection = value;
                m_Inner.Connection = value.Inner;
            }
        }

        public string CommandText
        {
            get { return m_Inner.CommandText; }
            set { m_Inner.CommandText = value; }
        }

        public object ExecuteScalar()
        {
            return m_Inner.ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(m_Inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return m_Inner.ExecuteNonQuery();
        }

        public void Dispose()
        {
            m_Inner.Dispose();
        }
    }

    public class OleDbDataReader
    {
        private NpgsqlDataReader m_Inner;

        internal OleDbDataReader(NpgsqlDataReader inner)
        {
            m_Inner = inner;
        }

        public int FieldCount
        {
            get { return m_Inner.FieldCount; }
        }

        public bool Read()
        {
            return m_Inner.Read();
        }

        public Type GetFieldType(int i)
        {
            return m_Inner.GetFieldType(i);
        }

        public string GetString(int i)
        {
            return m_Inner.GetString(i);
        }

        public object GetValue(int i)
        {
            return m_Inner.GetValue(i);
        }

        public int GetValues(object[] values)
        {
            return m_Inner.GetValues(values);
        }

        public void Close()
        {
            m_Inner.Close();
        }
    }
}
