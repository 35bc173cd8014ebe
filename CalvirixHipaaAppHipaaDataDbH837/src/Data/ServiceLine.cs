/*
 * Models a claim's service lines. Each ServiceLine holds its procedure code, charge, units and a
 * list of LineAdjudication, and each adjudication holds another payer's result with its own
 * PmtAdjustment list.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data;

namespace Calvirix.Hipaa.Data.H837
{
    public class ServiceLine
    {
        /// <summary>
        /// Must be set before DbServiceLine.Post, which reads its Qualifier and Code directly.
        /// </summary>
        public QuoteCode ProcedureCode { get; set; }
        public decimal? ChargeAmount { get; set; }
        public decimal? Units { get; set; }
        public List<LineAdjudication> LineAdjudications { get; set; } = new List<LineAdjudication>();
    }

    /// <summary>
    /// What another payer did with the line (SVD), with its CAS adjustments.
    /// </summary>
    public class LineAdjudication
    {
        public string OtherPayerID { get; set; }
        public QuoteCode ProcedureCode { get; set; }
        public decimal? PaidAmount { get; set; }
        public decimal? RemainingPatientAmount { get; set; }
        public List<PmtAdjustment> LineAdjustments { get; set; } = new List<PmtAdjustment>();
    }
}
