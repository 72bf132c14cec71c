/*
 * Wraps Oracle stored procedures for the CRG_COUNTRIES rows. It covers a filtered search into a
 * DataSet, single-row lookups by code or by ID into ref arguments, insert, update by code or by
 * ID, delete, and an unread reader over all rows. Each public method builds a fresh
 * OracleConnection and OracleCommand in shared instance fields, adds named parameters, passes the
 * connection to UtilitiesDAL.ProcessConnection, then runs the procedure. C# nulls go in as DBNull,
 * and the single-row loads turn NULL columns into null or empty strings. LoadAll hands its open
 * reader to the caller; the other methods close their connection themselves, and on failure they
 * log through LogLibrary and throw a new Exception.
 */
using OBRITIX.Framework.Common;
using System;
using System.Data;

using System.Data.Common;
using Oracle.DataAccess.Client;

using Organizations.DAL;

namespace Organizations.DAL.DataBase
{
/// <summary>
/// Visible only within its assembly. A caller creates an instance and makes one call per database
/// operation; no state carries meaning from one call to the next.
/// </summary>
internal  class COUNTRIES_DAL
{
#region vars
/// <summary>
/// The ADO objects and parameters are fields, not locals. Every method reassigns the ones it uses
/// at its start, so values left from an earlier call are overwritten, and overlapping calls on one
/// instance would share the same objects.
/// </summary>
private OracleParameter _ERR_MSG;
private OracleConnection _conConnection;
private OracleCommand _cmdCommand;
private OracleDataReader _dtrDataReader;
private OracleDataAdapter _dataAdapter;
/// <summary>
/// Output REF CURSOR parameter; ODP.NET exposes the cursor opened by the procedure as the result
/// set that Fill or ExecuteReader reads.
/// </summary>
private OracleParameter _RefCursor;
private OracleParameter _COUNTRY_NO;
private OracleParameter _CODE;
private OracleParameter _NAME;
private OracleParameter _NAME2;
private OracleParameter _NATIONALITY;
private OracleParameter _NATIONALITY2;
private OracleParameter _PHONE_CODE;
private OracleParameter _CRG_CUR_CODE;
private OracleParameter _ID;
    /// <summary>
    /// Read once when the instance is created; each method copies it onto the new connection it
    /// builds.
    /// </summary>
    private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
#endregion

    /// <summary>
    /// Runs the search procedure with three optional filters and returns the cursor rows in a new
    /// DataSet table named CRG_COUNTRIES. A null or empty string and a null country number are all
    /// sent as database NULL, so LoadBySearch("", null, null) passes three NULLs, and the procedure
    /// decides what a missing filter matches.
    /// </summary>
    public DataSet LoadBySearch( 
				string strCode,
				string strName,
				int?  iCountryNo)
    {
	
		_conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            // The using blocks dispose the connection and command when the method leaves, whether
            // by return or by exception.
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    DataSet dsData = new DataSet();
                    // Here the adapter drives execution: Fill runs the command and copies every
                    // row of the output cursor into dsData.
                    _dataAdapter = new OracleDataAdapter();
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.GetCompanyBySearch";
                    
                    _CODE = _cmdCommand.Parameters.Add("P_CODE",
                        OracleDbType.Varchar2);
                    _CODE.Direction = ParameterDirection.Input;
                    // Empty and null are treated alike: strCode "" sends NULL, while "AB" sends
                    // AB.
                    _CODE.Value = string.IsNullOrEmpty(strCode) ? DBNull.Value : (object)strCode;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME",
                        OracleDbType.Varchar2);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = string.IsNullOrEmpty(strName) ? DBNull.Value : (object)strName;

                    _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO",
                        OracleDbType.Decimal);
                    _COUNTRY_NO.Direction = ParameterDirection.Input;
                    // When HasValue is true the boxed int is sent; otherwise DBNull.Value is sent,
                    // so a null filter never reaches the procedure as 0.
                    _COUNTRY_NO.Value = iCountryNo.HasValue ? (object)iCountryNo : DBNull.Value;

                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;

                    // Fill opens a closed connection itself and leaves it as it found it, so this
                    // search does not depend on whether this call opens the connection.
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    // Binds parameters by name instead of by position, so the order of the Add
                    // calls need not match the procedure's parameter list. It must be set before
                    // the command executes.
                    _cmdCommand.BindByName = true;
                    _dataAdapter.SelectCommand = _cmdCommand;
                    _dataAdapter.Fill(dsData , "CRG_COUNTRIES");
                    _conConnection.Close();
                    return dsData;
                }
            }
        }
		catch (Exception ex)
		{
            _conConnection.Close();
            _cmdCommand.Dispose();
            // Cleans up, then throws a new exception. Its message is the text WriteErrorLog
            // returns, and its inner exception is ex.InnerException. The other catch blocks,
            // except LoadAll's, follow the same pattern.
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
        }
    }

    /// <summary>
    /// Deletes by code and returns the procedure's P_ERR_MSG text. A message reported there does
    /// not by itself raise an exception in this method, so the caller has to inspect the returned
    /// string.
    /// </summary>
    public string Delete( 
				string  CODE)
    {
	
		_conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_COUNTRIES_Delete";
                    
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG",
                        OracleDbType.NVarchar2);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    // An output string parameter needs a Size. 200 sets how many characters of the
                    // message can come back.
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _CODE = _cmdCommand.Parameters.Add("P_CODE",
                        OracleDbType.Varchar2);
                    _CODE.Direction = ParameterDirection.Input;
                    // CODE is passed as given; unlike LoadBySearch, there is no empty-to-NULL
                    // mapping.
                    _CODE.Value = CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    _cmdCommand.ExecuteNonQuery();
                    string strErrMsg;
                    // Read back by name after ExecuteNonQuery, once the procedure has filled in
                    // the output value.
                    strErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                    _conConnection.Close();
                    return strErrMsg;
                }
            }
        }
		catch (Exception ex)
		{
           _conConnection.Close();
            _cmdCommand.Dispose();
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
        }
    }

    /// <summary>
    /// Inserts one row, returns the P_CODE parameter's value read back after execution, and puts
    /// the new ID into the out argument. COUNTRY_NO, NAME2 and NATIONALITY2 may be null and go in
    /// as NULL; the other strings are sent exactly as given.
    /// </summary>
    public string Insert( 
				int?  COUNTRY_NO,
				string  CODE,
				string  NAME,
				string  NAME2,
				string  NATIONALITY,
				string  NATIONALITY2,
				int  PHONE_CODE,
				string  CRG_CUR_CODE,
            out  int?  ID)
    {
	
		_conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_INSERT";
                    
                    _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO",
                        OracleDbType.Decimal);
                    _COUNTRY_NO.Direction = ParameterDirection.Input;
                    _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object) COUNTRY_NO.Value : (object) DBNull.Value;

                    _ID = _cmdCommand.Parameters.Add("P_ID",
                        OracleDbType.Decimal);
                    _ID.Direction = ParameterDirection.Output;
                    // Starting value only; after execution the procedure's output value replaces
                    // it and is read from _ID.
                    _ID.Value = 0;

                    _CODE = _cmdCommand.Parameters.Add("P_CODE",
                        OracleDbType.Varchar2);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME",
                        OracleDbType.Varchar2);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2",
                        OracleDbType.Varchar2);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = NAME2 == null ? (object) DBNull.Value : (object) NAME2;

                    _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY",
                        OracleDbType.Varchar2);
                    _NATIONALITY.Direction = ParameterDirection.Input;
                    _NATIONALITY.Value = NATIONALITY;

                    _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2",
                        OracleDbType.Varchar2);
                    _NATIONALITY2.Direction = ParameterDirection.Input;
                    _NATIONALITY2.Value = NATIONALITY2 == null ? (object) DBNull.Value : (object) NATIONALITY2;

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE",
                        OracleDbType.Decimal);
                    _PHONE_CODE.Direction = ParameterDirection.Input;
                    // PHONE_CODE is a non-nullable int, so a number is always sent and NULL cannot
                    // be passed for it.
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE",
                        OracleDbType.Varchar2);
                    _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                    _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    _cmdCommand.ExecuteNonQuery();
                    string strCode;
                    // P_CODE is an input parameter, so this is the CODE value the caller passed
                    // in, returned as text.
                    strCode = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                    // The output arrives as an Oracle decimal and is converted through its text
                    // form into an int. For example, an output of 57 becomes "57" and then 57.
                    ID =  Convert.ToInt32(_ID.Value.ToString());
                    _conConnection.Close();
                    return strCode;
                }
            }
        }
		catch (Exception ex)
		{
            _conConnection.Close();
            _cmdCommand.Dispose();
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
        }
    }

    /// <summary>
    /// Looks up one row by CODE and writes its columns into the ref arguments. Only CODE is sent to
    /// the procedure. When the cursor has no rows, every argument keeps the value the caller
    /// passed; when it has several, only the first is used.
    /// </summary>
    public void Load( 
			ref	int?  COUNTRY_NO,
			ref	string  CODE,
			ref	string  NAME,
			ref	string  NAME2,
			ref	string  NATIONALITY,
			ref	string  NATIONALITY2,
			ref	int  PHONE_CODE,
			ref	string  CRG_CUR_CODE,
			ref	int?  ID)
    {
	
        _conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_Load";
                    
                    _CODE = _cmdCommand.Parameters.Add("P_CODE",
                        OracleDbType.Varchar2);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;


                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // With CloseConnection, closing the reader also closes the connection.
                    // ExecuteReader needs an open connection, so ProcessConnection must leave it
                    // open.
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // HasRows guards the single Read, so an empty result skips all assignments
                    // instead of failing on a missing row.
                    if (_dtrDataReader.HasRows)
                    {
                        _dtrDataReader.Read();
                        // For the int? arguments, DBNull maps to null. The same pattern applies to
                        // ID below.
                        if (_dtrDataReader["COUNTRY_NO"] != DBNull.Value)
                            COUNTRY_NO = Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]);
                        else
                            COUNTRY_NO = null;
                        // Convert.ToString turns DBNull into an empty string, so a NULL CODE,
                        // NAME, NATIONALITY or CRG_CUR_CODE comes back as "".
                        CODE = Convert.ToString(_dtrDataReader["CODE"]);
                        NAME = Convert.ToString(_dtrDataReader["NAME"]);
                        // NAME2 and NATIONALITY2 check for DBNull explicitly and use "" in that
                        // case. For example, a NULL NAME2 column yields "" rather than null.
                        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string) _dtrDataReader["NAME2"] : "";
                        NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                        NATIONALITY2 = _dtrDataReader["NATIONALITY2"] != DBNull.Value ? (string)_dtrDataReader["NATIONALITY2"] : "";
                        // This line has no DBNull branch, so the code relies on PHONE_CODE holding
                        // a number in the returned row.
                        PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                        CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                        if (_dtrDataReader["ID"] != DBNull.Value)
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                        else
                            ID = null;
                    }
                    // Closing the reader also closes the connection because of CloseConnection.
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
        }
		catch (Exception ex)
		{
            _conConnection.Close();
            _cmdCommand.Dispose();
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
        }
	}

    /// <summary>
    /// Returns an open reader over the procedure's cursor without reading any rows. The caller owns
    /// the reader and must close it. Because of CommandBehavior.CloseConnection, that close also
    /// releases the connection, which otherwise stays open after this method returns.
    /// </summary>
    public OracleDataReader LoadAll()
    {
        try
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_Load_All";

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            return _dtrDataReader;
        }
        catch (Exception ex)
        {
            // Cleans up the connection and command only if the connection got opened. Any reader
            // still held in the field is closed as well.
            if (_conConnection.State == ConnectionState.Open)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
            }
            if (_dtrDataReader != null)
            {
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            // Unlike the other methods, this path writes no error log; the new exception carries
            // only ex.Message and ex.InnerException.
            throw new Exception(ex.Message, ex.InnerException);
        }
    }

    /// <summary>
    /// Reads columns the same way as Load, but chooses the row by ID. ID must have a value:
    /// ID.Value on null throws InvalidOperationException inside the try, so it reaches the caller
    /// wrapped like a database error. On a match, ID is overwritten with the row's ID column.
    /// </summary>
    public void LoadByID( 
			ref	int?  COUNTRY_NO,
			ref	string  CODE,
			ref	string  NAME,
			ref	string  NAME2,
			ref	string  NATIONALITY,
			ref	string  NATIONALITY2,
			ref	int  PHONE_CODE,
			ref	string  CRG_CUR_CODE,
			ref int? ID)
    {
	
		_conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_LOAD_BY_ID";
                    
                    // The _CODE field is reused here to hold the numeric P_ID parameter.
                    _CODE = _cmdCommand.Parameters.Add("P_ID",
                        OracleDbType.Decimal);
                    _CODE.Direction = ParameterDirection.Input;
                    // The int is sent as a Decimal parameter; for example, ID 12 is bound as P_ID
                    // = 12.
                    _CODE.Value = ID.Value;

                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;


                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    if (_dtrDataReader.HasRows)
                    {
                        _dtrDataReader.Read();
                        if (_dtrDataReader["COUNTRY_NO"] != DBNull.Value)
                            COUNTRY_NO = Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]);
                        else
                            COUNTRY_NO = null;
                        CODE = Convert.ToString(_dtrDataReader["CODE"]);
                        NAME = Convert.ToString(_dtrDataReader["NAME"]);
                        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string) _dtrDataReader["NAME2"] : "";
                        NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                        NATIONALITY2 = _dtrDataReader["NATIONALITY2"] != DBNull.Value ? (string)_dtrDataReader["NATIONALITY2"] : "";
                        PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                        CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                        if (_dtrDataReader["ID"] != DBNull.Value)
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                        else
                            ID = null;
                    }
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
        }
		catch (Exception ex)
		{
            _conConnection.Close();
            _cmdCommand.Dispose();
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
        }
	}

    /// <summary>
    /// Sends every column, including CODE and COUNTRY_NO, to the update procedure, which decides
    /// which row changes. Nothing is read back.
    /// </summary>
    public void Update( 
				int?  COUNTRY_NO,
				string  CODE,
				string  NAME,
				string  NAME2,
				string  NATIONALITY,
				string  NATIONALITY2,
				int  PHONE_CODE,
				string  CRG_CUR_CODE)
    {
	
		_conConnection = new OracleConnection();
		_cmdCommand = new OracleCommand();

		try
		{
            using (_conConnection)
            {
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_Update";

                    _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO",
                        OracleDbType.Decimal);
                    _COUNTRY_NO.Direction = ParameterDirection.Input;
                    // A null COUNTRY_NO is sent as NULL, as in Insert.
                    _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object)COUNTRY_NO.Value : (object)DBNull.Value;

                    _CODE = _cmdCommand.Parameters.Add("P_CODE",
                        OracleDbType.Varchar2);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME",
                        OracleDbType.Varchar2);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2",
                        OracleDbType.Varchar2);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = NAME2 == null ? (object)DBNull.Value : (object)NAME2;

                    _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY",
                        OracleDbType.Varchar2);
                    _NATIONALITY.Direction = ParameterDirection.Input;
                    _NATIONALITY.Value = NATIONALITY;

                    _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2",
                        OracleDbType.Varchar2);
                    _NATIONALITY2.Direction = ParameterDirection.Input;
                    _NATIONALITY2.Value = NATIONALITY2 == null ? (object)DBNull.Value : (object)NATIONALITY2;

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE",
                        OracleDbType.Decimal);
                    _PHONE_CODE.Direction = ParameterDirection.Input;
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE",
                        OracleDbType.Varchar2);
                    _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                    _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // No output is read; success means only that no exception was thrown.
                    _cmdCommand.ExecuteNonQuery();
                    _conConnection.Close();
                }
            }
        }
		catch (Exception ex)
		{
            _conConnection.Close();
            _cmdCommand.Dispose();
            throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
     }
}

/// <summary>
/// Takes the same parameters as Update plus P_ID. ID.Value requires a non-null ID; a null ID fails
/// as in LoadByID, before the procedure runs.
/// </summary>
public void UpdateByID(
            int? COUNTRY_NO,
            string CODE,
            string NAME,
            string NAME2,
            string NATIONALITY,
            string NATIONALITY2,
            int PHONE_CODE,
            string CRG_CUR_CODE,
            int? ID)
{

    _conConnection = new OracleConnection();
    _cmdCommand = new OracleCommand();

    try
    {
        using (_conConnection)
        {
            using (_cmdCommand)
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COUNTRIES_UPDATE_BY_ID";

                _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO",
                    OracleDbType.Decimal);
                _COUNTRY_NO.Direction = ParameterDirection.Input;
                _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object)COUNTRY_NO.Value : (object)DBNull.Value;

                _CODE = _cmdCommand.Parameters.Add("P_CODE",
                    OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _NAME = _cmdCommand.Parameters.Add("P_NAME",
                    OracleDbType.Varchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = NAME;

                _NAME2 = _cmdCommand.Parameters.Add("P_NAME2",
                    OracleDbType.Varchar2);
                _NAME2.Direction = ParameterDirection.Input;
                _NAME2.Value = NAME2 == null ? (object)DBNull.Value : (object)NAME2;

                _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY",
                    OracleDbType.Varchar2);
                _NATIONALITY.Direction = ParameterDirection.Input;
                _NATIONALITY.Value = NATIONALITY;

                _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2",
                    OracleDbType.Varchar2);
                _NATIONALITY2.Direction = ParameterDirection.Input;
                _NATIONALITY2.Value = NATIONALITY2 == null ? (object)DBNull.Value : (object)NATIONALITY2;

                _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE",
                    OracleDbType.Decimal);
                _PHONE_CODE.Direction = ParameterDirection.Input;
                _PHONE_CODE.Value = PHONE_CODE;

                _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE",
                    OracleDbType.Varchar2);
                _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                _ID = _cmdCommand.Parameters.Add("P_ID",
                    OracleDbType.Decimal);
                _ID.Direction = ParameterDirection.Input;
                // The row key is sent as an input Decimal alongside the column values. All nine
                // parameters are bound by name.
                _ID.Value = ID.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
        }
    }
    catch (Exception ex)
    {
        _conConnection.Close();
        _cmdCommand.Dispose();
        throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
    }
}
}
}
