/*
 * Holds one user-to-port assignment and always reads and writes it through USER_PORTS_DAL_SQL,
 * whatever the database type. A row can be found by ID or by USERNAME and PortID. On each read,
 * Users builds a new USERS object from the stored username.
 */
using System;
using JalvoTro.BLL;

namespace Securities.BLL
{
	public class USER_PORTS
	{
		private int _ID;
		private string _USERNAME;
		private int _PortID;
		private int? _CRG_COM_ID;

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
			    // A null assignment stores the empty string, which is the value the Users getter
			    // treats as having no user.
			    _USERNAME = value ?? string.Empty;
			}
		}
	
		public int PortID 
		{
			get
			{ 
				return _PortID;
			}
			set
			{ 
				_PortID = value;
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

	    public USERS Users
	    {
	        get
	        {
	            // Only the empty string returns null here. Any other value, including a null field
	            // never set through USERNAME, gets a new USERS object filled by GetUserInfo.
	            if (_USERNAME != string.Empty)
	            {
                    USERS oUSER=new USERS();
                    oUSER.GetUserInfo(_USERNAME);
                    return oUSER;
                }
                return null;
	        }
	        set
	        {
                if(value!=null)
	                _USERNAME=value.USERNAME;
                else
	              _USERNAME=" ";

	        }
	    }

		public static int DomainUserPorts = 612;

		public enum UserStores
		{
			STR = 1,
			cAF = 2,
			TRN = 3
		}

		public USER_PORTS()
		{
		}
	
		public USER_PORTS(int ID)
		{
			_ID = ID;
			Load();
		}

		public USER_PORTS(string USERNAME, int PortID, int? CRG_COM_ID)
		{
			_USERNAME = USERNAME;
			_PortID = PortID;
			UserPorts_Get_By_USERNAME_PortID();
			// Assigned after the lookup, which can overwrite fields through ref, so the CRG_COM_ID
			// argument always wins over any value read from the database.
			_CRG_COM_ID = CRG_COM_ID;
		}
		public USER_PORTS(int ID, string USERNAME, int PortID, int? CRG_COM_ID)
		{
			_ID = ID;
			_USERNAME = USERNAME;
			_PortID = PortID;
			_CRG_COM_ID = CRG_COM_ID;
		}

		public void Insert()
		{
			DAL.DataBase.USER_PORTS_DAL_SQL oUSER_PORTS_DAL = new DAL.DataBase.USER_PORTS_DAL_SQL();
			// Convert.ToInt32 turns a null CRG_COM_ID into 0 for the insert, while Update passes
			// the nullable value as it is.
			_ID=oUSER_PORTS_DAL.Insert(Convert.ToString(_USERNAME), Convert.ToInt32(_PortID), Convert.ToInt32(_CRG_COM_ID));
		}


		public void Update()
		{
			DAL.DataBase.USER_PORTS_DAL_SQL oUSER_PORTS_DAL = new DAL.DataBase.USER_PORTS_DAL_SQL();
			oUSER_PORTS_DAL.Update(_ID, _USERNAME, _PortID, CRG_COM_ID);
		}

		// Delete By Primary Key
		public void Delete()
		{
			DAL.DataBase.USER_PORTS_DAL_SQL oUSER_PORTS_DAL = new DAL.DataBase.USER_PORTS_DAL_SQL();
			oUSER_PORTS_DAL.Delete(_ID);
			// Only ID is reset, to -1; the other fields keep their values.
			SetMembersDefaultValues();
		}
	
		public void Load()
        {
			DAL.DataBase.USER_PORTS_DAL_SQL oUSER_PORTS_DAL = new DAL.DataBase.USER_PORTS_DAL_SQL();
            oUSER_PORTS_DAL.Load(ref _ID, ref _USERNAME, ref _PortID, ref _CRG_COM_ID);
        }

		public void UserPorts_Get_By_USERNAME_PortID()
	    {
			DAL.DataBase.USER_PORTS_DAL_SQL oUSER_PORTS_DAL = new DAL.DataBase.USER_PORTS_DAL_SQL();
	        oUSER_PORTS_DAL.UserPorts_Get_By_USERNAME_PortID(ref _ID, ref _USERNAME, ref _PortID, ref _CRG_COM_ID);
	    }

		private void SetMembersDefaultValues()
		{
			_ID= -1;
		}
	}
}
