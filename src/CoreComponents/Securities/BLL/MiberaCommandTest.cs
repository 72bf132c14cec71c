/*
 * Returns every TestClass row through the data class for the configured database type: the
 * CoreComponents class for Oracle, and the MySQL class for any other. No state is kept between
 * calls.
 */
using System.Collections.Generic;
using JalvoTro.BLL;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.BLL;

namespace CoreComponents.Securities.BLL
{
    public class MiberaCommandTest
    {
        #region Service Methods

       

        public List<TestClass> LoadAll()
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MiberaCommandTest_DAL _DAL = new MiberaCommandTest_DAL();
                return _DAL.LoadAll();
            }
            else
            {
                global::Securities.DAL.DataBase.MiberaCommandTest_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.MiberaCommandTest_DAL_MySQL();
                return _DAL.LoadAll();
            }

        }
        #endregion
    }
}
