/*
 * Shared data-access helpers. The Core connection string is read from configuration, its password
 * is decrypted, and the result is cached in the ASP.NET session when there is one. Oracle
 * connections are opened and tagged with the session user and request id through
 * ProcessConnection, which the other data classes call before running commands. Also converts
 * output-parameter values to strings or integers, writes a header row and data rows into an Excel
 * sheet over ACE OLEDB, and fills a DataSet from any query.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Configuration;
using System.Web;
using System.DirectoryServices;
using MySql.Data.MySqlClient;
namespace JalvoTro.DAL
{
    public class UtilitiesDAL
    {

        /// <summary>
        /// Members take the numbers 0, 1, 2 ... in declaration order, so inserting or reordering
        /// names changes the numeric value of later members.
        /// </summary>
        public enum TableName
        {
            CSR_GRP_EXCLUDED_CONTROLS,
            CSR_USERS,
            CSR_GROUPS,
            CAM_APPLICATIONS,
            CAM_DOMAINS,
            CAM_FORM_CONTROLS,
            CAM_FORMS,
            CAM_MODULES, 
            CAM_REP_IMAGES,
            CAM_REP_PARAMS,
            CAM_REPORTS,
            CAM_REPORTS_MENUS,
            CAM_SYSTEMS,
            CAM_SYSTEMS_MENUS,
            CRG_AREAS,            
            CRG_BRANCHES,
            CRG_CITIES,
            CRG_COMPANIES,
            CRG_COUNTRIES,
            CRG_CURRENCIES,
            CRG_DEPARTMENTS,
            CAM_REP_PARAMS_VALUES,
            CAM_CONTROL_REPORTS,
            CAM_RESOURCES,
            CRG_HIJRAH,
            CRG_KSA_CALENDAR,
            CRG_LOGOS,
            CSR_GROUPS_MENU,
            CSR_GROUP_REPORTS,
            CSR_USERS_BRANCHES,
            CSR_USERS_GROUPS,
            CSR_USER_PORTS,
            FOREIGN_KEY_EXCEPTIONS,
            TABLE_TYPES,

        }


        /// <summary>
        /// Looks first in the session under "CoreConnectionString". With no HTTP context or no
        /// session, the password is decrypted again on every read and nothing is cached.
        /// </summary>
        public static String OracleConnectionString
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    if (HttpContext.Current.Session != null)
                    {
                        if (HttpContext.Current.Session["CoreConnectionString"] == null)
                        {
                            // The first read in a session stores the decrypted string, and later
                            // reads in that session return it without decrypting.
                            HttpContext.Current.Session["CoreConnectionString"] = GetConnectionString();
                            return HttpContext.Current.Session["CoreConnectionString"].ToString();
                        }
                        else
                        {
                            return HttpContext.Current.Session["CoreConnectionString"].ToString();
                        }
                    }
                    else
                    {
                        return GetConnectionString();
                    }
                }
                else
                {
                    return GetConnectionString();
                }
            }
        }

        /// <summary>
        /// Uses the same session key and the same GetConnectionString source as
        /// OracleConnectionString, so both properties return the same string.
        /// </summary>
        public static String MySQLConnectionString
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    if (HttpContext.Current.Session != null)
                    {
                        if (HttpContext.Current.Session["CoreConnectionString"] == null)
                        {
                            HttpContext.Current.Session["CoreConnectionString"] = GetConnectionString();
                            return HttpContext.Current.Session["CoreConnectionString"].ToString();
                        }
                        else
                        {
                            return HttpContext.Current.Session["CoreConnectionString"].ToString();
                        }
                    }
                    else
                    {
                        return GetConnectionString();
                    }
                }
                else
                {
                    return GetConnectionString();
                }
            }
        }

        /// <summary>
        /// Requires a "password=" key in the "Core" entry. The key is found case-insensitively, and
        /// the value runs to the next ';' or to the end of the string. E.g. for "User
        /// Id=u;Password=XYZ;Data Source=d" the start is the index of "password=" plus 9 and the
        /// value is "XYZ". That text is decrypted with CRYPTO.Decrypt and replaced in the string.
        /// </summary>
        private static string GetConnectionString()
        {
            string connectionStringCore = System.Configuration.ConfigurationManager.ConnectionStrings["Core"].ConnectionString;
            int passwordstart = connectionStringCore.ToLower().IndexOf("password=") + 9;
            int passwordEnd = connectionStringCore.IndexOf(";", passwordstart);
            if (passwordEnd < 0)
                passwordEnd = connectionStringCore.Length;
            string encryptedpassword = connectionStringCore.Substring(passwordstart, passwordEnd - passwordstart);
            string decryptedpassword = CRYPTO.Decrypt(encryptedpassword);
            return connectionStringCore.Replace(encryptedpassword, decryptedpassword);
        }

        /// <summary>
        /// The connection is opened before ClientId is set. ClientId is the session Username, or
        /// "Not Passed" when there is none, plus "||" and the session RequestId when present. E.g.
        /// user "u1" with request "42" gives "u1||42".
        /// </summary>
        public static void ProcessConnection(OracleConnection oracleConnection)
        {
            oracleConnection.Open();
            string username = string.Empty;
            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
            { username = HttpContext.Current.Session["Username"].ToString(); }
            else
            { username = "Not Passed"; }
            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["RequestId"] != null)
            { username += "||" + HttpContext.Current.Session["RequestId"]; }
                oracleConnection.ClientId = username;
        }
        /// <summary>
        /// Only opens the connection: no ClientId tagging as in the Oracle overload.
        /// </summary>
        public static void ProcessConnection(MySqlConnection Connection)
        {
            Connection.Open();
        }
        /// <summary>
        /// Returns an empty string for null or for a value whose text is exactly "null"; otherwise
        /// returns the text trimmed.
        /// </summary>
        public static string GetOutputParameter(object parameter)
        {
            string retValue = string.Empty;
            if (parameter != null && !parameter.ToString().Equals(@"null"))
            {
                retValue = parameter.ToString().Trim();
            }
            return retValue;
        }

        /// <summary>
        /// Returns 0 for null or for "null". Otherwise the trimmed text is parsed, so " 12 " gives
        /// 12, while non-numeric text makes int.Parse throw a FormatException.
        /// </summary>
        public static int GetOutputIntParameter(object parameter)
        {
            int retValue = 0;
            if (parameter != null && !parameter.ToString().Equals(@"null"))
            {
                retValue = int.Parse(parameter.ToString().Trim());
            }
            return retValue;
        }
        /// <summary>
        /// A static field, so the value is shared by every request in the process. An empty string
        /// means "not loaded yet".
        /// </summary>
        private static string _SQLConnectionString = string.Empty;
        public static string SQLConnectionString
        {
            get
            {
                if (_SQLConnectionString == string.Empty)
                    _SQLConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Core"].ConnectionString;

                return _SQLConnectionString;
            }
        }
        public static DateTime SqlBaseDate
        {
            get
            {
                return (new DateTime(1900, 1, 1));
            }
        }

        

        #region error messages
        /// <summary>
        /// error number for constraints violation in sql server databse
        /// </summary>
        public const int ForeignKeyErrorNumber = 547;

        #endregion
        #region META TAGS

        /// <summary>
        /// The instance fields below are used by LoadMultiParameterList. Each call overwrites them.
        /// </summary>
        private Oracle.DataAccess.Client.OracleConnection _conConnection;
        private Oracle.DataAccess.Client.OracleCommand _cmdCommand;
        private Oracle.DataAccess.Client.OracleDataAdapter _dataAdapter;
        private Oracle.DataAccess.Client.OracleParameter _RefCursor;
        /// <summary>
        /// Evaluated when each instance is constructed, so it holds the connection string of the
        /// session current at that time.
        /// </summary>
        private string _ConnectionString = OracleConnectionString;
        //Label and message Numbers
        public const string ErrMsgCannotDeleteFromTable = "ErrMsgCannotDeleteFromTable";

        #endregion

        public UtilitiesDAL()
        {
        }

        #region Excel Helper 
        /// <summary>
        /// HDR=NO makes the provider name the columns F1, F2, ... instead of reading names from the
        /// sheet. The method first writes the headers into row 1 with an UPDATE, then INSERTs each
        /// row. It keeps going after a failed statement and returns false if any statement failed.
        /// Only the header failure is written to the log.
        /// </summary>
        public static bool WriteToExcelCells(string ExcelPath, string SheetName, string[] ColumnHeaderNames, List<string[]> RowData)
        {
            bool success = true;

            string strConnection = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + ExcelPath + ";Extended Properties='Excel 12.0;HDR=NO'";
            string headerMarkers =string.Empty;

            for (int index = 0; index < ColumnHeaderNames.Length; index++)
            {

                // E.g. three headers give "F1, F2, F3", the column list used by every INSERT.
                headerMarkers += "F" + (index + 1);
                if (index < ColumnHeaderNames.Length - 1)
                    headerMarkers += ", ";
            }


            using (OleDbConnection cn = new OleDbConnection(strConnection))
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = cn;
                cn.Open();

                string headerValueAssignments = string.Empty;
                for (int index = 0; index < ColumnHeaderNames.Length; index++)
                {
                    string columnValue=ColumnHeaderNames[index];

                    if(string.IsNullOrEmpty(columnValue))
                    {
                       // Null or empty header text is written as a single space.
                       columnValue=" " ;
                    }

                    headerValueAssignments += "F" + (index + 1) + "='" + columnValue.Replace("'", "''") + "'";
                    if (index < ColumnHeaderNames.Length - 1)
                        headerValueAssignments += ", ";
                }

                // The range ends at the column letter for the header count, e.g. three headers on
                // "Data" give "UPDATE [Data$A1:C1] SET F1='..', F2='..', F3='..'".
                cmd.CommandText = "UPDATE [" + SheetName + "$A1:" + GetExcelColumnName(ColumnHeaderNames.Length) + "1] SET " + headerValueAssignments;

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogLibrary.WriteErrorLog(ex.Message.ToString());
                    success = false;
                }


                for (int index1 = 0; index1 < RowData.Count; index1++)
                {
                    string rowValues=string.Empty ;

                    // A row may have a different length from the header list. If the number of
                    // values does not match the F1..Fn column list, that INSERT fails and only
                    // sets success to false.
                    for (int index2 = 0; index2 < RowData[index1].Length; index2++)
                    {
                        string cellValue=RowData[index1][index2];

                        if(string.IsNullOrEmpty(cellValue))
                         {
                           // Null or empty cell values are also written as a single space, and
                           // quotes are doubled as in the header row.
                           cellValue=" " ;
                         }

                        rowValues = rowValues + ("'" + cellValue.Replace("'", "''") + "'") ;

                        if (index2 < RowData[index1].Length - 1)
                            rowValues += ", ";
                    }

                    cmd.CommandText = "INSERT INTO [" + SheetName + "$] (" + headerMarkers + ") values (" + rowValues + ")";

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        success = false;
                    }
                }

                //free resource
                cn.Close();
            }

            return success;
        }

       
        /// <summary>
        /// Returns the Excel column name for the given index
        /// </summary>
        private static string GetExcelColumnName(int ColumnNumber)
        {
            string columnName = string.Empty ;
            int firstAlphabetValues = 0;

            // Numbers above 701 return an empty string.
            if (ColumnNumber > 701)
                return string.Empty;

            if (ColumnNumber <= 26)
            {
                // 0 maps to "Z". The multiple-of-26 branch below relies on this, since there the
                // remainder is 0.
                if (ColumnNumber == 0)
                {
                    columnName =  Convert.ToChar(90).ToString();
                }
                else
                {
                    columnName = Convert.ToChar(65 + ColumnNumber - 1).ToString();
                }
            }
            else
            {

                // Gives the index of the first letter, e.g. 27 / 26 - 1 = 0, which is "A".
                firstAlphabetValues = (ColumnNumber / 26) - 1;

                // For exact multiples of 26 the last letter is Z and the first letter is the
                // recursion on firstAlphabetValues. E.g. 52: first = 1 gives "A", and 52 % 26 = 0
                // gives "Z", so "AZ". 27 takes the other branch: 'A' + GetExcelColumnName(1) =
                // "AA".
                if (ColumnNumber % 26 == 0)
                {
                    columnName = GetExcelColumnName(firstAlphabetValues) + GetExcelColumnName(ColumnNumber % 26);
                }
                else
                {
                    columnName = Convert.ToChar(65 + firstAlphabetValues).ToString() + GetExcelColumnName(ColumnNumber % 26);
                }
            }

            return columnName;

        }
        #endregion

        /// <summary>
        /// Uses the connection string passed in, not the instance's _ConnectionString. It still
        /// goes through ProcessConnection, so the connection is tagged with the session user. The
        /// query is run as given, and its result sets are filled under the adapter's default table
        /// names.
        /// </summary>
        public DataSet LoadMultiParameterList(string QUERY, string ConnectionString)
        {
            DataSet data = new DataSet();
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
            _conConnection.ConnectionString = ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.Text;
            _cmdCommand.CommandText = QUERY;
            ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(data);
            _conConnection.Close();
            return data;
        }
    }
}
