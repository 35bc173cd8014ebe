/*
 * Writes a claim's other subscribers to the OtherSubscribers table, choosing the professional or
 * institutional set of provider roles by the claim's type. For each subscriber, the person, the
 * payer and every provider role are posted first so their IDs can go into the subscriber row. That
 * row starts from the field list ClassReflection builds from the subscriber. The new
 * OtherSubscribers ID then keys that subscriber's payment adjustments through DbPmtAdjustment.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.Segment;
using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    class DbOtherSubscribers
    {
        /// <summary>
        /// A null claim writes nothing, and so does a claim that is neither ClaimP nor ClaimI,
        /// because neither check matches.
        /// </summary>
        internal static void Post(int ClaimID, Claim claim, DbCtx ctx)
        {
            if (claim == null) return;

            List<OtherSubscriber> OtherSubs = claim.OtherSubscribers;

            if (claim is ClaimP)       //other subscriber for Professinal claim
                OtherSubsP(ClaimID, OtherSubs, ctx);

            if (claim is ClaimI)       //other subscriber for Institutional claim
                OtherSubsI(ClaimID, OtherSubs, ctx);
        }

        /// <summary>
        /// The subscriber list must not be null, since the foreach over it would throw; an empty
        /// list writes nothing.
        /// </summary>
        private static void OtherSubsP(int ClaimID, List<OtherSubscriber> OtherSubs, DbCtx ctx)
        {
            foreach (OtherSubscriber Sub in OtherSubs)
            {
                int? PersonID = DbPerson.Post(Sub.OtherSubscriberPerson, ctx);
                int? PayerID = DbPayer.Post(Sub.OtherPayer, ctx);

                // The reflected properties form the base of the row, and the key and role columns
                // are appended after them.
                List<DbField> fields = ClassReflection.GetProperties<OtherSubscriber>(Sub);

                fields.Add(new DbField("ClaimID", ClaimID, System.Data.SqlDbType.Int, false));
                // Professional subscribers carry no MIA segment, so MiaID is always sent as null
                // here to keep the column present.
                fields.Add(new DbField("MiaID", null, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("PersonID", PersonID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("PayerID", PayerID, System.Data.SqlDbType.Int, true));


                int? ReferringProviderID = DbProvider.Post(Sub.OtherPayerReferringProvider, ctx);
                int? ReferringPrimaryCareProviderID = DbProvider.Post(Sub.OtherPayerReferringPrimaryCareProvider, ctx);
                int? RenderingProviderID = DbProvider.Post(Sub.OtherPayerRenderingProvider, ctx);
                int? ServiceFacilityID = DbProvider.Post(Sub.OtherPayerServiceFacility, ctx);
                int? SupervisingProviderID = DbProvider.Post(Sub.OtherPayerSupervisingProvider, ctx);
                int? BillingProviderID = DbProvider.Post(Sub.OtherPayerBillingProvider, ctx);

                fields.Add(new DbField("ReferringProviderID", ReferringProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ReferringPrimaryCareProviderID", ReferringPrimaryCareProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("RenderingProviderID", RenderingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ServiceFacilityID", ServiceFacilityID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("SupervisingProviderID", SupervisingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("BillingProviderID", BillingProviderID, System.Data.SqlDbType.Int, true));

                int ID = DAL.Insert("OtherSubscribers", fields, ctx);

                // Adjustments can only be posted after the insert, since they are keyed by its
                // returned ID.
                DbPmtAdjustment.Post(ID, Sub.Adjustments, ctx);
            }
        }

        /// <summary>
        /// Mirrors OtherSubsP but uses institutional roles and stores the MIA segment.
        /// </summary>
        private static void OtherSubsI(int ClaimID, List<OtherSubscriber> OtherSubs, DbCtx ctx)
        {
            foreach (OtherSubscriber Sub in OtherSubs)
            {
                int? PersonID = DbPerson.Post(Sub.OtherSubscriberPerson, ctx);
                int? PayerID = DbPayer.Post(Sub.OtherPayer, ctx);

                List<DbField> fields = ClassReflection.GetProperties<OtherSubscriber>(Sub);

                fields.Add(new DbField("ClaimID", ClaimID, System.Data.SqlDbType.Int, false));

                // The MIA segment is stored in EdiSegments with no parent key, so the link runs
                // the other way. Its new row ID, or null when MIA is absent or empty, is written
                // into this subscriber's MiaID column.
                int? MiaID = DbEdiSegment.Post(Sub.MIA, ctx);
                fields.Add(new DbField("MiaID", MiaID, System.Data.SqlDbType.Int, true));

                fields.Add(new DbField("PersonID", PersonID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("PayerID", PayerID, System.Data.SqlDbType.Int, true));


                // Institutional roles replace the professional referring primary care and
                // supervising roles with attending, operating and other operating providers;
                // service facility, rendering, referring and billing are posted on both paths.
                int? AttendingProviderID = DbProvider.Post(Sub.OtherPayerAttendingProvider, ctx);
                int? OperatingProviderID = DbProvider.Post(Sub.OtherPayerOperatingProvider, ctx);
                int? OtherOperatingProviderID = DbProvider.Post(Sub.OtherPayerOtherOperatingProvider, ctx);
                int? ServiceFacilityID = DbProvider.Post(Sub.OtherPayerServiceFacility, ctx);
                int? RenderingProviderID = DbProvider.Post(Sub.OtherPayerRenderingProvider, ctx);
                int? ReferringProviderID = DbProvider.Post(Sub.OtherPayerReferringProvider, ctx);
                int? BillingProviderID = DbProvider.Post(Sub.OtherPayerBillingProvider, ctx);

                fields.Add(new DbField("AttendingProviderID", AttendingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("OperatingProviderID", OperatingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("OtherOperatingProviderID", OtherOperatingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ServiceFacilityID", ServiceFacilityID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("RenderingProviderID", RenderingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ReferringProviderID", ReferringProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("BillingProviderID", BillingProviderID, System.Data.SqlDbType.Int, true));

                int ID = DAL.Insert("OtherSubscribers", fields, ctx);
                DbPmtAdjustment.Post(ID, Sub.Adjustments, ctx);
            }
        }

        /// <summary>
        /// Joins the MIA elements with tabs and strips the leading tab, the same way DbEdiSegment
        /// joins segment elements; ["MIA","0"] gives "MIA\t0", and a null list gives null.
        /// </summary>
        private static string MIAstring(List<string> mia)
        {
            string str = null;
            if (mia != null)
            {
                foreach (string value in mia)
                    str = str + "\t" + value;
                if (str != null && str.Length > 0 && str.Substring(0, 1) == "\t")
                    str = str.Substring(1, str.Length - 1);
            }

            return str;
        }


    }
}
