using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Calvirix.Hipaa.App.DbDAL
{
    static class DAL
    {
        /// <summary>
        /// Inserts one row of the fields, each sent as a parameter, in ctx's transaction, and
        /// returns the new row's ID.
        /// </summary>
        internal static int Insert(string table, List<DbField> fields, DbCtx ctx)
        {
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", fields.Select(f => f.Name))
                + ") VALUES (" + string.Join(", ", fields.Select(f => "@" + f.Name)) + "); SELECT SCOPE_IDENTITY()";
            using (SqlCommand command = new SqlCommand(sql, ctx.Connection, ctx.Transaction))
            {
                foreach (DbField field in fields)
                {
                    SqlParameter p = command.Parameters.Add("@" + field.Name, field.Type);
                    p.IsNullable = field.Nullable;
                    p.Value = field.Value ?? DBNull.Value;
                }
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }
}
