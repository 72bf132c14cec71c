/*
 * Loads a group's report-security rows into this list of GREPORT items. The rows come from the
 * Oracle data classes when that database type is set, and from the MySQL data classes for any
 * other type. Each constructor picks one of three query levels from its arguments and calls the
 * matching loader on a newly built data-access object. It then passes the returned IDataReader to
 * a private Fill method, which reads to the end, adds one GREPORT per row, and closes and disposes
 * the reader. The five-argument constructor follows the same selection, but calls the
 * Load_UNAuth_* loaders instead of the Load_Auth_* ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    /// <summary>
    /// Inherits List&lt;GREPORT&gt;, so the object itself is the result: callers read the rows
    /// straight from it after construction, and the constructors are the only code here that fill
    /// it.
    /// </summary>
    public class GROUPS_REPORT : List<GREPORT>
    {
        //TO Select All Auth By Group APP
        public GROUPS_REPORT(int Com_ID, int Group_ID , int APP , string SYS)
        {
            // Only the Oracle setting uses the CoreComponents data class; every other DBType value
            // falls through to the MySQL class in the else block.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                // The three tests cover every input, so exactly one loader runs. APP is checked
                // before SYS, so APP = 5 with SYS = "X" takes the system branch and ignores SYS.
                // Only APP = 0 with SYS not equal to String.Empty reaches the report branch, and
                // that includes SYS = null, which is then passed to the loader.
                if (APP == 0 && SYS == String.Empty)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    // Application-level rows carry ID and NAME, which FillList reads.
                    FillList(_DAL.Load_Auth_APP(Com_ID, Group_ID));

                }
                else if (APP != 0)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    // Both constructors send their system-level rows through FillUnAuthsys, which
                    // reads CODE, NAME and NAME2.
                    FillUnAuthsys(_DAL.Load_Auth_SYS(APP, Com_ID, Group_ID));
                }
                else if (SYS != String.Empty)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    // Report-level rows go to FillAuthRep, which takes the name from the
                    // REPORT_NAME column.
                    FillAuthRep(_DAL.Load_Auth_REP(SYS, Com_ID, Group_ID));
                }
            }
            else
            {
                if (APP == 0 && SYS == String.Empty)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillList(_DAL.Load_Auth_APP(Com_ID, Group_ID));

                }
                else if (APP != 0)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillUnAuthsys(_DAL.Load_Auth_SYS(APP, Com_ID, Group_ID));
                }
                else if (SYS != String.Empty)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillAuthRep(_DAL.Load_Auth_REP(SYS, Com_ID, Group_ID));
                }
            }
        }

        /// <summary>
        /// Same branch rules as the four-argument constructor, but every branch calls a
        /// Load_UNAuth_* loader. APP = 0 with empty SYS fills through FillUnAuthList, APP != 0
        /// through FillUnAuthsys, and any other SYS through FillUnAuthRep.
        /// </summary>
        public GROUPS_REPORT(int Com_ID, int Group_ID, int APP, string SYS,int UNAUT)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                if (APP == 0 && SYS == String.Empty)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    FillUnAuthList(_DAL.Load_UNAuth_APP(Com_ID, Group_ID));

                }
                else if (APP != 0)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    FillUnAuthsys(_DAL.Load_UNAuth_SYS(APP, Com_ID, Group_ID));
                }
                else if (SYS != String.Empty)
                {
                    CoreComponents.Securities.DAL.GROUPS_REPORT_DAL _DAL = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                    FillUnAuthRep(_DAL.Load_UNAuth_REP(SYS, Com_ID, Group_ID));
                }
            }
            else
            {
                if (APP == 0 && SYS == String.Empty)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillUnAuthList(_DAL.Load_UNAuth_APP(Com_ID, Group_ID));

                }
                else if (APP != 0)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillUnAuthsys(_DAL.Load_UNAuth_SYS(APP, Com_ID, Group_ID));
                }
                else if (SYS != String.Empty)
                {
                    global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.GROUPS_REPORT_DAL_MySQL();
                    FillUnAuthRep(_DAL.Load_UNAuth_REP(SYS, Com_ID, Group_ID));
                }
            }
        }
        /// <summary>
        /// Reads ID and NAME per row and adds GREPORT(NAME, ID). NAME falls back to an empty string
        /// on DBNull, but ID has no such check: Convert.ToInt32 on DBNull throws
        /// InvalidCastException, which lands in the catch block.
        /// </summary>
        private void FillUnAuthList(IDataReader _dtrDataReader)
        {
            try
            {
                // The reader is closed once the rows are read, or when something throws.
                while (_dtrDataReader.Read())
                {
                    int _ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    String _NAME = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
              

                  
                    Add(new GREPORT(_NAME, _ID));
                }
            }
            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The caught exception is replaced by a plain Exception carrying its message and
                // its InnerException, so callers see type Exception and not the original type or
                // stack trace.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // finally runs on both paths; when every row reads without error, this is the only
                // place the reader is closed and disposed.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
        }
        /// <summary>
        /// Maps CODE, NAME and NAME2 to GREPORT(NAME, NAME2, CODE), with each column becoming an
        /// empty string on DBNull; the code is the last constructor argument, not the first.
        /// </summary>
        private void FillUnAuthsys(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    String _CODE = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : string.Empty;
                    String _NAME = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                    String _NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                    
                    

                    Add(new GREPORT(_NAME, _NAME2,_CODE));
                }
            }
            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
        }
        /// <summary>
        /// Reads CODE and REPORT_NAME, and passes REPORT_NAME as both name arguments, so a row with
        /// REPORT_NAME "Sales" and CODE "R1" becomes GREPORT("Sales", "Sales", "R1").
        /// </summary>
        private void FillUnAuthRep(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    String _CODE = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : string.Empty;
                    String _NAME = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;
                    String _NAME2 = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;



                    Add(new GREPORT(_NAME, _NAME2,_CODE));
                }
            }
            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
        }
        /// <summary>
        /// Same column mapping as FillUnAuthRep; here it serves the authorised report rows of the
        /// four-argument constructor.
        /// </summary>
        private void FillAuthRep(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    String _CODE = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : string.Empty;
                    String _NAME = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;
                    String _NAME2 = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;



                    Add(new GREPORT(_NAME, _NAME2,_CODE));
                }
            }
            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
        }
        /// <summary>
        /// Same mapping as FillUnAuthList, ID and NAME into GREPORT(NAME, ID); here it serves the
        /// authorised application rows.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    int _ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    String _NAME = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                    

                    Add(new GREPORT(_NAME, _ID));
                }
            }
            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
        }
    }
}
