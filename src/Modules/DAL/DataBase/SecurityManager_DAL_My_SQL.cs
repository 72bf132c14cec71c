/*
 * Wraps MySQL stored procedures that read and maintain form, control, action, domain-value and
 * control-order security records, with each public method making exactly one procedure call on a
 * fresh connection. Every method follows the same path: it creates a connection and a command,
 * marks the command as a stored procedure, adds any named inputs plus the P_ERROR_CODE and
 * P_ERROR_MSG outputs, calls UtilitiesDAL.ProcessConnection, and then either fills a DataSet or
 * runs ExecuteNonQuery. Afterwards P_ERROR_MSG is read, and any text other than empty or the
 * literal "null" is thrown. Every exception is logged through LogLibrary.WriteErrorLog and
 * rethrown as a new Exception.
 */
using System;
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using System.Data;


namespace Modules.DAL.DataBase
{
    /// <summary>
    /// A call either returns its whole result or throws. A procedure-reported error and a driver
    /// error look the same to the caller, because both arrive as a plain System.Exception after
    /// logging. The connection, command, adapter and parameter fields are reassigned by every
    /// method, so after a call they hold only that call's objects, and those objects are already
    /// disposed.
    /// </summary>
    public class SecurityManager_DAL_My_SQL
    {
        /// <summary>
        /// Replaced by a new MySqlConnection at the start of every method and disposed by that
        /// method's using block. Between calls it therefore refers to a disposed connection and
        /// must not be reused directly.
        /// </summary>
        MySqlConnection _conConnection;
        /// <summary>
        /// Like the connection field, this is rebuilt per call. Parameters added to it never carry
        /// over, because each method starts from an empty parameter collection on a new command.
        /// </summary>
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Only the DataSet-returning methods and CheckPageAccessForUser create and dispose an
        /// adapter. The insert, update, delete and reset methods leave this field as it was.
        /// </summary>
        MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// A field initializer, so the static connection string is read once when the instance is
        /// constructed. Every later call on this instance opens connections with that captured
        /// value.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Parameter handles, each overwritten whenever a method adds a parameter in that role, and
        /// used only while the current command is being built. The same field is bound under
        /// different names by different methods. For example, _CAM_FRM_CODE is used for P_FRM_CODE,
        /// P_CAM_FRM_CODE or P_CAM_FORM_CODE, and _CSR_GRP_ID for P_CSR_GRP_ID or P_GROUP_ID.
        /// </summary>
        MySqlParameter _URL, _SORTING_ORDER, _SYSTEM_MNU_ID, _ERR_CODE, _ERR_MSG, _CAM_FRM_CODE, _ID, _CONTROL_ID, _NAME, _NAME2, _CONTROL_TYPE, _IS_PRINT_CONTROL, _LIST_ITEM_VALUE, _PARENT_CONTROL, _COUNT, _USERNAME, _CRG_COM_ID, _CAM_APP_ID, _MODIFIED_BY, _MODIFICATION_DATE,
              _CSR_GRP_ID, _CSR_CONTROL_ID, _CAM_DOM_ID, _NOT_ALLOWED_VALUE, _ACTION_TYPE, _OVERRIDE_BUSINESS_VISIBILTY, _CREATED_BY, _CREATION_DATE, _CAM_SMU_ID, _CONTAINER_CODE;

        /// <summary>
        /// Looks up form data for a URL and user name through IDPKG_SCAN_CONTROLS_GET_FORMS_BY_URL
        /// and returns every result set the procedure produces. Both arguments are sent unchanged
        /// as text inputs; no trimming or case handling happens here.
        /// </summary>
        public DataSet GetFormByURL(string URL, string UserName)
        {
            DataSet ds = new DataSet();

            // These objects are created before the try. A failure while constructing them would
            // escape without being logged or wrapped, while anything that fails later goes through
            // the catch.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                // The using statements capture the objects now held in the fields. Disposing the
                // connection closes it even when Fill, the error check or disposal of an inner
                // object throws, and the try around them catches that too.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_FORMS_BY_URL";

                            _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                            _URL.Direction = ParameterDirection.Input;
                            _URL.Value = URL;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = UserName;


                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            // P_ERROR_MSG is how the procedure reports a failure without raising a
                            // MySQL error. Its text is read back after execution and turned into
                            // an exception, so a procedure can fail this call even when the SQL
                            // itself ran.
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            // Called only after the command is fully built. Fill opens a closed
                            // connection itself and returns it to its earlier state, so the
                            // DataSet methods work whichever state ProcessConnection leaves the
                            // connection in.
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill adds one DataTable per result set, named by the adapter
                            // defaults Table, Table1, Table2 and so on. Callers must index tables
                            // by these names or by position, since the procedure's own result
                            // names are not used.
                            _dataAdapter.Fill(ds);

                            // Output parameter values are only set once the result sets have been
                            // read, so this read must stay after Fill. A database NULL comes back
                            // as DBNull, whose ToString is an empty string, which the check below
                            // treats as success.
                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                           

                            // Success means empty text or the literal string "null". For example,
                            // "" and "null" both return the DataSet, while "Form not found" is
                            // thrown.
                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                // Thrown inside the try, so it is caught just below and wrapped
                                // again. The caller never sees this exception object directly,
                                // only the one built from the log call's result.
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            // Returning from inside the nested using blocks still disposes the
                            // adapter, then the command, then the connection, before the DataSet
                            // reaches the caller. The DataSet is disconnected and stays usable
                            // after that.
                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Every failure reaches the caller as a plain System.Exception, whether it came
                // from MySQL, from the procedure's message, from int parsing or from disposal. Its
                // message is whatever WriteErrorLog returns, and no InnerException is attached. A
                // caller catching MySqlException will therefore never match an exception thrown
                // from this class.
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Same flow as GetFormByURL, but IDPKG_SCAN_CONTROLS_GET_CSR_PREFERENCES receives no
        /// inputs at all, so repeated calls differ only by what the database holds at the time. The
        /// two error outputs make up its whole parameter list.
        /// </summary>
        public DataSet GetPreferences()
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_CSR_PREFERENCES";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            // No caller value takes part in this call. A failure here points at
                            // the connection, the procedure or its output, never at arguments.
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            // If Fill succeeded but an error message also came back, the rows
                            // already read are discarded with the DataSet. The caller gets only
                            // the exception.
                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Resolves form code data for a menu ID within one application through
        /// IDPKG_SCAN_CONTROLS_GET_FORM_CODE_BY_SYSTEM_ID. ID is nullable and is assigned to the
        /// parameter as given, without conversion or a DBNull substitution.
        /// </summary>
        public DataSet GetFormByMenuID(int? ID, int appID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_FORM_CODE_BY_SYSTEM_ID";

                            _SYSTEM_MNU_ID = _cmdCommand.Parameters.Add("P_SYSTEM_MNU_ID", MySqlDbType.VarChar);
                            _SYSTEM_MNU_ID.Direction = ParameterDirection.Input;
                            // The int? is stored as the parameter value directly. A caller passing
                            // null does not go through any DBNull mapping of the kind
                            // InsertControls applies to its parent ID.
                            _SYSTEM_MNU_ID.Value = ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            // appID restricts the lookup to one application, the same P_CAM_APP_ID
                            // input that CheckPageAccessForUser and GetDomainValuesByIdNew send.
                            _CAM_APP_ID.Value = appID;


                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }




        /// <summary>
        /// Returns the controls and actions of form FRM_CODE for USERNAME in company CRG_COM_ID
        /// through IDPKG_SCAN_CONTROLS_GET_FORM_ACTIONS_CONTROLS. Unlike CheckPageAccessForUser and
        /// GetFormControlsByFormCode, this method sends the form code under the name P_FRM_CODE.
        /// </summary>
        public DataSet GetControlsActionsInFormByUsername(string FRM_CODE, string USERNAME, int CRG_COM_ID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_FORM_ACTIONS_CONTROLS";

                            // The form code goes under P_FRM_CODE, not P_CAM_FRM_CODE. Renaming it
                            // to match the other methods would change which procedure parameter
                            // receives it.
                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_FRM_CODE", MySqlDbType.VarChar);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FRM_CODE;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The three inputs scope the result to one form, one user and one
                            // company; if any of them changes, the DataSet describes a different
                            // set of rows.
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Takes a control ID plus user and company and returns the output of
        /// IDPKG_SCAN_CONTROLS_GET_ALL_CONTROLS. Here ID is sent as P_CONTROL_ID, whereas
        /// GetControlsById sends an argument of the same shape as P_ID to a different procedure.
        /// </summary>
        public DataSet GetAllByControlId(int ID, string USERNAME, int CompanyID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_ALL_CONTROLS";

                            // The method argument is named ID, but the procedure receives it as
                            // P_CONTROL_ID.
                            _ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;


                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Same three inputs and signature as GetAllByControlId, but it calls
        /// IDPKG_SECURITY_LOG_GET_FORM_CONTROL_BY_ID and names the ID parameter P_ID. The two
        /// methods are not interchangeable even though a caller could swap them without a compile
        /// error.
        /// </summary>
        public DataSet GetControlsById(int ID, string USERNAME, int CompanyID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_FORM_CONTROL_BY_ID";

                            // Sent as P_ID, the name this procedure expects for the record key.
                            _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;


                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }




        /// <summary>
        /// Fetches domain values through IDPKG_SECURITY_LOG_GET_DOMAIN_VALUES using two separate
        /// identifiers: ID goes to P_ID and ControlID to P_CONTROL_ID, together with the
        /// application, user and company. Passing the two IDs in the wrong order still compiles,
        /// since both are int, but sends each value under the other parameter's name.
        /// </summary>
        public DataSet GetDomainValuesByIdNew(int ID, int ControlID, string USERNAME, int CompanyID, int appID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_DOMAIN_VALUES";

                            _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                            _CONTROL_ID.Direction = ParameterDirection.Input;
                            _CONTROL_ID.Value = ControlID;

                            // The parameters are added in a different order from the method's
                            // argument list: the application ID comes before the user and the
                            // company.
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = appID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // As in the other read methods, a non-empty error message after this
                            // Fill discards whatever domain values were returned.
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Answers an access question with a number rather than a DataSet:
        /// IDPKG_SCAN_CONTROLS_GET_ACCESSIBLE_FORMS writes a count into P_COUNT, and that count is
        /// returned as is. This method draws no conclusion from it; callers decide what a count of
        /// zero or more means for access.
        /// </summary>
        public int CheckPageAccessForUser(string CAM_FRM_CODE, string USERNAME, int CRG_COM_ID, int CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_ACCESSIBLE_FORMS";

                            // The form code is sent as P_CAM_FRM_CODE for this procedure, the same
                            // name GetFormControlsByFormCode uses.
                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                            // An output placed among the inputs. It starts as DBNull and receives
                            // the count only when the procedure sets it.
                            _COUNT = _cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                            _COUNT.Direction = ParameterDirection.Output;
                            _COUNT.Value = System.DBNull.Value;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            // Runs the procedure without reading rows. Unlike Fill,
                            // ExecuteNonQuery does not open a closed connection, so the connection
                            // must already be open here, and ProcessConnection is the only step
                            // before this that can open it.
                            _cmdCommand.ExecuteNonQuery();

                            // The error check runs before P_COUNT is read, so a reported error
                            // takes precedence over any count the procedure also set.
                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }


                            // The count goes through text and back. A returned 3 becomes "3" and
                            // then 3. If P_COUNT is left NULL, DBNull gives an empty string,
                            // int.Parse throws FormatException, and the catch wraps it like any
                            // other failure.
                            return int.Parse(_cmdCommand.Parameters["P_COUNT"].Value.ToString());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }






        /// <summary>
        /// Lists the controls registered for one form code through
        /// IDPKG_SCAN_CONTROLS_GET_FORM_CONTROLS_BY_FORM_CODE. FormCode is the only input, so no
        /// user or company filter is applied by this call.
        /// </summary>
        public DataSet GetFormControlsByFormCode(string FormCode)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_FORM_CONTROLS_BY_FORM_CODE";

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FormCode;
                           
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Registers a control on a form through IDPKG_SCAN_CONTROLS_INS_FORM_CONTROLS and returns
        /// the ID the procedure writes into P_ID. No adapter is created, because only
        /// ExecuteNonQuery and output parameters are used. The control's identifier also serves as
        /// both of its names: P_CONTROL_ID, P_NAME and P_NAME2 all receive ControlID.
        /// </summary>
        public int InsertControls(string ControlID, string FormCode, decimal ControlType, decimal ParentID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                // Two stacked using statements share one block. On exit the command is disposed
                // first, then the connection.
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_INS_FORM_CONTROLS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    // P_ID is an output declared as VarChar with size 200, so the new ID arrives
                    // as text and is converted further down.
                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.VarChar);
                    _ID.Direction = ParameterDirection.Output;
                    _ID.Size = 200;
                    _ID.Value = null;

                    _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                    _CONTROL_ID.Direction = ParameterDirection.Input;
                    _CONTROL_ID.Value = ControlID;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    // Same value as P_CONTROL_ID. For example, ControlID "txtAmount" is stored as
                    // the control ID, the name and the second name alike.
                    _NAME.Value = ControlID;


                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = ControlID;



                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = FormCode;

                    _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", MySqlDbType.Int32);
                    _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                    // The print flag and the list item value are always sent as database NULL from
                    // this method, so callers cannot set them here.
                    _IS_PRINT_CONTROL.Value = System.DBNull.Value;

                    _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", MySqlDbType.VarChar);
                    _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                    _LIST_ITEM_VALUE.Value = System.DBNull.Value;

                    _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", MySqlDbType.Int32);
                    _PARENT_CONTROL.Direction = ParameterDirection.Input;
                    // -1 marks "no parent": ParentID -1 sends NULL, and any other value, such as
                    // 15, is sent as 15. The cast to object is needed because the two branches of
                    // ?: would otherwise have no common type, decimal versus DBNull.
                    _PARENT_CONTROL.Value = ParentID != -1 ? (object)ParentID : System.DBNull.Value;

                    _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", MySqlDbType.Int32);
                    _CONTROL_TYPE.Direction = ParameterDirection.Input;
                    _CONTROL_TYPE.Value = ControlType;


                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    // Read and converted before the error check. If the procedure leaves P_ID
                    // NULL, its empty text makes Convert.ToInt32 throw FormatException first, and
                    // that exception, not the P_ERROR_MSG text, is what gets logged and wrapped. A
                    // P_ID of "57" returns 57.
                    int Result = System.Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return Result;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Reads control actions for one form, company and group through
        /// DBPKG_ON_SPOT_SECURITY_GET_CONTROLS_ACTIONS. Both company and group are inputs here, so
        /// the result covers a single group rather than a user.
        /// </summary>
        public DataSet OnSpotSecurityGetControlActionsByFrmCode(int CRG_COM_ID, int CSR_GRP_ID, string FrmCode)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_GET_CONTROLS_ACTIONS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FrmCode;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            // Both error outputs are sized 4000 here, instead of the 200 every
                            // other method uses, leaving room for longer text from this procedure.
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The group ID passes through unchanged. A group ID of 0 is sent as 0,
                            // not NULL, unlike the domain ID in the action insert and update
                            // methods.
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Returns the domain values a group is not allowed for a given control and domain, through
        /// IDPKG_SCAN_CONTROLS_GET_NOT_ALLOWED_DOMAIN_VALUES. It takes the same three inputs as
        /// OnSpotSecurityGetAllowedDomainValues and differs from it only in the procedure it calls.
        /// </summary>
        public DataSet OnSpotSecurityGetNotAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_NOT_ALLOWED_DOMAIN_VALUES";

                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;

                            // The group is sent as P_GROUP_ID here, not as P_CSR_GRP_ID as in the
                            // action methods, even though the same field holds the parameter.
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input;
                            _CAM_DOM_ID.Value = CAM_DOM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Counterpart of OnSpotSecurityGetNotAllowedDomainValues with identical inputs and names,
        /// calling IDPKG_SCAN_CONTROLS_GET_ALLOWED_DOMAIN_VALUES instead. A caller that needs both
        /// lists makes two calls, each on its own connection.
        /// </summary>
        public DataSet OnSpotSecurityGetAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_ALLOWED_DOMAIN_VALUES";

                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input;
                            _CAM_DOM_ID.Value = CAM_DOM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Each of the two domain-value lookups fills its own DataSet. The
                            // allowed and not-allowed rows are never merged by this class.
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Reads the stored control orders for a form within a company through
        /// DBPKG_ON_SPOT_SECURITY_GET_CONTROLS_ORDERS. The form code parameter is P_CAM_FORM_CODE,
        /// the spelling shared by every order method in this class.
        /// </summary>
        public DataSet OnSpotSecurityGetControlsOrder(string CAM_FORM_CODE , int CRG_COM_ID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_GET_CONTROLS_ORDERS";

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", MySqlDbType.VarChar);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = CAM_FORM_CODE;

                            _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", MySqlDbType.VarChar);
                            _CONTAINER_CODE.Direction = ParameterDirection.Input;
                            // P_CONTAINER_CODE is always sent with a null value, so no container
                            // can be chosen through this method. The insert and update order
                            // methods, by contrast, pass the caller's container code.
                            _CONTAINER_CODE.Value = null;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                           
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Lists the groups of one company through DBPKG_ON_SPOT_SECURITY_GET_ALL_GROUPS. The
        /// company ID is its only input, and the returned tables come straight from the procedure.
        /// </summary>
        public DataSet OnSpotSecurityGetAllGroups(int CRG_COM_ID )
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_GET_ALL_GROUPS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                           
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Fetches the actions recorded for one control through
        /// DBPKG_ON_SPOT_SECURITY_GET_ACTIONS_BY_CONTROL_ID. The control ID is the only input; no
        /// group or company is sent.
        /// </summary>
        public DataSet OnSpotSecurityGetActionByID(int CONTROL_ID)
        {
            DataSet ds = new DataSet();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();

            string exMessage = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_GET_ACTIONS_BY_CONTROL_ID";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            // The value is held in the _CSR_CONTROL_ID field but sent under the
                            // name P_CONTROL_ID.
                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CONTROL_ID;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            if (exMessage != null && exMessage != "" && exMessage != "null")
                            {
                                throw (new System.Exception(exMessage.ToString()));
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Registers a form control through DBPKG_ON_SPOT_SECURITY_INS_FORM_CONTROLS. It takes
        /// fewer inputs than InsertControls: only the control ID and the form code come from the
        /// caller, and ControlID again fills P_CONTROL_ID, P_NAME and P_NAME2.
        /// </summary>
        public int OnSpotSecurityInsertControls(string ControlID, string FormCode)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_INS_FORM_CONTROLS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.VarChar);
                    _ID.Direction = ParameterDirection.Output;
                    _ID.Size = 200;
                    _ID.Value = null;

                    _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                    _CONTROL_ID.Direction = ParameterDirection.Input;
                    _CONTROL_ID.Value = ControlID;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = ControlID;


                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = ControlID;

                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = FormCode;


                    _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", MySqlDbType.Int32);
                    _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                    // The print flag, list item value, parent and control type all go as NULL from
                    // this method.
                    _IS_PRINT_CONTROL.Value = System.DBNull.Value;

                    _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", MySqlDbType.VarChar);
                    _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                    _LIST_ITEM_VALUE.Value = System.DBNull.Value;

                    _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", MySqlDbType.Int32);
                    _PARENT_CONTROL.Direction = ParameterDirection.Input;
                    // The parent is always NULL here, so the -1 "no parent" handling of
                    // InsertControls does not apply and the caller has no way to set a parent.
                    _PARENT_CONTROL.Value = System.DBNull.Value;

                    _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", MySqlDbType.Int32);
                    _CONTROL_TYPE.Direction = ParameterDirection.Input;
                    _CONTROL_TYPE.Value = System.DBNull.Value;


                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    int Result = 0;

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return Result;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Creates a control action for a group through
        /// DBPKG_ON_SPOT_SECURITY_INSERT_CSR_CONTROLS_ACTIONS. This ten-argument overload differs
        /// from the nine-argument one further down in the procedure it calls and in also sending
        /// OVERRIDE_BUSINESS_VISIBILTY. C# chooses the overload by argument count, so adding or
        /// dropping that argument at a call site switches procedures.
        /// </summary>
        public int OnSpotSecurityInsertControlAction(int CSR_GRP_ID,int Control_ID,int ACTION_TYPE,int CAM_DOM_ID,int CAM_APP_ID,int CAM_SMU_ID,int CRG_COM_ID,int OVERRIDE_BUSINESS_VISIBILTY,string CREATED_BY,DateTime CREATION_DATE)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_INSERT_CSR_CONTROLS_ACTIONS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                    _CSR_GRP_ID.Direction = ParameterDirection.Input;
                    _CSR_GRP_ID.Value = CSR_GRP_ID;

                    _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                    _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                    _CSR_CONTROL_ID.Value = Control_ID;

                    _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                    _CAM_DOM_ID.Direction = ParameterDirection.Input;
                    // 0 means "no domain": CAM_DOM_ID 0 sends NULL, while 12 sends 12. The object
                    // cast gives both ?: branches a common type.
                    _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? System.DBNull.Value : (object)CAM_DOM_ID;

                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;

                    _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", MySqlDbType.Int32);
                    _ACTION_TYPE.Direction = ParameterDirection.Input;
                    _ACTION_TYPE.Value = ACTION_TYPE;

                    _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                    _CAM_SMU_ID.Direction = ParameterDirection.Input;
                    _CAM_SMU_ID.Value = CAM_SMU_ID;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    // The parameter name here is P_OVERRIDE_BUSINESS_VISIBILITY, which is spelled
                    // differently from the name bound in OnSpotSecurityUpdateControlAction. Each
                    // method's name is matched against its own procedure.
                    _OVERRIDE_BUSINESS_VISIBILTY = _cmdCommand.Parameters.Add("P_OVERRIDE_BUSINESS_VISIBILITY", MySqlDbType.Int32);
                    _OVERRIDE_BUSINESS_VISIBILTY.Direction = ParameterDirection.Input;
                    _OVERRIDE_BUSINESS_VISIBILTY.Value = OVERRIDE_BUSINESS_VISIBILTY;

                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CREATED_BY.Direction = ParameterDirection.Input;
                    _CREATED_BY.Value = CREATED_BY;

                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CREATION_DATE.Direction = ParameterDirection.Input;
                    // The creation date comes from the caller and is not taken from the clock
                    // here, so the stored date is whatever the caller passes.
                    _CREATION_DATE.Value = CREATION_DATE;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    // A write call with no rows read back. Success is decided only by the
                    // P_ERROR_MSG check that follows.
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


        /// <summary>
        /// Stores a sorting order for a container on a form within a company through
        /// DBPKG_ON_SPOT_SECURITY_INS_CSR_CONTROLS_ORDERS. SORTING_ORDER is sent as one string, so
        /// any encoding of the order must already be built by the caller; this method neither
        /// checks nor splits it.
        /// </summary>
        public int OnSpotSecurityInsertControlOrder(  string Form, string CONTAINER_CODE, string SORTING_ORDER,
                                                      int CRG_COM_ID,string CREATED_BY, DateTime CREATION_DATE)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_INS_CSR_CONTROLS_ORDERS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    // The form code goes under P_CAM_FORM_CODE, the spelling shared by all the
                    // order methods, not P_CAM_FRM_CODE.
                    _CAM_FRM_CODE.Value = Form;

                    _SORTING_ORDER = _cmdCommand.Parameters.Add("P_SORTING_ORDER", MySqlDbType.VarChar);
                    _SORTING_ORDER.Direction = ParameterDirection.Input;
                    _SORTING_ORDER.Value = SORTING_ORDER;

                    _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", MySqlDbType.VarChar);
                    _CONTAINER_CODE.Direction = ParameterDirection.Input;
                    // The container code is passed as given. An empty string is sent as an empty
                    // string, not converted to NULL.
                    _CONTAINER_CODE.Value = CONTAINER_CODE;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CREATED_BY.Direction = ParameterDirection.Input;
                    _CREATED_BY.Value = CREATED_BY;

                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CREATION_DATE.Direction = ParameterDirection.Input;
                    _CREATION_DATE.Value = CREATION_DATE;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        

        /// <summary>
        /// Takes the same inputs as OnSpotSecurityInsertControlOrder plus the modifier name and
        /// date, and calls DBPKG_ON_SPOT_SECURITY_UPD_CSR_CONTROLS_ORDERS. The creator name and
        /// creation date are sent on update as well, so callers must supply them again.
        /// </summary>
        public int OnSpotSecurityUpdateControlOrder(  string Form, string CONTAINER_CODE, string SORTING_ORDER,
                                                      int CRG_COM_ID,string CREATED_BY, DateTime CREATION_DATE , 
                                                      string MODIFIED_BY,DateTime MODIFICATION_DATE)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_UPD_CSR_CONTROLS_ORDERS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = Form;

                    _SORTING_ORDER = _cmdCommand.Parameters.Add("P_SORTING_ORDER", MySqlDbType.VarChar);
                    _SORTING_ORDER.Direction = ParameterDirection.Input;
                    _SORTING_ORDER.Value = SORTING_ORDER;

                    _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", MySqlDbType.VarChar);
                    _CONTAINER_CODE.Direction = ParameterDirection.Input;
                    _CONTAINER_CODE.Value = CONTAINER_CODE;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;


                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CREATED_BY.Direction = ParameterDirection.Input;
                    _CREATED_BY.Value = CREATED_BY;

                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CREATION_DATE.Direction = ParameterDirection.Input;
                    _CREATION_DATE.Value = CREATION_DATE;


                    // Both the creation pair and the modification pair go in the same call, the
                    // modifier fields last.
                    _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                    _MODIFIED_BY.Direction = ParameterDirection.Input;
                    _MODIFIED_BY.Value = MODIFIED_BY;

                    _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                    _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                    _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Resets the stored order for one form in one company through
        /// DBPKG_ON_SPOT_SECURITY_RESET_CSR_CONTROLS_ORDERS. Its arguments come company first and
        /// form second, the reverse of OnSpotSecurityGetControlsOrder, and both are strings-or-ints
        /// that won't catch a swap at compile time only because their types differ.
        /// </summary>
        public int OnSpotSecurityResetControlOrder(int CRG_COM_ID ,string form)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_RESET_CSR_CONTROLS_ORDERS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    // Only the company and the form are sent, so no container code narrows what
                    // the procedure resets.
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = form;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }




        /// <summary>
        /// Removes a control action through DBPKG_ON_SPOT_SECURITY_DELETE_CONTROLS_ACTIONS. Only
        /// the control ID and the group ID are sent, with no action ID, domain or company, so the
        /// pair is what the procedure receives to decide what to delete.
        /// </summary>
        public int OnSpotSecurityDeleteControlAction(int Control_ID, int Group_ID)
        {
            int Result = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_DELETE_CONTROLS_ACTIONS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                    _CONTROL_ID.Direction = ParameterDirection.Input;
                    // The control goes under P_CONTROL_ID and the group under P_CSR_GRP_ID, the
                    // same names the insert-action procedures receive.
                    _CONTROL_ID.Value = Control_ID;

                    _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                    _CSR_GRP_ID.Direction = ParameterDirection.Input;
                    _CSR_GRP_ID.Value = Group_ID;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return Result;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Updates an existing action row, identified by ID sent as P_ID, through
        /// DBPKG_ON_SPOT_SECURITY_UPDATE_CSR_CONTROLS_ACTIONS. The other arguments mirror the
        /// ten-argument insert overload, with the modifier name and date in place of the creator
        /// name and date.
        /// </summary>
        public int OnSpotSecurityUpdateControlAction(int ID, int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID, int OVERRIDE_BUSINESS_VISIBILTY, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY_UPDATE_CSR_CONTROLS_ACTIONS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                    _ID.Direction = ParameterDirection.Input;
                    // The row key comes first. Every other value is sent alongside it, so callers
                    // pass the full set of fields rather than only the ones that change.
                    _ID.Value = ID;

                    _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                    _CSR_GRP_ID.Direction = ParameterDirection.Input;
                    _CSR_GRP_ID.Value = CSR_GRP_ID;

                    _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                    _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                    _CSR_CONTROL_ID.Value = Control_ID;

                    _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                    _CAM_DOM_ID.Direction = ParameterDirection.Input;
                    // The same zero-to-NULL rule as in the inserts, so an update with CAM_DOM_ID 0
                    // sends NULL for the domain rather than 0.
                    _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? System.DBNull.Value : (object)CAM_DOM_ID;

                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;

                    _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", MySqlDbType.Int32);
                    _ACTION_TYPE.Direction = ParameterDirection.Input;
                    _ACTION_TYPE.Value = ACTION_TYPE;

                    _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                    _CAM_SMU_ID.Direction = ParameterDirection.Input;
                    _CAM_SMU_ID.Value = CAM_SMU_ID;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    _OVERRIDE_BUSINESS_VISIBILTY = _cmdCommand.Parameters.Add("P_OVERRIDE_BUSINESS_VISIBILTY", MySqlDbType.Int32);
                    _OVERRIDE_BUSINESS_VISIBILTY.Direction = ParameterDirection.Input;
                    _OVERRIDE_BUSINESS_VISIBILTY.Value = OVERRIDE_BUSINESS_VISIBILTY;

                    _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.Binary);
                    _MODIFIED_BY.Direction = ParameterDirection.Input;
                    _MODIFIED_BY.Value = MODIFIED_BY;

                    _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                    _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                    // The modification date is taken from the argument, so the caller decides what
                    // time is recorded.
                    _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }



        /// <summary>
        /// Nine-argument overload taking the same inputs as the ten-argument one minus the override
        /// flag. It calls IDPKG_SCAN_CONTROLS_INS_CSR_CONTROLS_ACTIONS instead, so the two
        /// overloads write through different procedures.
        /// </summary>
        public int OnSpotSecurityInsertControlAction(int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID, string CREATED_BY, DateTime CREATION_DATE)
        {
            int NEW_CSR_CONTROL_ID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string exMessage = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;

                    _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_INS_CSR_CONTROLS_ACTIONS";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;


                    _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                    _CSR_GRP_ID.Direction = ParameterDirection.Input;
                    _CSR_GRP_ID.Value = CSR_GRP_ID;

                    _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                    _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                    _CSR_CONTROL_ID.Value = Control_ID;

                    _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                    _CAM_DOM_ID.Direction = ParameterDirection.Input;
                    // The domain ID follows the same 0-to-NULL mapping here as in the other
                    // overload.
                    _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? System.DBNull.Value : (object)CAM_DOM_ID;

                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;

                    _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", MySqlDbType.Int32);
                    _ACTION_TYPE.Direction = ParameterDirection.Input;
                    _ACTION_TYPE.Value = ACTION_TYPE;

                    _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                    _CAM_SMU_ID.Direction = ParameterDirection.Input;
                    _CAM_SMU_ID.Value = CAM_SMU_ID;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CREATED_BY.Direction = ParameterDirection.Input;
                    _CREATED_BY.Value = CREATED_BY;

                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CREATION_DATE.Direction = ParameterDirection.Input;
                    _CREATION_DATE.Value = CREATION_DATE;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    // As in the other write methods, the connection must already be open at this
                    // point for ExecuteNonQuery to run.
                    _cmdCommand.ExecuteNonQuery();

                    exMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (exMessage != null && exMessage != "" && exMessage != "null")
                    {
                        throw (new System.Exception(exMessage.ToString()));
                    }

                    return NEW_CSR_CONTROL_ID;
                }
            }
            catch (System.Exception ex)
            {
                throw (new System.Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }


    }
}
