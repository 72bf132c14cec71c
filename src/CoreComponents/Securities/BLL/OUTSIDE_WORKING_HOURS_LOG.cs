/*
 * Plain data holder for one log entry: a user's login time and when and by whom the entry was
 * created.
 */
using System;
using JalvoTro.BLL;
using CoreComponents.Securities.DAL.Business;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.BLL
{
    public class OUTSIDE_WORKING_HOURS_LOG
    {
        public int ID { get; set; }
        public string USERNAME { get; set; }
        public DateTime LOGIN_DATE { get; set; }
        public DateTime CREATION_DATE { get; set; }
        public string CREATED_BY { get; set; }
    }
}
