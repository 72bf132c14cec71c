/*
 * Holds one user work-time entry keyed by an integer ID and reads and writes it through
 * USERS_WORK_TIME_DAL when UtilitiesBLL.CurrentDBType is Oracle, and through
 * USERS_WORK_TIME_DAL_MySQL for any other value. Insert, Update, Delete and Load all work by ID,
 * and Insert takes the new ID from the DAL's return value. CHECK_TIME_VALIDITY is separate from
 * the stored entry: it uses the username and CRG_COM_ID passed to it and leaves its answer in
 * IS_VALIDATE rather than returning it.
 */
using System;
using JalvoTro.BLL;

namespace Securities.BLL
{
	public class USERS_WORK_TIME
	{
	
		private int _ID;
		private string _USERNAME;
		private DateTime _START_TIME;
		private DateTime _END_TIME;
		private int? _DAY;
		private int? _CRG_COM_ID;
		/// <summary>
		/// Set only by CHECK_TIME_VALIDITY or the IS_VALIDATE setter. No constructor or Load
		/// touches it, so it reads false until a check has run.
		/// </summary>
		private bool _IS_VALIDATE;

		public bool IS_VALIDATE
		{
		    get { return _IS_VALIDATE; }
		    set { _IS_VALIDATE = value; }
		}

	    public int ID 
		{
			get
			{ 
				return _ID;
			}
			set
			{ 
				_ID = value;
			}
		}
	
		public string USERNAME
		{
			get
			{ 
				return _USERNAME;
			}
			set
			{ 
				_USERNAME = value;
			}
		}
	
		public DateTime START_TIME 
		{
			get
			{ 
				return _START_TIME;
			}
			set
			{ 
				_START_TIME = value;
			}
		}
	
		public DateTime END_TIME 
		{
			get
			{ 
				return _END_TIME;
			}
			set
			{ 
				_END_TIME = value;
			}
		}
	
		public int? DAY
		{
			get
			{ 
				return _DAY;
			}
			set
			{ 
				_DAY = value;
			}
		}
	
		public int? CRG_COM_ID
		{
			get
			{ 
				return _CRG_COM_ID;
			}
			set
			{ 
				_CRG_COM_ID = value;
			}
		}
	
		public USERS_WORK_TIME()
		{
		}
	
		/// <summary>
		/// Loads during construction. Load passes every field by ref, so the DAL call can replace
		/// any of them, including ID.
		/// </summary>
		public USERS_WORK_TIME(int ID)
		{
			_ID = ID;
			Load();
		}

		/// <summary>
		/// Copies values without any database access. IS_VALIDATE is not among the arguments, so it
		/// stays false.
		/// </summary>
		public USERS_WORK_TIME(int ID, string USERNAME, DateTime START_TIME, DateTime END_TIME, int? DAY, int? CRG_COM_ID)
		{
			_ID = ID;
			_USERNAME = USERNAME;
			_START_TIME = START_TIME;
			_END_TIME = END_TIME;
			_DAY = DAY;
			_CRG_COM_ID = CRG_COM_ID;
		}

		public void Insert()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{

                DAL.DataBase.USERS_WORK_TIME_DAL oUSERS_WORK_TIME = new DAL.DataBase.USERS_WORK_TIME_DAL();
                // The ID passed in is overwritten with the DAL's return value, so read ID after
                // Insert to get the value to use with Update, Delete or Load.
                _ID = oUSERS_WORK_TIME.Insert(_ID, _USERNAME, _START_TIME, _END_TIME, _DAY, _CRG_COM_ID);
            }
            else
            {
                DAL.DataBase.USERS_WORK_TIME_DAL_MySQL OUSERS_WORK_TIME_DAL_MySQL = new DAL.DataBase.USERS_WORK_TIME_DAL_MySQL();
                _ID = OUSERS_WORK_TIME_DAL_MySQL.Insert(_ID, _USERNAME, _START_TIME, _END_TIME, _DAY, _CRG_COM_ID);
            }
        }

		public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.USERS_WORK_TIME_DAL oUSERS_WORK_TIME_DAL = new DAL.DataBase.USERS_WORK_TIME_DAL();
                oUSERS_WORK_TIME_DAL.Update(_ID, _USERNAME, _START_TIME, _END_TIME, _DAY, _CRG_COM_ID);
            }
            else
            {
                DAL.DataBase.USERS_WORK_TIME_DAL_MySQL OUSERS_WORK_TIME_DAL_MySQL = new DAL.DataBase.USERS_WORK_TIME_DAL_MySQL();
                OUSERS_WORK_TIME_DAL_MySQL.Update(_ID, _USERNAME, _START_TIME, _END_TIME, _DAY, _CRG_COM_ID);
            }
        }

		public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                DAL.DataBase.USERS_WORK_TIME_DAL OUSERS_WORK_TIME = new DAL.DataBase.USERS_WORK_TIME_DAL();
                // Only the ID identifies the row. The DAL's string result is returned unchanged,
                // and the fields here are not cleared.
                return OUSERS_WORK_TIME.Delete(_ID);
            }
            else
            {
                DAL.DataBase.USERS_WORK_TIME_DAL_MySQL OUSERS_WORK_TIME_DAL_MySQL = new DAL.DataBase.USERS_WORK_TIME_DAL_MySQL();
                return OUSERS_WORK_TIME_DAL_MySQL.Delete(_ID);
            }
        }
	
		public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                DAL.DataBase.USERS_WORK_TIME_DAL oUSERS_WORK_TIME_DAL = new DAL.DataBase.USERS_WORK_TIME_DAL();
                oUSERS_WORK_TIME_DAL.Load(ref _ID, ref _USERNAME, ref _START_TIME, ref _END_TIME, ref _DAY, ref _CRG_COM_ID);
            }
            else
            {
                DAL.DataBase.USERS_WORK_TIME_DAL_MySQL OUSERS_WORK_TIME_DAL_MySQL = new DAL.DataBase.USERS_WORK_TIME_DAL_MySQL();
                OUSERS_WORK_TIME_DAL_MySQL.Load(ref _ID, ref _USERNAME, ref _START_TIME, ref _END_TIME, ref _DAY, ref _CRG_COM_ID);
            }
        }

        //This function tells whether the user can access the system at the current time or not
        public void CHECK_TIME_VALIDITY(string USERNAME,int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.USERS_WORK_TIME_DAL oUSERS_WORK_TIME_DAL = new DAL.DataBase.USERS_WORK_TIME_DAL();
                // The answer is written into _IS_VALIDATE by ref, and the field's current value is
                // passed in as well. Callers read IS_VALIDATE after this call; the object's own
                // USERNAME and CRG_COM_ID fields are neither used nor changed.
                oUSERS_WORK_TIME_DAL.CHECK_TIME_VALIDITY(USERNAME, CRG_COM_ID, ref _IS_VALIDATE);
            }
            else
            {
                DAL.DataBase.USERS_WORK_TIME_DAL_MySQL OUSERS_WORK_TIME_DAL_MySQL = new DAL.DataBase.USERS_WORK_TIME_DAL_MySQL();
                OUSERS_WORK_TIME_DAL_MySQL.CHECK_TIME_VALIDITY(USERNAME, CRG_COM_ID, ref _IS_VALIDATE);
            }
        }
    }
}
