/*
 * Loads company image records into an in-memory list from whichever database the application is
 * configured for. Each constructor reads UtilitiesBLL.CurrentDBType and picks the Oracle, MySQL or
 * SQL data-access class, and every one of those branches hands the returned data reader to
 * FillList. FillList empties the list and builds one COMPANIES_IMAGES per row, so after
 * construction the collection holds only the rows the chosen branch produced. The collection keeps
 * no link to the database after the reader is closed.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace CoreComponents.Organizations.BLL.Collections
{
    /// <summary>
    /// Summary description for COMPANIES_IMAGES_COLLECTION
    /// </summary>
    public class COMPANIES_IMAGES_COLLECTION : List<CoreComponents.Organizations.COMPANIES_IMAGES>
    {
        #region Constractors
        /// <summary>
        /// Builds the list of images for one company, with COM_ID as the key: the Oracle and MySQL
        /// readers are asked for that company directly, while the last branch loads everything and
        /// then narrows it.
        /// </summary>
        public COMPANIES_IMAGES_COLLECTION(int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.COMPANIES_IMAGES_DAL COMPANIES_IMAGES_DAL = new Organizations.DAL.COMPANIES_IMAGES_DAL();
                FillList(COMPANIES_IMAGES_DAL.LoadAll(COM_ID));
            }
            else  if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL COMPANIES_IMAGES_DAL = new Organizations.DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                FillList(COMPANIES_IMAGES_DAL.LoadAll(COM_ID));
            }
            else
            {
                // Any type other than Oracle or MySql falls through to this branch. This LoadAll
                // takes no company id, so the other companies' images are dropped here.
                Organizations.DAL_SQL.COMPANIES_IMAGES_DAL_SQL COMPANIES_IMAGES_DAL = new Organizations.DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
                FillList(COMPANIES_IMAGES_DAL.LoadAll());
                RemoveAll(oImage => oImage.CRG_COM_ID != COM_ID);
            }
        }


        /// <summary>
        /// Advanced Search
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Code"></param>
        /// <param name="Type"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="CAM_APP_ID"></param>
        public COMPANIES_IMAGES_COLLECTION(string Name, string Code, int Type, int CRG_COM_ID, int CAM_APP_ID)
        {
            // Runs the advanced search with the same five criteria on every database type, so the
            // filtering rules belong to each data-access Search method and not to this class.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.COMPANIES_IMAGES_DAL COMPANIES_IMAGES_DAL = new Organizations.DAL.COMPANIES_IMAGES_DAL();
                FillList(COMPANIES_IMAGES_DAL.Search(Name, Code, Type, CRG_COM_ID, CAM_APP_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL COMPANIES_IMAGES_DAL = new Organizations.DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                FillList(COMPANIES_IMAGES_DAL.Search(Name, Code, Type, CRG_COM_ID, CAM_APP_ID));
            }
            else
            {
                Organizations.DAL_SQL.COMPANIES_IMAGES_DAL_SQL COMPANIES_IMAGES_DAL = new Organizations.DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
                FillList(COMPANIES_IMAGES_DAL.Search(Name, Code, Type, CRG_COM_ID, CAM_APP_ID));
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Turns each reader row into a COMPANIES_IMAGES, in reader order, and then closes and
        /// disposes the reader, which this method takes ownership of. The initial Clear() means a
        /// call replaces any existing entries instead of appending. ID, TYPE and CRG_COM_ID go
        /// through Convert.ToInt32, which throws on a database NULL.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            Clear();
            while (_dtrDataReader.Read())
            {
                CoreComponents.Organizations.COMPANIES_IMAGES _eCOMPANIES_IMAGES;
                Int32 _Id = Convert.ToInt32(_dtrDataReader["ID"]);
                // A database NULL arrives as DBNull.Value rather than null, and DBNull.ToString()
                // gives an empty string, so NULL names, codes, URLs and application names all end
                // up as "".
                string _Name = _dtrDataReader["NAME"] != null ? _dtrDataReader["NAME"].ToString() : string.Empty;
                string _Code = _dtrDataReader["CODE"] != null ? _dtrDataReader["CODE"].ToString() : string.Empty;
                Int32 _Type = Convert.ToInt32(_dtrDataReader["TYPE"]);
                string _Url = _dtrDataReader["URL"].ToString();
                Int32 _CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                Int32? _CAM_APP_ID;
                // CAM_APP_ID is the only nullable number on the entity; a NULL column becomes a
                // null Int32? instead of throwing in Convert.ToInt32.
                if (_dtrDataReader["CAM_APP_ID"]!= DBNull.Value)
                {
                    _CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                }
                else
                {
                    _CAM_APP_ID = null;
                }

                string _APPLICATION_NAME = _dtrDataReader["APPLICATION_NAME"] != null ? _dtrDataReader["APPLICATION_NAME"].ToString() : string.Empty;
                _eCOMPANIES_IMAGES = new CoreComponents.Organizations.COMPANIES_IMAGES(_Id, _Name,_Code, _Type, _Url, _CRG_COM_ID, _CAM_APP_ID, _APPLICATION_NAME);
                Add(_eCOMPANIES_IMAGES);
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

        #endregion
    }
}
