/*
 * Holds one country record in private fields behind plain properties, and moves it to and from the
 * database through one of three data-access classes. Delete, Insert, Update and Load each read
 * UtilitiesBLL.CurrentDBType on every call. They build a fresh COUNTRIES_DAL for Oracle,
 * COUNTRIES_DAL_My_SQL for MySql, or COUNTRIES_DAL_SQL for any other value. Update and Load then
 * choose between an ID-keyed call and a call without the ID by testing whether _ID is above zero.
 * The lookup helpers only set one key field and then call Load, so which key is used depends on
 * what _ID already holds.
 */
namespace Organizations.BLL
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.Serialization;
	using Organizations.DAL.DataBase;
	using JalvoTro.BLL;

	[System.Serializable()]
	public class COUNTRIES
	{

	#region Private Members 

		private Nullable<Int32> _COUNTRY_NO;
		private String _CODE;
		private String _NAME;
		private String _NAME2;
		private String _NATIONALITY;
		private String _NATIONALITY2;
		/// <summary>
		/// Not nullable, so a new instance carries 0 here and Insert or Update send that 0 unless
		/// PHONE_CODE was set.
		/// </summary>
		private Int32 _PHONE_CODE;
		private String _CRG_CUR_CODE;
		/// <summary>
		/// Steers Update and Load: a value above zero selects the ID-keyed DAL call. Null, zero or
		/// a negative value fall back to the other call, because a lifted comparison of a null
		/// Nullable&lt;Int32&gt; with 0 is false.
		/// </summary>
		private Nullable<Int32> _ID;

		#endregion
				
		#region  Public Properties 

		/// <summary>
		/// Deletes by _CODE alone, whatever _ID holds, and hands back the string the chosen DAL
		/// returns; the instance fields are left unchanged.
		/// </summary>
		public String Delete()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				COUNTRIES_DAL _PropertiesAccess = new COUNTRIES_DAL();
				return _PropertiesAccess.Delete(_CODE);
			}
			else	if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				COUNTRIES_DAL_My_SQL _PropertiesAccess = new COUNTRIES_DAL_My_SQL();
				return _PropertiesAccess.Delete(_CODE);
			}
			else
			{
				// Any DBType other than Oracle and MySql lands here, so a new database type added
				// to the enum would silently use this class.
				COUNTRIES_DAL_SQL _PropertiesAccess = new COUNTRIES_DAL_SQL();
				return _PropertiesAccess.Delete(_CODE);
			}
		}
	
		/// <summary>
		/// Gets or Sets COUNTRY_NO
		/// </summary>
		[DataMember()]
		public Nullable<Int32> COUNTRY_NO
		{
		  get { return _COUNTRY_NO; }
		  set { _COUNTRY_NO = value; }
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
		/// Gets or Sets NATIONALITY
		/// </summary>
		public String NATIONALITY
		{
		  get { return _NATIONALITY; }
		  set { _NATIONALITY = value; }
		}

		/// <summary>
		/// Gets or Sets NATIONALITY2
		/// </summary>
		public String NATIONALITY2
		{
		  get { return _NATIONALITY2; }
		  set { _NATIONALITY2 = value; }
		}

		/// <summary>
		/// Gets or Sets PHONE_CODE
		/// </summary>
		public Int32 PHONE_CODE
		{
		  get { return _PHONE_CODE; }
		  set { _PHONE_CODE = value; }
		}

		/// <summary>
		/// Gets or Sets CRG_CUR_CODE
		/// </summary>
		public String CRG_CUR_CODE
		{
		  get { return _CRG_CUR_CODE; }
		  set { _CRG_CUR_CODE = value; }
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
	public COUNTRIES()
	{
	}

	#endregion

	#region EntityProperties

			/// <summary>
			/// Sets only _CODE before loading. If _ID is already positive from an earlier load,
			/// Load still takes the ID-keyed branch. Clear ID first to look up by code.
			/// </summary>
			public void getCountriesByCode(String CODE)
			{
				this._CODE = CODE;
				this.Load();
			}

				/// <summary>
		/// Loads an instance from the database
		/// </summary>		
		public void GetCountryByID(Int32 ID)
		{
			// The new ID is above zero only for positive arguments; GetCountryByID(0) therefore
			// takes the non-ID Load branch with whatever _CODE holds.
			this._ID = ID;
			this.Load();
		}
	#endregion

	#region  All Fields Constructor	
		
		/// <summary>
		/// Only copies the arguments into the fields; nothing is read from or written to the
		/// database until a method below is called.
		/// </summary>
		public COUNTRIES(Nullable<Int32> COUNTRY_NO, String CODE, String NAME, String NAME2, String NATIONALITY, String NATIONALITY2, Int32 PHONE_CODE, String CRG_CUR_CODE, Nullable<Int32> ID)
		{
			this._COUNTRY_NO = COUNTRY_NO;
			this._CODE = CODE;
			this._NAME = NAME;
			this._NAME2 = NAME2;
			this._NATIONALITY = NATIONALITY;
			this._NATIONALITY2 = NATIONALITY2;
			this._PHONE_CODE = PHONE_CODE;
			this._CRG_CUR_CODE = CRG_CUR_CODE;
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
				COUNTRIES_DAL data = new COUNTRIES_DAL();
				// The DAL result replaces _CODE and _ID is filled through the out parameter, so
				// after Insert the instance reflects what the database stored; for example, an _ID
				// of null before the call becomes whatever value the DAL assigns.
				this._CODE=data.Insert(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,out _ID);
			}
			else	if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				COUNTRIES_DAL_My_SQL data = new COUNTRIES_DAL_My_SQL();
				this._CODE=data.Insert(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,out _ID);
			}
			else
			{
				COUNTRIES_DAL_SQL data = new COUNTRIES_DAL_SQL();
				this._CODE=data.Insert(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,out _ID);
			}

		}


		/// <summary>
		/// Updates a record in the database
		/// </summary>
		public void Update()
		{
			if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.Oracle)
			{
				COUNTRIES_DAL _PropertiesAccess = new COUNTRIES_DAL();

				// With _ID at 7, UpdateByID receives 7 as the key; with _ID null or 0, Update is
				// called with the fields only and no ID.
				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE);
				} 
			}
			else	if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				COUNTRIES_DAL_My_SQL _PropertiesAccess = new COUNTRIES_DAL_My_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE);
				} 
			}
			else
			{
				COUNTRIES_DAL_SQL _PropertiesAccess = new COUNTRIES_DAL_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.UpdateByID(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE,this._ID);
				} 
				else 
				{ 
					_PropertiesAccess.Update(this._COUNTRY_NO, this._CODE, this._NAME, this._NAME2, this._NATIONALITY, this._NATIONALITY2, this._PHONE_CODE, this._CRG_CUR_CODE);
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
				COUNTRIES_DAL _PropertiesAccess = new COUNTRIES_DAL();

				// Same key rule as Update: a positive _ID loads by ID, otherwise the call without
				// ID runs with the current field values passed in.
				if (this._ID>0) 
				{ 
					// Every field is passed by ref, so the DAL can overwrite all of them,
					// including _ID and _CODE, in one call.
					_PropertiesAccess.LoadByID(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
			}
			else	if (UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
			{
				COUNTRIES_DAL_My_SQL _PropertiesAccess = new COUNTRIES_DAL_My_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.LoadByID(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
			}
			else
			{
				COUNTRIES_DAL_SQL _PropertiesAccess = new COUNTRIES_DAL_SQL();

				if (this._ID>0) 
				{ 
					_PropertiesAccess.LoadByID(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
				else 
				{ 
					_PropertiesAccess.Load(ref _COUNTRY_NO, ref _CODE, ref _NAME, ref _NAME2, ref _NATIONALITY, ref _NATIONALITY2, ref _PHONE_CODE, ref _CRG_CUR_CODE,ref _ID);
				} 
			}
		}
		#endregion
	}
}
