using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Calvirix.Hipaa.App.DbDAL
{
    static class ClassReflection
    {
        private static readonly Dictionary<Type, SqlDbType> sqlTypes = new Dictionary<Type, SqlDbType> {
            { typeof(string), SqlDbType.VarChar },
            { typeof(int), SqlDbType.Int },
            { typeof(short), SqlDbType.SmallInt },
            { typeof(decimal), SqlDbType.Decimal },
            { typeof(DateTime), SqlDbType.DateTime },
            { typeof(char), SqlDbType.Char }
        };

        /// <summary>
        /// One nullable field per public property of a type listed above (Nullable too), named as the
        /// property; properties of other types (segments, lists, classes) are skipped.
        /// </summary>
        internal static List<DbField> GetProperties<T>(T obj)
        {
            List<DbField> fields = new List<DbField>();
            foreach (PropertyInfo pi in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                SqlDbType sqlType;
                if (sqlTypes.TryGetValue(type, out sqlType))
                    fields.Add(new DbField(pi.Name, pi.GetValue(obj), sqlType, true));
            }
            return fields;
        }
    }
}
