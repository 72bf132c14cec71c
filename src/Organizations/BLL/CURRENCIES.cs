/*
 * Holds one currency record, including fraction and formatting settings, in private fields behind
 * plain properties, and persists it through one of three data-access classes. Delete, Insert,
 * Update and Load each read UtilitiesBLL.CurrentDBType on every call. They create CURRENCIES_DAL
 * for Oracle, CURRENCIES_DAL_My_SQL for MySql, or CURRENCIES_DAL_SQL for any other value. A
 * positive _ID makes Update and Load use the ID-keyed calls, and any other _ID value makes them
 * use the calls without the ID. Delete clears _CODE afterwards, and the ID constructor and
 * getCurrencyByCode both end by calling Load, so creating or looking up an instance already reads
 * the database.
 */
namespace Organizations.BLL
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Organizations.DAL.DataBase;
	using JalvoTro.BLL;
	
	public class CURRENCIES
	{

	#region Private Members 

		private String _CODE;
		private String _NAME;
		private String _NAME2;
		private String _SIGN;
		private String _FRACTION_NAME;
		private String _FRACTION_NAME2;
		private String _FRACTION_SIGN;
		/// <summary>
		/// Nullable, so a missing rate is passed to the DAL as null rather than as 0.
		/// </summary>
		private Nullable<Decimal> _FRACTION_RATE;
		/// <summary>
		/// Nullable like FRACTION_RATE, and passed through to the DAL unchanged.
		/// </summary>
		private Nullable<Int32> _DECIMAL_PLACES;
		private String _FORMAT_MASK;
		private String _FORMAT_MASK_NG;
		/// <summary>
		/// Decides the DAL call in Update and Load: only a value above zero selects the ID-keyed
		/// call. Null compares false with 0, so it behaves like zero or a negative value.
		/// </summary>
		private Nullable<Int32> _ID;

		#endregion
				
		#region  Public Properties 

		/// <summary>
		/// Deletes by _CODE alone and returns the DAL's result string; _ID and the other fields
		/// keep their values.
		/// </summary>
		public String Delete()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				CURRENCIES_DAL _PropertiesAccess = new CURRENCIES_DAL();
				 String  ReturnResult=_PropertiesAccess.Delete(_CODE);
				// Runs after the DAL call, so the delete itself still sees the code. Afterwards
				// CODE reads null, and a later Delete, or an Update or Load without a positive
				// _ID, passes null as the code.
				_CODE =null;
				return ReturnResult;
			}
			else if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				CURRENCIES_DAL_My_SQL _PropertiesAccess = new CURRENCIES_DAL_My_SQL();
				 String  ReturnResult=_PropertiesAccess.Delete(_CODE);
				_CODE =null;
				return ReturnResult;
			}
			else
			{
				CURRENCIES_DAL_SQL _PropertiesAccess = new CURRENCIES_DAL_SQL();
				 String  ReturnResult=_PropertiesAccess.Delete(_CODE);
				_CODE =null;
				return ReturnResult;
			}
		}
	
		/// <summary>
		/// Gets or Sets CODE
		/// </summary>
		public String CODE
		{
		  get { return _CODE; }
		  set { _CODE = value; }
		}

		/// <summary>
		/// Gets or Sets NAME
		/// </summary>
		public String NAME
		{
		  get { return _NAME; }
		  set { _NAME = value; }
		}

		/// <summary>
		/// Gets or Sets NAME2
		/// </summary>
		public String NAME2
		{
		  get { return _NAME2; }
		  set { _NAME2 = value; }
		}

		/// <summary>
		/// Gets or Sets SIGN
		/// </summary>
		public String SIGN
		{
		  get { return _SIGN; }
		  set { _SIGN = value; }
		}

		/// <summary>
		/// Gets or Sets FRACTION_NAME
		/// </summary>
		public String FRACTION_NAME
		{
		  get { return _FRACTION_NAME; }
		  set { _FRACTION_NAME = value; }
		}

		/// <summary>
		/// Gets or Sets FRACTION_NAME2
		/// </summary>
		public String FRACTION_NAME2
		{
		  get { return _FRACTION_NAME2; }
		  set { _FRACTION_NAME2 = value; }
		}

		/// <summary>
		/// Gets or Sets FRACTION_SIGN
		/// </summary>
		public String FRACTION_SIGN
		{
		  get { return _FRACTION_SIGN; }
		  set { _FRACTION_SIGN = value; }
		}

		/// <summary>
		/// Gets or Sets FRACTION_RATE
		/// </summary>
		public Nullable<Decimal> FRACTION_RATE
		{
		  get { return _FRACTION_RATE; }
		  set { _FRACTION_RATE = value; }
		}

		/// <summary>
		/// Gets or Sets DECIMAL_PLACES
		/// </summary>
		public Nullable<Int32> DECIMAL_PLACES
		{
		  get { return _DECIMAL_PLACES; }
		  set { _DECIMAL_PLACES = value; }
		}

		/// <summary>
		/// Gets or Sets FORMAT_MASK
		/// </summary>
		public String FORMAT_MASK
		{
		  get { return _FORMAT_MASK; }
		  set { _FORMAT_MASK = value; }
		}

		/// <summary>
		/// Gets or Sets FORMAT_MASK_NG
		/// </summary>
		public String FORMAT_MASK_NG
		{
		  get { return _FORMAT_MASK_NG; }
		  set { _FORMAT_MASK_NG = value; }
		}

		/// <summary>
		/// Gets or Sets ID
		/// </summary>
		public Nullable<Int32> ID
		{
		  get { return _ID; }
		  set { _ID = value; }
		}

		#endregion	
	
	#region  Constructors
	public CURRENCIES()
	{
	}

	#endregion

	#region  EntityState
	/// <summary>
	/// Sets only _CODE and loads; when _ID is already positive, Load still uses the ID-keyed branch
	/// instead of this code.
	/// </summary>
	public void getCurrencyByCode(String CODE)
	{
		this._CODE=CODE;
		Load();
	}
	#endregion

		/// <summary>
		/// Loads right away, so building the object touches the database. With ID 5, Load goes to
		/// LoadByID. With ID 0, Load takes the non-ID branch while every other field, _CODE
		/// included, is still at its default.
		/// </summary>
		public CURRENCIES( Int32 ID)
		{
			this._ID = ID;
			Load();
		}
	#region  All Fields Constructor	
		
		/// <summary>
		/// Assigns every field from the arguments without any database call; use Insert or Update
		/// afterwards to persist.
		/// </summary>
		public CURRENCIES(String CODE, String NAME, String NAME2, String SIGN, String FRACTION_NAME, String FRACTION_NAME2, String FRACTION_SIGN, Nullable<Decimal> FRACTION_RATE, Nullable<Int32> DECIMAL_PLACES, String FORMAT_MASK, String FORMAT_MASK_NG, Nullable<Int32> ID)
		{
			this._CODE = CODE;
			this._NAME = NAME;
			this._NAME2 = NAME2;
			this._SIGN = SIGN;
			this._FRACTION_NAME = FRACTION_NAME;
			this._FRACTION_NAME2 = FRACTION_NAME2;
			this._FRACTION_SIGN = FRACTION_SIGN;
			this._FRACTION_RATE = FRACTION_RATE;
			this._DECIMAL_PLACES = DECIMAL_PLACES;
			this._FORMAT_MASK = FORMAT_MASK;
			this._FORMAT_MASK_NG = FORMAT_MASK_NG;
			this._ID = ID;
		}
	#endregion

	#region  Methods		
			/// <summary>
		/// Save a record to database
		/// </summary>
		public void Insert()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				CURRENCIES_DAL data = new CURRENCIES_DAL();
				// The DAL return value overwrites _CODE and the out parameter writes _ID, so both
				// keys come back from the database after the insert.
				this._CODE=data.Insert(this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, out _ID);
			}
			else if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				CURRENCIES_DAL_My_SQL data = new CURRENCIES_DAL_My_SQL();
				this._CODE=data.Insert(this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, out _ID);
			}
			else
			{
				CURRENCIES_DAL_SQL data = new CURRENCIES_DAL_SQL();
				this._CODE = data.Insert(this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, out _ID);
			}

		}


		/// <summary>
		/// Updates a record in the database
		/// </summary>
		public void Update()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				CURRENCIES_DAL _PropertiesAccess = new CURRENCIES_DAL();

				// With _ID at 12, UpdateByID gets 12 as its key; with _ID null or 0, Update
				// receives only the field values.
				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID( this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update( this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG);
				} 
			}
			else if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				CURRENCIES_DAL_My_SQL _PropertiesAccess = new CURRENCIES_DAL_My_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID( this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update( this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG);
				} 
			}
			else
			{
				CURRENCIES_DAL_SQL _PropertiesAccess = new CURRENCIES_DAL_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID(this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG, this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update(this._CODE, this._NAME, this._NAME2, this._SIGN, this._FRACTION_NAME, this._FRACTION_NAME2, this._FRACTION_SIGN, this._FRACTION_RATE, this._DECIMAL_PLACES, this._FORMAT_MASK, this._FORMAT_MASK_NG);
				} 
			}
		}
		
		/// <summary>
		/// Loads an instance from the database
		/// </summary>
		public void Load()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				CURRENCIES_DAL _PropertiesAccess = new CURRENCIES_DAL();

				// Same key rule as Update; the chosen loader receives the current field values by
				// ref.
				if (this._ID>0) 
				{ 
					// All twelve fields go by ref, so the DAL may replace any of them, including
					// _CODE and _ID, in one call.
					_PropertiesAccess.LoadByID(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
			}
			else if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				CURRENCIES_DAL_My_SQL _PropertiesAccess = new CURRENCIES_DAL_My_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.LoadByID(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
			}
			else
			{
				// Reached for any DBType other than Oracle or MySql; Delete, Insert and Update
				// fall through the same way.
				CURRENCIES_DAL_SQL _PropertiesAccess = new CURRENCIES_DAL_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.LoadByID(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SIGN, ref _FRACTION_NAME, ref _FRACTION_NAME2, ref _FRACTION_SIGN, ref _FRACTION_RATE, ref _DECIMAL_PLACES, ref _FORMAT_MASK, ref _FORMAT_MASK_NG, ref _ID);
				} 
			}
		}
		#endregion
	}
}
