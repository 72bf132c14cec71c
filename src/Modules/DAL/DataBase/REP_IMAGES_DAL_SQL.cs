/*
 * Wraps the stored procedures for report image rows, each linked to a report code. The methods
 * cover loading by report code or for all rows as an open reader, deleting by ID plus report code,
 * inserting, updating, and loading one row into ref parameters. Each call creates a new connection
 * and command in instance fields, runs one procedure and closes the connection. Reader methods are
 * the exception: their connection stays open until the caller closes the returned reader. Optional
 * values travel as DBNull. Reading back, NULL widths and heights stay null, while NULL text
 * columns become "".
 */
using System;
using System.Data.SqlClient;
using System.Data;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    class REP_IMAGES_DAL_SQL
    {
        #region Setup Connection

        /// <summary>
        /// Taken from UtilitiesDAL when the object is constructed and used by every method of this
        /// instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;

        #endregion

        /// <summary>
        /// Each method call replaces these fields, so they only describe the most recent call made
        /// on this instance.
        /// </summary>
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataReader _dtrDataReader;
        SqlParameter _ID;
        SqlParameter _REPORT_IMAGE;
        SqlParameter _WIDTH;
        SqlParameter _HIGHT;
        SqlParameter _SUB_REPORT;
        SqlParameter _REPORT_FIELD;
        SqlParameter _CAM_RPT_CODE;
        SqlParameter _CRG_COM_ID;
        #region Load By LoadByReportCode

        /// <summary>
        /// Returns an open reader over the rows CAM_REP_IMAGES_BY_REPORT yields for one report
        /// code. The caller must close it, which also closes the connection through
        /// CommandBehavior.CloseConnection.
        /// </summary>
        public SqlDataReader LoadByReportCode(string ReportCode)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_IMAGES_BY_REPORT";
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                // Unlike the optional columns in Insert, ReportCode is assigned as given and is
                // not mapped to DBNull when null.
                _CAM_RPT_CODE.Value = ReportCode;
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
            {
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
                // The rethrown Exception keeps the original message and inner exception but not
                // the original exception type.
                throw new Exception(err.Message, err.InnerException);
            }
        }
        #endregion
        #region Delete

        /// <summary>
        /// Deletes through CAM_REP_IMAGES_DELETE, matching on ID and report code together, and
        /// returns an empty string on success. A SqlException with the number in
        /// UtilitiesDAL.ForeignKeyErrorNumber is turned into a returned message, and any other
        /// SqlException is rethrown. The finally block closes the connection on every path.
        /// </summary>
        public string Delete(int ID, string CAM_RPT_CODE)
        {
            string m_sMessage = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_IMAGES_DELETE";
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException err)
            {
                if (err.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // Produces ErrMsgCannotDeleteFromTableCAM_REP_IMAGES, the key prefix followed
                    // by the enum member name.
                    m_sMessage = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_REP_IMAGES.ToString();
                }
                else
                {
                    throw err;
                }
            }
            finally
            {
                _conConnection.Close();
            }
            return m_sMessage;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Sends an image row to CAM_REP_IMAGES_INSERT and returns the first column of the first
        /// row the procedure selects, converted to int. REPORT_IMAGE and CAM_RPT_CODE are sent as
        /// given, while each null optional value is sent as DBNull.
        /// </summary>
        public int Insert(int ID, string REPORT_IMAGE, int? WIDTH, int? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_IMAGES_INSERT";
            _REPORT_IMAGE = _cmdCommand.Parameters.Add("@REPORT_IMAGE", SqlDbType.NVarChar);
            _REPORT_IMAGE.Direction = ParameterDirection.Input;
            _REPORT_IMAGE.Value = REPORT_IMAGE;
            _WIDTH = _cmdCommand.Parameters.Add("@WIDTH", SqlDbType.Int);
            _WIDTH.Direction = ParameterDirection.Input;
            // A null width or height is sent as DBNull and a value of 300 as 300, the same effect
            // as the boxing ?? form used for CRG_COM_ID below.
            _WIDTH.Value = WIDTH != null ? (object)WIDTH.Value : System.DBNull.Value;
            _HIGHT = _cmdCommand.Parameters.Add("@HIGHT", SqlDbType.Int);
            _HIGHT.Direction = ParameterDirection.Input;
            _HIGHT.Value = HIGHT != null ? (object)HIGHT.Value : System.DBNull.Value;
            _SUB_REPORT = _cmdCommand.Parameters.Add("@SUB_REPORT", SqlDbType.NVarChar);
            _SUB_REPORT.Direction = ParameterDirection.Input;
            _SUB_REPORT.Value = SUB_REPORT ?? Convert.DBNull;
            _REPORT_FIELD = _cmdCommand.Parameters.Add("@REPORT_FIELD", SqlDbType.NVarChar);
            _REPORT_FIELD.Direction = ParameterDirection.Input;
            _REPORT_FIELD.Value = REPORT_FIELD ?? Convert.DBNull;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            // When no row comes back ExecuteScalar returns null, and Convert.ToInt32 makes that 0.
            int m_iID = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();

            return m_iID;
        }

        #endregion

        #region Load By ID

        /// <summary>
        /// ID and CAM_RPT_CODE both act as lookup keys on the way in. When a row is found, they and
        /// every other ref argument are overwritten with the stored values from the first row. With
        /// no match, all arguments keep what the caller passed.
        /// </summary>
        public void Load(ref int ID, ref string REPORT_IMAGE, ref int? WIDTH, ref int? HIGHT, ref string SUB_REPORT, ref string REPORT_FIELD, ref string CAM_RPT_CODE, ref int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_IMAGES_LOAD";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                REPORT_IMAGE = Convert.ToString(_dtrDataReader["REPORT_IMAGE"]);
                // A NULL WIDTH or HIGHT comes back as null, so these round-trip with the nullable
                // values accepted by Insert and Update.
                if (_dtrDataReader["WIDTH"] != DBNull.Value)
                {
                    WIDTH = Convert.ToInt32(_dtrDataReader["WIDTH"]);
                }
                else
                {
                    WIDTH = null;
                }
                if (_dtrDataReader["HIGHT"] != DBNull.Value)
                {
                    HIGHT = Convert.ToInt32(_dtrDataReader["HIGHT"]);
                }
                else
                {
                    HIGHT = null;
                }
                // A NULL SUB_REPORT or REPORT_FIELD comes back as "", so a null written by Insert
                // is read back as an empty string.
                SUB_REPORT = _dtrDataReader["SUB_REPORT"] != DBNull.Value ? (String)_dtrDataReader["SUB_REPORT"] : "";
                REPORT_FIELD = _dtrDataReader["REPORT_FIELD"] != DBNull.Value ? (String)_dtrDataReader["REPORT_FIELD"] : "";
                // Convert.ToString turns a NULL report code, like a NULL REPORT_IMAGE above, into
                // an empty string.
                CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }
            }
            // Closing the reader already closes the connection because of CloseConnection, so the
            // following Close does nothing further.
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        #endregion
      
        #region  Load All DataReader

        /// <summary>
        /// Returns an open reader over every row CAM_REP_IMAGES_LOAD_All yields. The connection
        /// stays open until the caller closes the reader.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_IMAGES_LOAD_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
            {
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
                throw new Exception(err.Message, err.InnerException);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Overwrites the row with this ID through CAM_REP_IMAGES_UPDATE using the same
        /// null-to-DBNull rules as Insert. No result is read, so an ID that matches no row is not
        /// reported.
        /// </summary>
        public void Update(int ID, string REPORT_IMAGE, int? WIDTH, int? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_IMAGES_UPDATE";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            _REPORT_IMAGE = _cmdCommand.Parameters.Add("@REPORT_IMAGE", SqlDbType.NVarChar);
            _REPORT_IMAGE.Direction = ParameterDirection.Input;
            _REPORT_IMAGE.Value = REPORT_IMAGE;
            _WIDTH = _cmdCommand.Parameters.Add("@WIDTH", SqlDbType.Int);
            _WIDTH.Direction = ParameterDirection.Input;
            // Null width and height become DBNull exactly as in Insert, so an update can clear
            // them.
            _WIDTH.Value = WIDTH != null ? (object)WIDTH.Value : System.DBNull.Value;
            _HIGHT = _cmdCommand.Parameters.Add("@HIGHT", SqlDbType.Int);
            _HIGHT.Direction = ParameterDirection.Input;
            _HIGHT.Value = HIGHT != null ? (object)HIGHT.Value : System.DBNull.Value;
            _SUB_REPORT = _cmdCommand.Parameters.Add("@SUB_REPORT", SqlDbType.NVarChar);
            _SUB_REPORT.Direction = ParameterDirection.Input;
            _SUB_REPORT.Value = SUB_REPORT ?? Convert.DBNull; 
            _REPORT_FIELD = _cmdCommand.Parameters.Add("@REPORT_FIELD", SqlDbType.NVarChar);
            _REPORT_FIELD.Direction = ParameterDirection.Input;
            _REPORT_FIELD.Value = REPORT_FIELD ?? Convert.DBNull;
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        #endregion
    }
}
