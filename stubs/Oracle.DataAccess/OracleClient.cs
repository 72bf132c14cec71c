// Stand-in for Oracle's ODP.NET client (Oracle.DataAccess.Client), not the product.
// No Oracle server can be had here: the types below let the project's Oracle code compile and
// run up to the database, built on the System.Data.Common base classes. Opening a connection
// (and so every command, reader and adapter) fails with an OracleException that says so.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        Blob,
        Char,
        Clob,
        Date,
        Decimal,
        Int16,
        Int32,
        Int64,
        NChar,
        NVarchar2,
        RefCursor,
        TimeStamp,
        Varchar2
    }

    public enum OracleParameterStatus
    {
        Success,
        NullFetched,
        NullInsert,
        Truncation
    }

    public class OracleException : DbException
    {
        public OracleException(string message) : base(message)
        {
            Procedure = string.Empty;
        }

        /// <summary>
        /// Procedure is always empty in this stub, because no call reaches a server; in ODP.NET it
        /// names the stored procedure that raised the error.
        /// </summary>
        public string Procedure { get; private set; }

        internal static OracleException NoServer()
        {
            return new OracleException("No Oracle server is available: Oracle.DataAccess here is a stand-in (stubs/Oracle.DataAccess) that cannot open a connection.");
        }
    }

    public sealed class OracleConnection : DbConnection
    {
        private string _connectionString = string.Empty;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string ClientId { get; set; }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }

        public override void Open()
        {
            throw OracleException.NoServer();
        }

        public override void Close()
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw OracleException.NoServer();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw OracleException.NoServer();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }

    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();

        public OracleCommand()
        {
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public bool BindByName { get; set; }
        public new OracleConnection Connection { get; set; }
        public new OracleParameterCollection Parameters { get { return _parameters; } }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        public new OracleDataReader ExecuteReader()
        {
            throw OracleException.NoServer();
        }

        public new OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            throw OracleException.NoServer();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            throw OracleException.NoServer();
        }

        public override int ExecuteNonQuery()
        {
            throw OracleException.NoServer();
        }

        public override object ExecuteScalar()
        {
            throw OracleException.NoServer();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OracleParameter();
        }
    }

    public sealed class OracleParameter : DbParameter
    {
        public OracleParameter()
        {
            Direction = ParameterDirection.Input;
        }

        public OracleParameter(string parameterName, OracleDbType type) : this()
        {
            ParameterName = parameterName;
            OracleDbType = type;
        }

        public OracleDbType OracleDbType { get; set; }
        public OracleParameterStatus Status { get; set; }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> _items = new List<OracleParameter>();

        public OracleParameter Add(string parameterName, OracleDbType type)
        {
            OracleParameter parameter = new OracleParameter(parameterName, type);
            _items.Add(parameter);
            return parameter;
        }

        public OracleParameter Add(string parameterName, object value)
        {
            OracleParameter parameter = new OracleParameter { ParameterName = parameterName, Value = value };
            _items.Add(parameter);
            return parameter;
        }

        public new OracleParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public new OracleParameter this[string parameterName]
        {
            get
            {
                int index = IndexOf(parameterName);
                if (index < 0)
                {
                    throw new IndexOutOfRangeException("Parameter " + parameterName + " is not in the collection.");
                }
                return _items[index];
            }
            set { SetParameter(parameterName, value); }
        }

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }

        public override int Add(object value)
        {
            _items.Add((OracleParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as OracleParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as OracleParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (OracleParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove(value as OracleParameter);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _items.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return this[parameterName];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (OracleParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[IndexOf(parameterName)] = (OracleParameter)value;
        }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter()
        {
        }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public new OracleCommand SelectCommand
        {
            get { return (OracleCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }

    /// <summary>
    /// Never handed out: every command fails before it reads.
    /// </summary>
    public abstract class OracleDataReader : DbDataReader
    {
    }

    public sealed class OracleCommandBuilder
    {
        /// <summary>
        /// In ODP.NET this reads the stored procedure's signature from the database and fills
        /// command.Parameters with it; this stub throws at once and leaves command.Parameters
        /// unchanged.
        /// </summary>
        public static void DeriveParameters(OracleCommand command)
        {
            throw OracleException.NoServer();
        }
    }
}

namespace Oracle.DataAccess.Types
{
    public struct OracleDate
    {
        public OracleDate(DateTime value)
        {
            Value = value;
        }

        public DateTime Value { get; private set; }
    }
}
