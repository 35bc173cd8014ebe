/*
 * Stores raw EDI segments as rows that hold the segment ID, the data elements joined into one
 * tab-separated string, and the component delimiter. Two overloads insert into EdiSegments with no
 * parent key and return the new ID for the caller to link. The others insert into a caller-named
 * table under a caller-named parent key column. Every overload writes nothing for a null segment
 * or an empty element list.
 */
using System;
using System.Collections.Generic;

using Calvirix.Hipaa.Data;
using Data = Calvirix.Hipaa.Data;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbEdiSegment
    {
        /// <summary>
        /// Returns null without inserting for a null segment; otherwise it returns the ID from the
        /// EdiSegments insert.
        /// </summary>
        internal static int? Post(GenericSegment segment, DbCtx ctx)
        {
            if (segment == null) return null;
            return Post(segment.DataElement, segment.ComponentDeDelimiter, ctx);
        }

        internal static int? Post(List<string> values, char? delimiter, DbCtx ctx)
        {
            if (values == null || values.Count == 0) return null;

            List<DbField> fields = new List<DbField>();
            fields.Add(new DbField("SegmentID", segmentID(values), System.Data.SqlDbType.Char, false));
            fields.Add(new DbField("DEs", segment2String(values), System.Data.SqlDbType.VarChar, true));
            fields.Add(new DbField("CompDelimiter", delimiter, System.Data.SqlDbType.Char, true));

            return DAL.Insert("EdiSegments", fields, ctx);
        }

        internal static void Post(string table, string ParentIdField, int ParentID, GenericSegment segment, DbCtx ctx)
        {
            if (segment == null) return;
            Post(table, ParentIdField, ParentID, segment.DataElement, segment.ComponentDeDelimiter, ctx);
        }

        /// <summary>
        /// A null or empty list writes nothing; each element goes through the single-segment
        /// overload, which skips null entries.
        /// </summary>
        internal static void Post(string table, string ParentIdField, int ParentID, List<GenericSegment> segments, DbCtx ctx)
        {
            if (segments == null || segments.Count == 0) return;

            foreach (GenericSegment segment in segments)
                Post(table, ParentIdField, ParentID, segment, ctx);
        }

        internal static int? Post(string table, string ParentIdField, int ParentID, List<string> values, char? delimiter, DbCtx ctx)
        {
            if (values == null || values.Count == 0) return null;

            List<DbField> fields = new List<DbField>();
            fields.Add(new DbField(ParentIdField, ParentID, System.Data.SqlDbType.Int, false));
            fields.Add(new DbField("SegmentID", segmentID(values), System.Data.SqlDbType.Char, false));
            fields.Add(new DbField("DEs", segment2String(values), System.Data.SqlDbType.VarChar, true));
            fields.Add(new DbField("CompDelimiter", delimiter, System.Data.SqlDbType.Char, true));

            return DAL.Insert(table, fields, ctx);
        }

        /// <summary>
        /// Uses the first element as the ID only when it has one to three characters, and "???"
        /// otherwise. For example, ["CLM","A1"] gives "CLM", while an empty or four-character first
        /// element gives "???".
        /// </summary>
        private static string segmentID(List<string> values)
        {
            string ID = "???";
            if (values != null && values.Count > 0)
            {
                string value = values[0];
                if (!string.IsNullOrEmpty(value))
                {
                    int l = value.Length;
                    if (l > 0 && l < 4)
                        ID = value;
                }
            }
            return ID;
        }

        /// <summary>
        /// Joins the elements with tabs, then drops the single leading tab the loop leaves, so
        /// ["DTP","472","D8"] becomes "DTP\t472\tD8". A null element adds only its tab, and an
        /// empty list yields null.
        /// </summary>
        private static string segment2String(List<string> values)
        {
            string str = null;
            if (values != null)
            {
                foreach (string value in values)
                    str = str + "\t" + value;
                if (str != null && str.Length > 0 && str.Substring(0, 1) == "\t")
                    str = str.Substring(1, str.Length - 1);
            }

            return str;
        }
    }
}
