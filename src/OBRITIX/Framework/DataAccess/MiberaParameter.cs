/*
 * Holds named database command parameters, each with a direction, value, type and size, and a list
 * that finds them by name. The constructors and the name setter store every name in upper case,
 * and lookups upper-case both sides, so "id" and "Id" match the same entry. Name lookups scan the
 * list in order and use the first match. Adding a duplicate name is not rejected.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace OBRITIX.Framework.DataAccess
{
    #region MiberaParameter
    public class MiberaParameter
    {
        #region Fields
        private ParameterDirection _Direction;
        private object _Value;
        private string _ParameterName;
        private MiberaDbType _dbType;
        private int _Size;
        #endregion
        #region Properties
        public ParameterDirection Direction
        {
            get { return _Direction; }
            set { _Direction = value; }
        }
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public string ParameterName
        {
            // Upper-casing on read as well as on write keeps every name comparison
            // case-insensitive.
            get { return _ParameterName.ToUpper(); }//!important
            set { _ParameterName = value.ToUpper(); }
        }
        public MiberaDbType dbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }
        public int Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Direction and Size stay at their defaults here, and Value stays null; callers set them
        /// through the properties afterwards.
        /// </summary>
        public MiberaParameter(string parameterName, MiberaDbType dbType)
        {
            _ParameterName = parameterName.ToUpper();
            _dbType = dbType;
        }
        public MiberaParameter(string parameterName, object value)
        {
            _ParameterName = parameterName.ToUpper();
            _Value = value;
        }
        #endregion
    }
    #endregion
    #region MiberaParameterCollection
    public class MiberaParameterCollection : List<MiberaParameter>
    {
        public MiberaParameterCollection()
        {

        }

        /// <summary>
        /// Adds a parameter to the collection.
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="dbType">Database type of the parameter.</param>
        /// <returns>added param.</returns>
        public MiberaParameter Add(string name, MiberaDbType dbType)
        {
            MiberaParameter param = new MiberaParameter(name, dbType);
            param.ParameterName = name.ToUpper();
            param.dbType = dbType;
            base.Add(param);
            return param;
        }

        public MiberaParameter this[string parameterName]
        {
            get
            {
                // When the name is absent, IndexOf gives -1, and the base indexer then throws
                // ArgumentOutOfRangeException instead of returning null; check Contains first if
                // the name may be missing.
                return base[this.IndexOf(parameterName.ToUpper())];
            }
            set
            {
                base[this.IndexOf(parameterName.ToUpper())] = value;
            }
        }

        public void RemoveAt(string parameterName)
        {
            // An unknown name reaches the base RemoveAt as -1 and throws in the same way as the
            // indexer.
            base.RemoveAt(this.IndexOf(parameterName.ToUpper()));
        }

        public bool Contains(string parameterName)
        {
            return (-1 != this.IndexOf(parameterName.ToUpper()));
        }

        /// <summary>
        /// Returns the zero-based position of the first parameter whose name equals the argument
        /// after upper-casing, or -1 if none does; for example, in [A, B, A] the name "a" gives 0.
        /// </summary>
        public int IndexOf(string parameterName)
        {
            int pos = 0;
            foreach (MiberaParameter p in this)
            {
                if (parameterName.ToUpper() == p.ParameterName.ToUpper())
                    return pos;
                pos++;
            }
            return -1;
        }

        /// <summary>
        /// Adds a new parameter to the in-memory parameter collection.
        /// </summary>
        /// <param name="parameterName">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>The index of the added parameter.</returns>
        public int Add(string parameterName, object value)
        {
            base.Add(new MiberaParameter(parameterName.ToUpper(), value));
            // The base Add appends at the end, so the new index is Count - 1; adding to a list of
            // three returns 3.
            return this.Count - 1;
        }

    }
    #endregion
}
