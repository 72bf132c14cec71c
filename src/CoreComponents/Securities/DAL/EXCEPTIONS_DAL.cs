/*
 * Holds the Oracle connection string from UtilitiesDAL plus connection, command, reader, adapter
 * and ref-cursor parameter fields. The class declares only these fields and assigns none but the
 * connection string.
 */
using System.Data.Common;
using System.Data.SqlClient;
using CoreComponents.Securities.BLL;
using System.Web;


using JalvoTro.DAL;
using Oracle.DataAccess.Client;


using System.DirectoryServices;
using System.Security.Cryptography;

namespace CoreComponents.Securities.DAL
{
  internal class EXCEPTIONS_DAL
  {
    private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
    private OracleConnection _conConnection;
    private OracleCommand _cmdCommand;
    private OracleDataReader _dtrDataReader;
    private OracleDataAdapter _dataAdapter;

    private OracleParameter _RefCursor;

  }
}
