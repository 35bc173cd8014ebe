/*
 * Writes each claim of a patient to the Claims table, then fans its parts out to child tables
 * keyed by the new claim ID. Provider and location rows for the claim's roles are posted first
 * through DbProvider, because the claim row stores their IDs. Which roles are posted depends on
 * whether the claim is a ClaimP or a ClaimI. After the insert, other subscribers, diagnosis codes,
 * service lines, shared EDI segments and notes are written in turn through the caller's DbCtx, and
 * the type-specific segments come last.
 */
using System;
using System.Collections.Generic;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.Segment;
using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{
    static class DbClaim
    {
        /// <summary>
        /// Claims must not be null, since the foreach over it would throw; an empty collection
        /// writes nothing.
        /// </summary>
        internal static void Post(int patientID, ICollection<Claim> Claims, DbCtx ctx)
        {
            foreach (Claim claim in Claims)
            {
                // All ten role IDs are reset to null for each claim, so every role column is
                // always sent. Roles that do not apply to the claim's type go to the database as
                // null, and so does every role of a claim that is neither ClaimP nor ClaimI.
                int? ReferringProviderID = null;
                int? ReferringPrimaryCareID = null;
                int? RenderingProviderID = null;
                int? ServiceFacilityID = null;
                int? SupervisingProviderID = null;
                int? AmbulancePickUpLocationID = null;
                int? AmbulanceDropOffLocationID = null;
                int? AttendingProviderID = null;
                int? OperatingPhysicianID = null;
                int? OtherOperatingPhysicianID = null;

                if (claim is ClaimP)  // Professional Claim
                {
                    ClaimP claimP = claim as ClaimP;
                    // Each role is posted before the claim insert because its resulting ID is
                    // written into the claim row; whatever DbProvider.Post returns, null included,
                    // is stored as is.
                    ReferringProviderID = DbProvider.Post(claimP.ReferringProvider, ctx);
                    ReferringPrimaryCareID = DbProvider.Post(claimP.ReferringPrimaryCare, ctx);
                    RenderingProviderID = DbProvider.Post(claimP.RenderingProvider, ctx);
                    ServiceFacilityID = DbProvider.Post(claimP.ServiceFacility, ctx);
                    SupervisingProviderID = DbProvider.Post(claimP.SupervisingProvider, ctx);
                    AmbulancePickUpLocationID = DbProvider.Post(claimP.AmbulancePickUpLocation, ctx);
                    AmbulanceDropOffLocationID = DbProvider.Post(claimP.AmbulanceDropOffLocation, ctx);
                }
                else if (claim is ClaimI)
                {
                    ClaimI claimI = claim as ClaimI;
                    // Institutional claims post attending, operating and other operating providers
                    // in place of the professional-only referring primary care, supervising and
                    // ambulance roles.
                    AttendingProviderID = DbProvider.Post(claimI.AttendingProvider, ctx);
                    OperatingPhysicianID = DbProvider.Post(claimI.OperatingPhysician, ctx);
                    OtherOperatingPhysicianID = DbProvider.Post(claimI.OtherOperatingPhysician, ctx);
                    RenderingProviderID = DbProvider.Post(claimI.RenderingProvider, ctx);
                    ServiceFacilityID = DbProvider.Post(claimI.ServiceFacility, ctx);
                    ReferringProviderID = DbProvider.Post(claimI.ReferringProvider, ctx);
                }

                List<DbField> fields = new List<DbField>();

                // Only PatientID is passed with false as the final DbField argument; it is the
                // Patients row ID that DbPatient.Post hands in.
                fields.Add(new DbField("PatientID", patientID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("PatientControlNo", claim.PatientControlNo, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("TotalCharge", claim.TotalCharge, System.Data.SqlDbType.Money, true));
                fields.Add(new DbField("FacilityCodeQualifier", claim.FacilityCodeQualifier, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("FacilityCode", claim.FacilityCode, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ClaimFrequency", claim.ClaimFrequency, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ProviderSignature", claim.ProviderSignature, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ProviderAcceptAssigment", claim.ProviderAcceptAssigment, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("BenefitAssignment", claim.BenefitAssignment, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("ROI", claim.ROI, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("PatientSignature", claim.PatientSignature, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("RelatedCauseCode1", claim.RelatedCauseCode1, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("RelatedCauseCode2", claim.RelatedCauseCode2, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("RelatedCauseCode3", claim.RelatedCauseCode3, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("AutoAccidentStateCode", claim.AutoAccidentStateCode, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("AutoAccidentCountryCode", claim.AutoAccidentCountryCode, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("SpecialProgram", claim.SpecialProgram, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("DelayReason", claim.DelayReason, System.Data.SqlDbType.VarChar, true));
                // The model's PatientAmountPaid value is stored under the column name PatientPaid.
                fields.Add(new DbField("PatientPaid", claim.PatientAmountPaid, System.Data.SqlDbType.Money, true));

                //InstitutionalClaim fields
                if (!(claim is ClaimP) && (claim is ClaimI))
                {
                    // Admission type, admission source and patient status are added only for
                    // institutional claims; for any other claim these columns are left out of the
                    // insert entirely rather than sent as null.
                    ClaimI claimI = claim as ClaimI;
                    fields.Add(new DbField("AdmissionTypeCode", claimI.AdmissionTypeCode, System.Data.SqlDbType.Char, true));
                    fields.Add(new DbField("AdmissionSourceCode", claimI.AdmissionSourceCode, System.Data.SqlDbType.Char, true));
                    fields.Add(new DbField("PatientStatusCode", claimI.PatientStatusCode, System.Data.SqlDbType.Char, true));
                }

                fields.Add(new DbField("ReferringProviderID", ReferringProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ReferringPrimaryCareID", ReferringPrimaryCareID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("RenderingProviderID", RenderingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("ServiceFacilityID", ServiceFacilityID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("SupervisingProviderID", SupervisingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("AmbulancePickUpLocationID", AmbulancePickUpLocationID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("AmbulanceDropOffLocationID", AmbulanceDropOffLocationID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("AttendingProviderID", AttendingProviderID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("OperatingPhysicianID", OperatingPhysicianID, System.Data.SqlDbType.Int, true));
                fields.Add(new DbField("OtherOperatingPhysicianID", OtherOperatingPhysicianID, System.Data.SqlDbType.Int, true));

                // The insert must come before every child post below, since its returned value is
                // the ClaimID each child row is keyed by.
                int ClaimID = DAL.Insert("Claims", fields, ctx);



                DbOtherSubscribers.Post(ClaimID, claim, ctx);

                postDiagCodes(ClaimID, claim.DiagCodes, ctx);

                DbServiceLine.Post(ClaimID, claim.ServiceLines, ctx);

                // DTP, PWK, CN1, REF, K3 and HCP segments all go into the one ClaimSegments table
                // under ClaimID. A null single segment such as a missing CN1 or HCP is skipped by
                // DbEdiSegment.Post, so no row is written for it.
                foreach (DTP seg in claim.DTPs)
                    DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, seg, ctx);

                foreach (PWK seg in claim.PWKs)
                    DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, seg, ctx);

                DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, claim.CN1, ctx);

                foreach (REF seg in claim.REFs)
                    DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, seg, ctx);

                foreach (K3 seg in claim.K3s)
                    DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, seg, ctx);

                // Each coded note becomes one ClaimNotes row holding its qualifier and text.
                foreach (QuoteCode note in claim.Notes.Codes)
                    DbNote.Post("ClaimNotes", "ClaimID", ClaimID, note, ctx);

                DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, claim.HCP, ctx);

                // Type-specific segments are written only after all the shared ones above.
                if (claim is ClaimP)  // Professional Claim
                {
                    post837P(ClaimID, claim as ClaimP, ctx);
                }
                else if (claim is ClaimI)
                {
                    post837I(ClaimID, claim as ClaimI, ctx); 
                }
            }
        }

        /// <summary>
        /// Stores the professional-only CR1 and CR2 segments, each skipped when null, and every CRC
        /// in the list, all under the same ClaimID.
        /// </summary>
        private static void post837P(int ClaimID, ClaimP claim, DbCtx ctx)
        {
                DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, claim.CR1, ctx);
                DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, claim.CR2, ctx);
                foreach (CRC seg in claim.CRCs)
                    DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, seg, ctx);
        }

        /// <summary>
        /// Institutional claims carry a single CRC segment rather than a list; a null CRC writes
        /// nothing.
        /// </summary>
        private static void post837I(int ClaimID, ClaimI claim, DbCtx ctx)
        {
            DbEdiSegment.Post("ClaimSegments", "ClaimID", ClaimID, claim.CRC, ctx);
        }

        /// <summary>
        /// Writes one DiagnosticCodes row per code, keeping the code's own N as nth so its position
        /// on the claim survives; an empty list writes nothing.
        /// </summary>
        private static void postDiagCodes(int ClaimID, List<DiagCode> codes, DbCtx ctx)
        {
            foreach (DiagCode code in codes)
            {
                List<DbField> fields = new List<DbField>();

                fields.Add(new DbField("ClaimID", ClaimID, System.Data.SqlDbType.Int, false));
                fields.Add(new DbField("nth", code.N, System.Data.SqlDbType.SmallInt, false));
                fields.Add(new DbField("Qualifier", code.Qualifier, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("Code", code.Code, System.Data.SqlDbType.VarChar, true));
                // The code's EdiDate is split into three columns: its Format goes to
                // DateTimeQualifier, its Date to FromDate and its EndDate to ToDate.
                fields.Add(new DbField("DateTimeQualifier", code.EdiDate.Format, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("FromDate", code.EdiDate.Date, System.Data.SqlDbType.DateTime, true));
                fields.Add(new DbField("ToDate", code.EdiDate.EndDate, System.Data.SqlDbType.DateTime, true));
                fields.Add(new DbField("Amount", code.Amount, System.Data.SqlDbType.Money, true));
                fields.Add(new DbField("Quantity", code.Quantity, System.Data.SqlDbType.Decimal, true));
                fields.Add(new DbField("Version", code.VersionID, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("IndustryCode", code.IndustryCode, System.Data.SqlDbType.VarChar, true));
                fields.Add(new DbField("YesNo", code.YesNo, System.Data.SqlDbType.VarChar, true));
                DAL.Insert("DiagnosticCodes", fields, ctx);
            }
        }


    }
}
