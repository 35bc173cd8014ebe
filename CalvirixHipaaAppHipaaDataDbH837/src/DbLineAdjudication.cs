/*
 * Writes each line adjudication of a service line to the LineAdjudications table, then posts its
 * line adjustments through DbPmtAdjustment, keyed by the ID that insert returned.
 */
using System;
using System.Collections.Generic;

using Data = Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.Data.Segment;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbLineAdjudication
    {
        internal static void Post(int ServiceLineID, List<LineAdjudication> adjudications, DbCtx ctx)
        {
            foreach (LineAdjudication adjudication in adjudications)
            {
                List<DbField> fields = new List<DbField>();
                fields.Add(new DbField("ServiceLineID", ServiceLineID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("OtherPayerID", adjudication.OtherPayerID, System.Data.SqlDbType.VarChar, true));
                // The procedure code is split into qualifier and code columns, so ProcedureCode
                // must be set on every adjudication.
                fields.Add(new DbField("ProcCodeQualifier", adjudication.ProcedureCode.Qualifier, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ProcCode", adjudication.ProcedureCode.Code, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("PaidAmount", adjudication.PaidAmount, System.Data.SqlDbType.Decimal, true));
                // RemainingPatientAmount is stored under the column name PatientAmount.
                fields.Add(new DbField("PatientAmount", adjudication.RemainingPatientAmount, System.Data.SqlDbType.Decimal, true));

                int ID = DAL.Insert("LineAdjudications", fields, ctx);

                DbPmtAdjustment.Post(ID, adjudication.LineAdjustments, ctx);
            }
        }
    }
}
