using System;
using System.Data.SqlClient;

namespace Calvirix.Hipaa.App.DbDAL
{
    /// <summary>
    /// One open connection with its transaction; what is not committed is rolled back on Dispose.
    /// </summary>
    class DbCtx : IDisposable
    {
        public DbCtx(string ConnectionString)
        {
            Connection = new SqlConnection(ConnectionString);
            Connection.Open();
            Transaction = Connection.BeginTransaction();
        }
        public SqlConnection Connection { get; private set; }
        public SqlTransaction Transaction { get; private set; }

        public void Commit()
        {
            Transaction.Commit();
        }

        public void Dispose()
        {
            // Disposing a transaction that was not committed rolls it back.
            Transaction.Dispose();
            Connection.Dispose();
        }
    }
}
