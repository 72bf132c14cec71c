/*
 * Calls Oracle stored procedures to insert, list, update and delete to-do items for a user and
 * application, using one connection per call. Each public method puts a new connection and command
 * into the shared fields and binds every argument as a named parameter. It then passes the
 * connection to UtilitiesDAL.ProcessConnection, executes, and closes and disposes. Each call
 * overwrites the connection, command and parameter fields, so one instance should serve one call
 * at a time. Insert and Delete return the procedure's P_ERROR_MSG text through a ref string, and
 * failures are rethrown as a plain Exception.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Data;
using System.Data.Common;



using CoreComponents.Securities.BLL;
using System.Data.SqlClient;
using JalvoTro.DAL;
using Oracle.DataAccess.Client;
using System.DirectoryServices;

namespace CoreComponents.Securities.DAL
{
  internal class TO_DO_LIST_DAL
  {

    /// <summary>
    /// Initialized once per instance from UtilitiesDAL.OracleConnectionString and copied onto every
    /// new connection the methods create.
    /// </summary>
    private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
    private OracleConnection _conConnection;
    private OracleCommand _cmdCommand;
    private OracleDataReader _dtrDataReader;
    private OracleDataAdapter _dataAdapter;


    /// <summary>
    /// Each method adds the parameters it needs to a new command, so these fields only refer to the
    /// parameters of the most recent call and carry nothing from one call to the next.
    /// </summary>
    private OracleParameter P_ID;

    private OracleParameter P_USERNAME;
    private OracleParameter P_DESCRIPTION;
    private OracleParameter P_START_DATE;
    private OracleParameter P_END_DATE;
    private OracleParameter P_PRIORITY;
    private OracleParameter P_DURATION;
    private OracleParameter P_ITEM_ORDER;
    private OracleParameter P_STATUS;
    private OracleParameter P_STATUS_DATE;
    private OracleParameter P_NOTES;
    private OracleParameter P_CAM_APP_ID;
    private OracleParameter P_PARENT_ITEM_ID;
    private OracleParameter P_CREATED_BY;
    private OracleParameter P_CREATION_DATE;
    private OracleParameter P_MODIFIED_BY;
    private OracleParameter P_MODIFICATION_DATE;

    /// <summary>
    /// Bound under the name P_ERROR_MSG, not the field's name; the results are read back by that
    /// bound name after execution.
    /// </summary>
    private OracleParameter P_ERR_MSG;


    /// <summary>
    /// Inserts one item and returns the key the procedure writes back into P_ID, with the
    /// procedure's message in strMSG. CREATED_BY comes from the caller, and no creation or
    /// modification date is sent from here.
    /// </summary>
    public int ToDoInsert(string USERNAME, string DESCRIPTION, DateTime? START_DATE, DateTime? END_DATE, int PRIORITY,DateTime? DURATION,int? ITEM_ORDER, int STATUS, DateTime STATUS_DATE, string NOTES, int CAM_APP_ID, int? PARENT_ITEM_ID,
     string CREATED_BY, ref string strMSG)
    {

      try
      {
        _conConnection = new OracleConnection();
        _cmdCommand = new OracleCommand();

        _conConnection.ConnectionString = _ConnectionString;
        _cmdCommand.Connection = _conConnection;
        _cmdCommand.CommandType = CommandType.StoredProcedure;
        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_TO_DO_LIST_INSERT";

        // InputOutput with no starting value so the procedure can fill in the generated key, which
        // is read back after ExecuteNonQuery.
        P_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
        P_ID.Direction = ParameterDirection.InputOutput;
        P_ID.Value = null;




        P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
        P_USERNAME.Direction = ParameterDirection.Input;
        P_USERNAME.Value = USERNAME;

        P_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
        P_DESCRIPTION.Direction = ParameterDirection.Input;
        P_DESCRIPTION.Value = DESCRIPTION;

        P_START_DATE = _cmdCommand.Parameters.Add("P_START_DATE", OracleDbType.TimeStamp);
        P_START_DATE.Direction = ParameterDirection.Input;
        P_START_DATE.Value = START_DATE;

        P_END_DATE = _cmdCommand.Parameters.Add("P_END_DATE", OracleDbType.TimeStamp);
        P_END_DATE.Direction = ParameterDirection.Input;
        P_END_DATE.Value = END_DATE;


        P_PRIORITY = _cmdCommand.Parameters.Add("P_PRIORITY", OracleDbType.Decimal);
        P_PRIORITY.Direction = ParameterDirection.Input;
        P_PRIORITY.Value = PRIORITY;

        // DURATION travels as a timestamp rather than a number, the same as in LoadAll and Update.
        P_DURATION = _cmdCommand.Parameters.Add("P_DURATION", OracleDbType.TimeStamp);
        P_DURATION.Direction = ParameterDirection.Input;
        P_DURATION.Value = DURATION;

        P_ITEM_ORDER = _cmdCommand.Parameters.Add("P_ITEM_ORDER", OracleDbType.Int32);
        P_ITEM_ORDER.Direction = ParameterDirection.Input;
        P_ITEM_ORDER.Value = ITEM_ORDER;


        P_STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int16);
        P_STATUS.Direction = ParameterDirection.Input;
        P_STATUS.Value = STATUS;


        P_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.TimeStamp);
        P_STATUS_DATE.Direction = ParameterDirection.Input;
        P_STATUS_DATE.Value = STATUS_DATE;

        P_NOTES = _cmdCommand.Parameters.Add("P_NOTES", OracleDbType.Varchar2);
        P_NOTES.Direction = ParameterDirection.Input;
        P_NOTES.Value = NOTES;


        P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Decimal);
        P_CAM_APP_ID.Direction = ParameterDirection.Input;
        P_CAM_APP_ID.Value = CAM_APP_ID;

        P_PARENT_ITEM_ID = _cmdCommand.Parameters.Add("P_PARENT_ITEM_ID", OracleDbType.Decimal);
        P_PARENT_ITEM_ID.Direction = ParameterDirection.Input;
        P_PARENT_ITEM_ID.Value = PARENT_ITEM_ID;

        P_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
        P_CREATED_BY.Direction = ParameterDirection.Input;
        P_CREATED_BY.Value = CREATED_BY;

        // Output-only and capped at 200 characters for this procedure; Delete allows 4000.
        P_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
        P_ERR_MSG.Direction = ParameterDirection.Output;
        P_ERR_MSG.Size = 200;
        P_ERR_MSG.Value = null;

        // The command executes only after the connection has been handed to
        // UtilitiesDAL.ProcessConnection.
        UtilitiesDAL.ProcessConnection(_conConnection);
        _cmdCommand.ExecuteNonQuery();
        // The key is read as text and then parsed; for example, a returned 42 becomes "42" and
        // then 42. Any text that is not a whole number within Int32 range makes Convert throw, and
        // the catch block runs.
        int ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
        // strMSG is assigned on every successful run, whatever the procedure put there, so callers
        // have to inspect its content themselves.
        strMSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

        // Cleanup on success happens here. A failure leaves the connection to the catch block,
        // which closes it.
        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();
        return ID;


      }
      catch (Exception ex)
      {
        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();

        // The string returned by LogLibrary.WriteErrorLog becomes the new exception's message, and
        // the caught exception is not attached to it.
        throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
      }
    }

    public void LoadAll(string USERNAME, int CAM_APP_ID, ref List<TO_DO_LIST> todoList)
    {

      try
      {
        // A new connection, command and adapter replace whatever an earlier call left in the
        // fields.
        _conConnection = new OracleConnection();
        _cmdCommand = new OracleCommand();
        _dataAdapter = new OracleDataAdapter();
        _conConnection.ConnectionString = _ConnectionString;
        _cmdCommand.Connection = _conConnection;
        _cmdCommand.CommandType = CommandType.StoredProcedure;
        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_TO_DO_LIST_LOAD_ALL";

        P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
        P_USERNAME.Direction = ParameterDirection.Input;
        P_USERNAME.Value = USERNAME;

        P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Decimal);
        P_CAM_APP_ID.Direction = ParameterDirection.Input;
        P_CAM_APP_ID.Value = CAM_APP_ID;


        UtilitiesDAL.ProcessConnection(_conConnection);
        // CloseConnection ties the connection to the reader, so closing the reader also closes the
        // connection.
        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

        while (_dtrDataReader.Read())
        {
          // Database nulls are mapped per field. START_DATE, END_DATE, DURATION,
          // MODIFICATION_DATE, ITEM_ORDER and PARENT_ITEM_ID become null, and NOTES and
          // MODIFIED_BY become empty strings. USERNAME, DESCRIPTION and CREATED_BY also become
          // empty through ToString. ID, PRIORITY, STATUS, CAM_APP_ID, STATUS_DATE and
          // CREATION_DATE are converted directly, so a null in any of them throws and stops the
          // load, leaving the rows already added in the list.
          todoList.Add(new TO_DO_LIST
          {

            ID = Convert.ToInt32(_dtrDataReader["ID"]),
            USERNAME = _dtrDataReader["USERNAME"].ToString(),
            DESCRIPTION = _dtrDataReader["DESCRIPTION"].ToString(),
            START_DATE = _dtrDataReader["START_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["START_DATE"]),
            
               END_DATE= _dtrDataReader["END_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["END_DATE"]),
       
                PRIORITY=Convert.ToInt32(_dtrDataReader["PRIORITY"]),
             

                 DURATION=_dtrDataReader["DURATION"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["DURATION"]),
            
           ITEM_ORDER=_dtrDataReader["ITEM_ORDER"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["ITEM_ORDER"]),
              STATUS=Convert.ToInt32(_dtrDataReader["STATUS"]),
            STATUS_DATE=Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]),
              NOTES=_dtrDataReader["NOTES"]  != DBNull.Value? (string)_dtrDataReader["NOTES"]:"",
           CAM_APP_ID=Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]),
          
                PARENT_ITEM_ID=_dtrDataReader["PARENT_ITEM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["PARENT_ITEM_ID"]),
            
               CREATED_BY=_dtrDataReader["CREATED_BY"].ToString(),
              CREATION_DATE=Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]),
               MODIFIED_BY=_dtrDataReader["MODIFIED_BY"]  != DBNull.Value? (string)_dtrDataReader["MODIFIED_BY"]:"",
            
                   MODIFICATION_DATE=_dtrDataReader["MODIFICATION_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["MODIFICATION_DATE"]),

          });



        }
        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();
        _dtrDataReader.Close();
        _dtrDataReader.Dispose();
      }
      catch (Exception ex)
      {
        // The connection and command are disposed here only while the connection is still open;
        // the reader is closed separately when the field holds one.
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
        // Unlike the other methods, this error does not go through LogLibrary; the new exception
        // keeps the message and the inner exception of the caught one.
        throw new Exception(ex.Message, ex.InnerException);
      }


    }


    /// <summary>
    /// Rewrites the existing item identified by ID with all the given values. MODIFIED_BY and
    /// MODIFICATION_DATE come from the caller, and the creation fields are not sent. Nothing is
    /// returned, so success is known only by the absence of an exception.
    /// </summary>
    public void Update(int ID, string USERNAME, string DESCRIPTION, DateTime? START_DATE, DateTime? END_DATE, int PRIORITY, DateTime? DURATION, 
      int? ITEM_ORDER, int STATUS, DateTime STATUS_DATE, string NOTES, int CAM_APP_ID, int? PARENT_ITEM_ID, string MODIFIED_BY, DateTime? MODIFICATION_DATE)
    {
      try
      {
        _conConnection = new OracleConnection();
        _cmdCommand = new OracleCommand();

        _conConnection.ConnectionString = _ConnectionString;
        _cmdCommand.Connection = _conConnection;
        _cmdCommand.CommandType = CommandType.StoredProcedure;
        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_TO_DO_LIST_UPDATE";

        // Input only here, unlike on insert, because the key already exists and selects the row to
        // change.
        P_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
        P_ID.Direction = ParameterDirection.Input;
        P_ID.Value = ID;




        P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
        P_USERNAME.Direction = ParameterDirection.Input;
        P_USERNAME.Value = USERNAME;

        P_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
        P_DESCRIPTION.Direction = ParameterDirection.Input;
        P_DESCRIPTION.Value = DESCRIPTION;

        // START_DATE and END_DATE go in as TimeStamp, as on insert.
        P_START_DATE = _cmdCommand.Parameters.Add("P_START_DATE", OracleDbType.TimeStamp);
        P_START_DATE.Direction = ParameterDirection.Input;
        P_START_DATE.Value = START_DATE;

        P_END_DATE = _cmdCommand.Parameters.Add("P_END_DATE", OracleDbType.TimeStamp);
        P_END_DATE.Direction = ParameterDirection.Input;
        P_END_DATE.Value = END_DATE;


        P_PRIORITY = _cmdCommand.Parameters.Add("P_PRIORITY", OracleDbType.Decimal);
        P_PRIORITY.Direction = ParameterDirection.Input;
        P_PRIORITY.Value = PRIORITY;

        P_DURATION = _cmdCommand.Parameters.Add("P_DURATION", OracleDbType.TimeStamp);
        P_DURATION.Direction = ParameterDirection.Input;
        P_DURATION.Value = DURATION;

        P_ITEM_ORDER = _cmdCommand.Parameters.Add("P_ITEM_ORDER", OracleDbType.Int32);
        P_ITEM_ORDER.Direction = ParameterDirection.Input;
        P_ITEM_ORDER.Value = ITEM_ORDER;


        P_STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int16);
        P_STATUS.Direction = ParameterDirection.Input;
        P_STATUS.Value = STATUS;


        P_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.TimeStamp);
        P_STATUS_DATE.Direction = ParameterDirection.Input;
        P_STATUS_DATE.Value = STATUS_DATE;

        P_NOTES = _cmdCommand.Parameters.Add("P_NOTES", OracleDbType.Varchar2);
        P_NOTES.Direction = ParameterDirection.Input;
        P_NOTES.Value = NOTES;


        P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Decimal);
        P_CAM_APP_ID.Direction = ParameterDirection.Input;
        P_CAM_APP_ID.Value = CAM_APP_ID;

        P_PARENT_ITEM_ID = _cmdCommand.Parameters.Add("P_PARENT_ITEM_ID", OracleDbType.Varchar2);
        P_PARENT_ITEM_ID.Direction = ParameterDirection.Input;
        P_PARENT_ITEM_ID.Value = PARENT_ITEM_ID;



        P_MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
        P_MODIFIED_BY.Direction = ParameterDirection.Input;
        P_MODIFIED_BY.Value = MODIFIED_BY;

        // The modification timestamp is whatever the caller passes, null included; it is not set
        // from the clock here.
        P_MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.TimeStamp);
        P_MODIFICATION_DATE.Direction = ParameterDirection.Input;
        P_MODIFICATION_DATE.Value = MODIFICATION_DATE;


        UtilitiesDAL.ProcessConnection(_conConnection);
        _cmdCommand.ExecuteNonQuery();
        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();
      }
      catch (Exception ex)
      {

        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();
        // The logged message becomes the new exception's message, and the inner exception of the
        // caught one, not the caught exception itself, is attached.
        throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);


      }
    }

    #region - Delete -

    /// <summary>
    /// Removes the item with the given ID and returns the procedure's message through strMsg.
    /// </summary>
    public void Delete(int ID,ref string strMsg)
    {
      try
      {
        _conConnection = new OracleConnection();
        _cmdCommand = new OracleCommand();

        _conConnection.ConnectionString = _ConnectionString;
        _cmdCommand.Connection = _conConnection;
        _cmdCommand.CommandType = CommandType.StoredProcedure;
        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_TO_DO_LIST_DELETE";

        P_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
        P_ID.Direction = ParameterDirection.Input;
        P_ID.Value = ID;

        P_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
        P_ERR_MSG.Direction = ParameterDirection.Output;
        // Sized to 4000 characters, larger than the 200 used on insert.
        P_ERR_MSG.Size = 4000;
        P_ERR_MSG.Value = null;


        UtilitiesDAL.ProcessConnection(_conConnection);
        _cmdCommand.ExecuteNonQuery();
        // strMsg is set only when execution succeeds; on failure it keeps the value the caller
        // passed in.
        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
        _conConnection.Close();
        _conConnection.Dispose();
        _cmdCommand.Dispose();



      }
      catch (Exception ex)
      {

        // Closes the connection and disposes the command, then logs and rethrows in the same way
        // as Update.
        _conConnection.Close();
        _cmdCommand.Dispose();
        throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);

      }
    }

    #endregion

  }
}
