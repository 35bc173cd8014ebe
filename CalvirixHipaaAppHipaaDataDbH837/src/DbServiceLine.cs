/*
 * Stores a claim's service lines. For each line it inserts a ServiceLines row under ClaimID and
 * takes the new row's identity. It then passes that ID to DbLineAdjudication.Post for the line's
 * adjudications, all in the caller's transaction.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbServiceLine
    {
        /// <summary>
        /// One ServiceLines row per line, then its adjudications; each ProcedureCode must not be
        /// null.
        /// </summary>
        internal static void Post(int ClaimID, List<ServiceLine> lines, DbCtx ctx)
        {
            foreach (ServiceLine line in lines)
            {
                List<DbField> fields = new List<DbField>();
                fields.Add(new DbField("ClaimID", ClaimID, System.Data.SqlDbType.Int, false));
                // A null ProcedureCode throws NullReferenceException here; if the caller then
                // disposes ctx without Commit, every row of the transaction is rolled back.
                fields.Add(new DbField("ProcCodeQualifier", line.ProcedureCode.Qualifier, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ProcCode", line.ProcedureCode.Code, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ChargeAmount", line.ChargeAmount, System.Data.SqlDbType.Money, true));
                fields.Add(new DbField("Units", line.Units, System.Data.SqlDbType.Decimal, true));

                // The ID is taken before the adjudications are posted, because they need it as
                // their parent.
                int ID = DAL.Insert("ServiceLines", fields, ctx);

                DbLineAdjudication.Post(ID, line.LineAdjudications, ctx);
            }
        }
    }
}
