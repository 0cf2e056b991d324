// Stand-in for the ADODB.Connection of Microsoft ADO (a Windows COM library): the host hands
// frmMain its open connection, of which the report reads only the connection string.
namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; }
    }
}
