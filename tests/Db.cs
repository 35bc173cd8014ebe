using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Calvirix.Hipaa.App.DbDAL;

/// <summary>
/// The tests' way to the SQL Server stand-in: rows they write for themselves and rows they read.
/// </summary>
static class Db
{
    internal static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["HipaaData"].ConnectionString;

    /// <summary>A short value no other test run uses.</summary>
    internal static string Tag()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    /// <summary>One row of the properties of row; returns its ID.</summary>
    internal static int Insert<T>(string table, T row)
    {
        using (DbCtx ctx = new DbCtx(ConnectionString))
        {
            int ID = DAL.Insert(table, ClassReflection.GetProperties(row), ctx);
            ctx.Commit();
            return ID;
        }
    }

    /// <summary>The rows of sql, whose @ID takes id.</summary>
    internal static DataTable Query(string sql, object id)
    {
        SqlDataAdapter da = new SqlDataAdapter(sql, ConnectionString);
        da.SelectCommand.Parameters.AddWithValue("@ID", id);
        DataTable table = new DataTable();
        da.Fill(table);
        return table;
    }
}
