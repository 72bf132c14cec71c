/*
 * Wraps MySQL stored procedures that delete, insert, update and read module records. Each public
 * method builds a fresh connection and command, binds named parameters and runs one procedure.
 * Reads come back three ways: DataSets filled by a data adapter into a table named CAM_MODULES,
 * ref arguments filled from the first row of a reader, or an open reader handed to the caller.
 * Insert and Update read the P_ERROR_MSG output and throw it as an exception, while Delete returns
 * that message to its caller. Every method keeps its connection and command, and any parameters,
 * in instance fields that the next call replaces, and the connection string is read once when the
 * instance is created.
 */
using System;
using System.Data;

using MySql.Data.MySqlClient;

using OBRITIX.Framework;
using OBRITIX.Framework.Common;

using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    /// <summary>
    ///		Summary description for MODULES_DAL.
    /// </summary>
    internal class MODULES_DAL_My_SQL
    {
        // Definición de Parámetros
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Both error output parameters are rebound by each Delete, Insert and Update call, but
        /// only the P_ERROR_MSG value is read back after execution.
        /// </summary>
        private MySqlParameter _ERR_CODE;

        // Setting connection string to Global DB 
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        
        /// <summary>
        /// Definición de la variable de conexión a la DB
        /// </summary>
        private MySqlConnection _conConnection;

        /// <summary>
        /// Definición de la variable de comando de la clase
        /// </summary>
        private MySqlCommand _cmdCommand;

        /// <summary>
        /// Definición del datareader de la clase
        /// </summary>
        private MySqlDataReader _dtrDataReader;

        /// <summary>
        /// DataAdapter para la administración de los resultados
        /// </summary>
        private MySqlDataAdapter _dataAdapter;

        #region Definición de Parámetros

        /// <summary>
        /// Código
        /// </summary>
        private MySqlParameter _CODE;

        /// <summary>
        /// Name
        /// </summary>
        private MySqlParameter _NAME;

        /// <summary>
        /// Name2
        /// </summary>
        private MySqlParameter _NAME2;

        /// <summary>
        /// CAM_SYS_CODE
        /// </summary>
        private MySqlParameter _CAM_SYS_CODE;

        /// <summary>
        /// ORDER
        /// </summary>
        private MySqlParameter _ORDER;

        /// <summary>
        /// CAM_APP_ID
        /// </summary>
        private MySqlParameter _CAM_APP_ID;

        /// <summary>
        /// CreatedBy
        /// </summary>
        private MySqlParameter _CREATED_BY;

        /// <summary>
        /// ModifiedBy
        /// </summary>
        private MySqlParameter _MODIFIED_BY;

        /// <summary>
        /// Creation_Date
        /// </summary>
        private MySqlParameter _CREATION_DATE;

        /// <summary>
        /// Modification_Date
        /// </summary>
        private MySqlParameter _MODIFICATION_DATE;

        #endregion

        /// <summary>
        /// Método para borrar todos los módulos relacionados con el código de sistema parámetro
        /// </summary>
        /// <param name="CODE"></param>
        /// <param name="CAM_SYS_CODE"></param>
        /// <returns></returns>
        public string Delete(string CODE, string CAM_SYS_CODE)
        {
            // New connection and command objects replace whatever the previous call left in the
            // fields, and the using blocks below dispose exactly these instances when the method
            // leaves.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The connection string that was copied from UtilitiesDAL when this
                        // instance was built is applied to each new connection.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        // With CommandType.StoredProcedure, CommandText is the procedure name, and
                        // the parameter names added below must match that procedure's parameter
                        // names.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_CAM_MODULES";

                        // P_ERROR_CODE and P_ERROR_MSG are outputs that the procedure fills. Size
                        // gives each a declared length of 200, and the null value only stands
                        // until execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = (Object)CODE;

                        // Each method passes its connection to UtilitiesDAL.ProcessConnection
                        // after the connection string is set and before the command executes.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Delete does not raise the procedure's error message. It returns whatever
                        // UtilitiesDAL.GetOutputParameter makes of P_ERROR_MSG, so the caller has
                        // to inspect the returned string to tell whether the delete failed.
                        string Vmensaje = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                        // The explicit Close runs before the return, and the using blocks still
                        // dispose the command and the connection as the method leaves.
                        _conConnection.Close();
                        return Vmensaje;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // The failure is passed to LogLibrary.WriteErrorLog and rethrown as a new
                // exception. Its message is the result of that call, and its inner exception is
                // the original's inner exception rather than the original itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Método para listar los módulos por código de sistema
        /// </summary>
        /// <param name="strSysCods"></param>
        /// <returns></returns>
        public DataSet LoadModulesBySystemCode(int CAM_APP_ID, string strSysCods)
        {
            // Setup follows Delete: a fresh connection and command are stored in the fields, and
            // the using blocks dispose them on exit.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The DataSet is created inside the using blocks but returned to the
                        // caller, because a filled DataSet keeps its rows after the connection is
                        // disposed.
                        DataSet dsmodules = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_MODULES_LOAD_BySystemCode";

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // A null system code is converted explicitly to DBNull.Value, so the
                        // procedure receives SQL NULL for P_CAM_SYS_CODE.
                        _CAM_SYS_CODE.Value = (Object)strSysCods ?? DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (Object)CAM_APP_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill puts the procedure's result rows in a table named CAM_MODULES. If
                        // the procedure returned a second result set, the adapter would name that
                        // table CAM_MODULES1.
                        _dataAdapter.Fill(dsmodules, "CAM_MODULES");
                        _conConnection.Close();
                        return dsmodules;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Loads the module rows the procedure returns for one application id into a CAM_MODULES
        /// table, using the same steps as LoadModulesBySystemCode but with the id as the only
        /// parameter.
        /// </summary>
        public DataSet LoadModulesByAppID(int iAppID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsmodules = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_MODULES_LOAD_ByAPP_ID";

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = (Object)iAppID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dsmodules, "CAM_MODULES");
                        _conConnection.Close();
                        return dsmodules;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch leaves closing to the using blocks, which have already disposed the
                // connection before it runs. The log call receives both the exception and its
                // inner exception, and the new exception carries no inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex, ex.InnerException));
            }
        }

        /// <summary>
        /// Método para insertar un nuevo registro de módulos del sistema en la DB
        /// </summary>
        /// <param name="CODE"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME2"></param>
        /// <param name="CAM_SYS_CODE"></param>
        /// <returns></returns>
        public string Insert(string CODE, string NAME, string NAME2, string CAM_SYS_CODE, System.Nullable<int> Order, string CreatedBy, DateTime CreationDate)
        {
            // Define el connection a la DB
            _conConnection = new MySqlConnection();
            // Define el comando a utilizar
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // pCODE starts empty and is overwritten only after the procedure has
                        // executed without throwing.
                        string pCODE = "";
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        // Propiedades del comando a utilizar
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_MODULES_INSERT";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = (Object)CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = (Object)NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (Object)NAME2;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (Object)CAM_SYS_CODE;

                        _ORDER = _cmdCommand.Parameters.Add("P_MOD_ORDER", MySqlDbType.Int32);
                        _ORDER.Direction = System.Data.ParameterDirection.Input;
                        // A missing Order is sent as DBNull.Value. For example, Order = null
                        // writes SQL NULL to P_MOD_ORDER, while Order = 3 sends 3.
                        _ORDER.Value = Order.HasValue ? (Object)Order.Value : DBNull.Value;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = (Object)CreatedBy;

                        // P_CREATION_DATE is declared as MySqlDbType.Date, the MySQL DATE type,
                        // which holds no time of day, so only the date part of CreationDate is
                        // meaningful here.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = (Object)CreationDate;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // P_CODE was registered as an input, so this reads back, as text, the
                        // value that was bound from the CODE argument.
                        pCODE = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        // The DBNull value of an unset output is read as a null reference.
                        var error_MSG = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                       
                        _conConnection.Close();

                        // Evaluación de Error
                        if ((error_MSG != null) && (error_MSG != "null"))
                        {
                            // Reached for any message other than null or the literal text "null",
                            // including an empty string. The throw is caught by the catch block of
                            // this same method.
                            throw new Exception(error_MSG.ToString());
                        }
                        return pCODE;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Because the procedure-error exception is caught here too, its message is logged
                // through LogLibrary.WriteErrorLog and rethrown as a new exception whose message
                // is that call's result, with no inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Método para cargar los datos de un módulo del sistema específico
        /// </summary>
        /// <param name="CODE"></param>
        /// <param name="CAM_SYS_CODE"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME2"></param>
        /// <param name="CAM_SYS_CODE"></param>
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string CAM_SYS_CODE, ref System.Nullable<int> Order, ref int CAM_APP_CODE)
        {
            // Define el connection a la DB
            _conConnection = new MySqlConnection();
            // Define el comando a utilizar
            _cmdCommand = new MySqlCommand();
            
            // Load has no try block or using statements, so cleanup relies on the explicit Close
            // and Dispose calls at its end, which run only when every earlier step completes
            // without throwing.
            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            // Propiedades del comando a utilizar
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_MODULES_Load";

            _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            // The incoming CODE is the lookup key, and the same ref argument is overwritten with
            // the CODE column when a row is found.
            _CODE.Value = CODE;

            UtilitiesDAL.ProcessConnection(_conConnection);

            // CommandBehavior.CloseConnection ties the connection to the reader, so closing the
            // reader also closes the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            // Only the first row is read. When the procedure returns no rows, every ref argument
            // keeps the value the caller passed in.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = Convert.ToString(_dtrDataReader["NAME2"]);
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                // A NULL MOD_ORDER yields Order = null, and a stored value such as 5 yields 5
                // through Convert.ToInt32.
                if (_dtrDataReader["MOD_ORDER"] != DBNull.Value)
                    Order = Convert.ToInt32(_dtrDataReader["MOD_ORDER"]);
                else
                    Order = null;
                // CAM_APP_ID goes through its text form and int.Parse, and a NULL column is
                // reported as -1. For example, a stored 12 becomes "12" and then 12.
                CAM_APP_CODE = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? int.Parse(_dtrDataReader["CAM_APP_ID"].ToString()) : -1;
            }

            // Closing the reader already closes the connection through CloseConnection, and the
            // Close and Dispose calls that follow finish releasing it.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();

        }

        /// <summary>
        /// Método para cargar en un dattaReader los módulos del sistema
        /// </summary>
        /// <returns></returns>
        public MySqlDataReader LoadAll()
        {
            try
            {
                // Define el connection a la DB
                _conConnection = new MySqlConnection();
                // Define el comando a utilizar
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                // Propiedades del comando a utilizar
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This procedure takes no parameters, so the command goes straight from its name
                // to execution.
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_MODULES_Load_All";

                UtilitiesDAL.ProcessConnection(_conConnection);

                // The reader is returned still open and holding the connection. The caller owns it
                // and must close it, which through CloseConnection also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, the connection and command are disposed only when the connection
                // reports Open, and any reader held in _dtrDataReader is closed separately.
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
                // The rethrown exception keeps the original message and inner exception. Unlike
                // the methods that catch and log, it is not passed to LogLibrary.WriteErrorLog.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Método para actualizar un registro de la tabla de módulos del sistema
        /// </summary>
        /// <param name="CODE"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME2"></param>
        /// <param name="CAM_SYS_CODE"></param>
        public void Update(string CODE, string NAME, string NAME2, string CAM_SYS_CODE, System.Nullable<int> Order, string ModifiedBy, DateTime ModificationDate)
        {
            // Define el connection a la DB
            _conConnection = new MySqlConnection();
            // Define el comando a utilizar
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // error_MSG is reassigned from the output before it is tested, so its
                        // empty starting value is never checked.
                        string error_MSG = "";
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        // Propiedades del comando a utilizar
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_MODULES_Update";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        // Update declares its error outputs with Size 4000, where Delete and
                        // Insert use 200.
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = (Object)CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = (Object)NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (Object)NAME2;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (Object)CAM_SYS_CODE;

                        _ORDER = _cmdCommand.Parameters.Add("P_MOD_ORDER", MySqlDbType.Int32);
                        _ORDER.Direction = System.Data.ParameterDirection.Input;
                        // As in Insert, a null Order is sent as DBNull.Value, leaving P_MOD_ORDER
                        // as SQL NULL.
                        _ORDER.Value = Order.HasValue ? (Object)Order.Value : DBNull.Value;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = (Object)ModifiedBy;

                        // Like the creation date in Insert, the modification date is bound as the
                        // MySQL DATE type, which carries no time of day.
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = (Object)ModificationDate;


                        // Every parameter is bound before the connection is handed to
                        // ProcessConnection and the procedure runs.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // The DBNull value of an unset output is read as a null reference.
                        error_MSG = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                       
                        _conConnection.Close();

                        // Evaluación de Error
                        if ((error_MSG != null) && (error_MSG != "null"))
                        {
                            // A message other than null or the text "null" fails the update by
                            // throwing. Because the method returns nothing, success is signalled
                            // only by returning normally.
                            throw new Exception(error_MSG.ToString());
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();
                _cmdCommand.Dispose();
                // As in Insert, the procedure-error exception lands here as well. It is logged
                // through LogLibrary.WriteErrorLog and replaced by a new exception whose message
                // is that call's result.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
    }
}
