/*
 * Enumerates data types by explicit codes starting at 1; the default value 0 matches no member.
 */
using System;

namespace OBRITIX.Framework.DataAccess
{
    public enum MiberaDbType
    {
        Char=1,
        Clob=2,
        Date=3,
        Decimal=4,
        Int16=5,
        Int32=6,
        Int64=7,
        NVarChar=8,
        RefCursor=9,
        Varchar2=10,
        Blob=11
    }
}
