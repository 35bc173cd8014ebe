/*
 * Writes a list of PmtAdjustment to the Adjustments table with one insert per item, all under one
 * parent row ID, inside the caller's DbCtx transaction.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbPmtAdjustment
    {
        /// <summary>
        /// One Adjustments row per adjustment; parentID is an OtherSubscribers or a
        /// LineAdjudications ID.
        /// </summary>
        internal static void Post(int parentID, List<PmtAdjustment> adjustments, DbCtx ctx)
        {
            // An empty list inserts nothing; a null list throws NullReferenceException at the
            // foreach.
            foreach (PmtAdjustment adjustment in adjustments)
            {
                List<DbField> fields = new List<DbField>();
                // ParentID is the only field marked not nullable; null values in the others go in
                // as DBNull through DAL.Insert.
                fields.Add(new DbField("ParentID", parentID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("GroupCode", adjustment.GroupCode, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ReasonCode", adjustment.ReasonCode, System.Data.SqlDbType.VarChar, true));
                // Amount goes in as Money while Quantity stays Decimal, for example 30 and null
                // for a CO/45 adjustment.
                fields.Add(new DbField("Amount", adjustment.Amount, System.Data.SqlDbType.Money, true));
                fields.Add(new DbField("Quantity", adjustment.Quantity, System.Data.SqlDbType.Decimal, true));
                DAL.Insert("Adjustments", fields, ctx);
            }
        }
    }
}
