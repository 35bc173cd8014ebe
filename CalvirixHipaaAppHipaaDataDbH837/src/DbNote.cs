/*
 * Inserts one coded note as a row in a caller-named table under a caller-named parent key column,
 * storing its qualifier as RefCode and its code as Description.
 */
using System;
using System.Collections.Generic;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.Segment;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbNote
    {
        internal static int Post(string table, string ParentIdField, int ParentID, QuoteCode note, DbCtx ctx)
        {
            // A null note inserts nothing and returns 0 instead of a row ID.
            if (note == null) return 0;

            List<DbField> fields = new List<DbField>();
            fields.Add(new DbField(ParentIdField, ParentID, System.Data.SqlDbType.Int, false));
            fields.Add(new DbField("RefCode", note.Qualifier, System.Data.SqlDbType.Char, false));
            fields.Add(new DbField("Description", note.Code, System.Data.SqlDbType.VarChar, true));

            return DAL.Insert(table, fields, ctx);
        }


    }
}
