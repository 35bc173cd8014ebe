/*
 * Runs SELECT queries against EDI remittance tables (EdiIsa, Edi835, ClaimPmts, ServicelinePmts,
 * PmtAdjustments) and loads each result into a named table of a DataSet shared with the caller.
 * Each search method builds a SQL string, adding WHERE conditions only for the filters given, and
 * passes it to search, which drops any table of the same name before filling it again, so a
 * repeated search replaces rows rather than adding to them. Claim searches share one joined SELECT
 * that adds patient and insured names and IDs. Service-line results then get derived code and
 * modifier columns for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Calvirix.Hipaa.App.SqlUtil;
using System.Windows.Forms;

namespace Calvirix.Hipaa.PaymentAnalytics
{
    /// <summary>
    /// Holds the DataSet and connection string given at construction; every query writes into that
    /// DataSet, so callers read results through their own reference to it.
    /// </summary>
    class SearchClaim
    {
        private string _con;
        /// <summary>
        /// Owned by the caller; because search removes and rebuilds tables, a reference to an
        /// earlier DataTable object does not show later results.
        /// </summary>
        private DataSet _ds;
        internal SearchClaim(DataSet ds, string conString)
        {
            _ds = ds;
            _con = conString;
        }
        // Search EdiIsa table
        internal void SearchISA(string senderQ, string sender, string ControlNo, string tbl)
        {
            string s = "Select * from EdiIsa ";
            string wq = "";
            // A filter is skipped when it is null or empty; "AND " is added only after an earlier
            // condition, so with only sender given the clause is just " Sender = ...".
            if (!string.IsNullOrEmpty(senderQ)) wq = " SenderQualifier = " + SqlUtil.Quote(senderQ);
            if (!string.IsNullOrEmpty(sender))
            {
                if (wq.Length > 0) wq += "AND ";
                wq += " Sender = " + SqlUtil.Quote(sender);
            }
            if (!string.IsNullOrEmpty(ControlNo))
            {
                if (wq.Length > 0) wq += "AND ";
                wq += " ControlNumber = " + SqlUtil.Quote(ControlNo);
            }
            // With no filters the WHERE keyword is left out and every EdiIsa row is returned.
            if (!string.IsNullOrEmpty(wq)) s += " WHERE " + wq;
            search(s, tbl);
        }
        // Search Edi835 table
        internal void SearchBatchesByDate(DateTime dtFrom, DateTime dtTo, string tbl)
        {
          // BETWEEN includes both bounds; each date is written with the current culture's short
          // date pattern and quoted as a string.
          string s = "Select * from Edi835 Where PaymentDate between " + SqlUtil.Quote(dtFrom.ToShortDateString()) + " AND " + SqlUtil.Quote(dtTo.ToShortDateString());
          search(s, tbl);
        }
        // Search claim table
        internal void SearchClaimByPatientNumber(string PatientNo, string tbl)
        {
            string s = SelectClaimPmt();
            // Single quotes are doubled so a value like O'Neil stays inside the literal; an empty
            // patient number returns all claim payments.
            if (!string.IsNullOrEmpty(PatientNo )) s += " WHERE C.PatientControlNo = '"+ PatientNo.Replace("'", "''") + "'";
            search(s, tbl);
        }
        internal void SearchClaimByPatientName(string sFirst, string sLast, string tbl)
        {
            string wq = null;
            // wq starts null, and += on a null string treats it as empty, so the first condition
            // becomes the whole clause; names match as prefixes, so "Sm" finds "Smith".
            if (sLast.Length > 0) wq += " P.Last like '" + sLast.Replace("'", "''") + "%'";
            if (sFirst.Length > 0)
            {
                // The separator is added only after a last-name condition, e.g. last "Sm" and
                // first "J" give " P.Last like 'Sm%' And  P.First like 'J%'".
                if (sLast.Length > 0) wq += " And ";
                wq += " P.First like '" + sFirst.Replace("'", "''") + "%'";
            }
            string s = SelectClaimPmt();
            if (!string.IsNullOrEmpty(wq)) s += " WHERE " + wq;
            search(s, tbl);

        }
        internal void SearchClaimByInsuredName(string sFirst, string sLast, string tbl)
        {
            string wq = null;
            if (sLast.Length > 0) wq += " I.Last like '" + sLast.Replace("'", "''") + "%'";
            if (sFirst.Length > 0)
            {
                if (sLast.Length > 0) wq += " And ";
                wq += " I.First like '" + sFirst.Replace("'", "''") + "%'";
            }
            string s = SelectClaimPmt();
            if (!string.IsNullOrEmpty(wq) ) s += " WHERE " + wq;
            search(s, tbl);
        }
        internal void SearchClaimByServiceStartDate(DateTime dtFrom, DateTime dtTo, string tbl)
        {
            string s = SelectClaimPmt();
            // Neither date is optional here: both are always applied as an inclusive range on
            // ServiceStartDate.
            s += " WHERE C.ServiceStartDate between '" + dtFrom.ToShortDateString() + "' and '"+dtTo.ToShortDateString()+"'";
            search(s, tbl);

        }
        private string SelectClaimPmt()
        {
            return "Select C.*, (P.first+' '+P.last) as PatientName, (P.IdCodeQualifier+':'+P.IdCode) as PatientID,"
                + "(I.first+' '+I.last) as InsuredName, (I.IdCodeQualifier+':'+I.IdCode) as InsuredID"
                + " FROM ClaimPmts C Inner Join EntityNames P on C.PatientNameId=P.ID Inner Join EntityNames I on C.InsuredNameId=I.ID ";
        }
        // get lines of serviceLine payment
        internal void GetServiceLines(int ClaimPmtID, string tbl)
        {
            // ClaimPmtID is an int, so it is appended without quotes.
            string s = "Select * from ServicelinePmts where ClaimPmtId=" + ClaimPmtID.ToString();
            search(s, tbl);
            // Runs after the fill so the derived columns go onto the freshly loaded table.
            processSL(tbl);
        }
        private void processSL(string tbl)
        {
            DataTable dt = _ds.Tables[tbl];
            // The HCPCS check stops the columns from being derived twice on the same table.
            if (!dt.Columns.Contains("HCPCS"))
            {
                DataColumn dc = new DataColumn("HCPCS", typeof(string));
                dc.AllowDBNull = true;
                dt.Columns.Add(dc);
                dc = new DataColumn("Modifiers", typeof(string));
                dc.AllowDBNull = true;
                dt.Columns.Add(dc);
                dc = new DataColumn("OriginalHCPCS", typeof(string));
                dc.AllowDBNull = true;
                dt.Columns.Add(dc);
                dc = new DataColumn("OriginalModifiers", typeof(string));
                dc.AllowDBNull = true;
                dt.Columns.Add(dc);
                foreach (DataRow dr in dt.Rows)
                {
                    // Qualifier and code are joined by a colon, e.g. "A" and "123" give "A:123";
                    // DBNull parts become empty strings, leaving ":" when both are null.
                    dr["HCPCS"] = dr["AdjudicatedPC_Qualifier"].ToString() + ":" + dr["AdjudicatedPC_Code"].ToString();
                    // The four modifiers are joined with no separator, e.g. "AB" and "CD" give
                    // "ABCD".
                    dr["Modifiers"] = dr["AdjudicatedPC_Modifier1"].ToString()
                        + dr["AdjudicatedPC_Modifier2"].ToString() + dr["AdjudicatedPC_Modifier3"].ToString() + dr["AdjudicatedPC_Modifier4"].ToString();
                    dr["OriginalHCPCS"] = dr["OriginalPC_Qualifier"].ToString() + ":" + dr["OriginalPC_Code"].ToString();
                    dr["OriginalModifiers"] = dr["OriginalPC_Modifier1"].ToString()
                        + dr["OriginalPC_Modifier2"].ToString() + dr["OriginalPC_Modifier3"].ToString() + dr["OriginalPC_Modifier4"].ToString();
                }
                // Accepting changes marks the computed values as original, so the rows do not show
                // as modified to later change tracking.
                dt.AcceptChanges();
            }
        }
        // get claim and service line payment Adjustment
        internal void GetClaimAdjustments(int ClaimPmtID, string tbl)
        {
            // Returns the adjustments linked to a claim payment by ClaimPmtId.
            string s = "Select * from PmtAdjustments where ClaimPmtId=" + ClaimPmtID.ToString();
            search(s, tbl);
        }
        internal void GetSLinesAdjustments(int ServiceLinePmtID, string tbl)
        {
            // Queries the same table by ServiceLinePmtId for line-level adjustments.
            string s = "Select * from PmtAdjustments where ServiceLinePmtId=" + ServiceLinePmtID.ToString();
            search(s, tbl);
        }
        /// <summary>
        /// Shared by every query method: Fill opens and closes the connection itself, and the using
        /// block disposes it afterwards.
        /// </summary>
        private void search(string sSql, string tbl)
        {
            using (SqlConnection myConnection = new SqlConnection(_con))
            {
                SqlCommand myCommand = new SqlCommand(sSql, myConnection);
                SqlDataAdapter da = new SqlDataAdapter(myCommand);
                // Removing the old table first makes Fill build a new schema from this query;
                // otherwise rows and columns from a different earlier query could be merged into
                // the same table.
                if (_ds.Tables.Contains(tbl)) _ds.Tables.Remove(tbl);
                da.Fill(_ds, tbl);
            }
        }
    }
}
