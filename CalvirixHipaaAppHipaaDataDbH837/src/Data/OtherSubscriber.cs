/*
 * Describes one other insurer of a claim: its SBR values, the subscriber person, the payer, the
 * providers as that payer names them, and its CAS adjustments. Person, payer and each provider may
 * stay null. The matching Post helpers then return null instead of inserting a row.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data;

namespace Calvirix.Hipaa.Data.H837
{
    /// <summary>
    /// Another insurer of the claim (loop 2320/2330): its SBR fields, person, payer and the
    /// providers as that payer knows them.
    /// </summary>
    public class OtherSubscriber
    {
        public string PayerResponsibility { get; set; }
        public string RelationshipCode { get; set; }
        public string GroupNumber { get; set; }

        /// <summary>
        /// Each of these may be null; DbPerson, DbPayer and DbProvider.Post return null for a null
        /// argument.
        /// </summary>
        public Person OtherSubscriberPerson { get; set; }
        public Payer OtherPayer { get; set; }
        public Provider OtherPayerReferringProvider { get; set; }
        public Provider OtherPayerReferringPrimaryCareProvider { get; set; }
        public Provider OtherPayerRenderingProvider { get; set; }
        public Provider OtherPayerServiceFacility { get; set; }
        public Provider OtherPayerSupervisingProvider { get; set; }
        public Provider OtherPayerBillingProvider { get; set; }
        public Provider OtherPayerAttendingProvider { get; set; }
        public Provider OtherPayerOperatingProvider { get; set; }
        public Provider OtherPayerOtherOperatingProvider { get; set; }

        /// <summary>
        /// DbPmtAdjustment.Post writes one Adjustments row for each item, using the
        /// OtherSubscribers row ID as parent.
        /// </summary>
        public List<PmtAdjustment> Adjustments { get; set; } = new List<PmtAdjustment>();
        /// <summary>
        /// Kept as a raw segment, with its elements in DataElement order.
        /// </summary>
        public GenericSegment MIA { get; set; }
    }

    /// <summary>
    /// One adjustment of a CAS segment.
    /// </summary>
    public class PmtAdjustment
    {
        public string GroupCode { get; set; }
        public string ReasonCode { get; set; }
        /// <summary>
        /// Sent to the database as Money and Quantity as Decimal; null goes in as DBNull.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal? Quantity { get; set; }
    }
}
