using System;

namespace Calvirix.Hipaa.App.DbDAL
{
    static class Util
    {
        /// <summary>
        /// A column value as DateTime?: null for DBNull.
        /// </summary>
        internal static DateTime? C2DateTime(object value)
        {
            if (value == null || value == DBNull.Value) return null;
            return (DateTime)value;
        }
    }
}
