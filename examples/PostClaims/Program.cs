/*
 * Builds a sample Patient in memory, posts it with DbPatient.Post and reads it back with
 * RetrieveById using the returned ID. It then posts a second patient whose Pregnant value differs
 * and prints the exception message. SamplePatient adds one ClaimP and one ClaimI. Common fills
 * what both share, and Segment builds any GenericSegment subclass from its element strings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.Segment;
using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.HipaaDataDb.H837;

namespace PostClaims
{
    /// <summary>
    /// Posts one patient with a professional and an institutional claim, reads it back, then
    /// shows a patient that is rejected.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            string ConnectionString = ConfigurationManager.ConnectionStrings["HipaaData"].ConnectionString;

            // The int returned by Post is the key RetrieveById reads the stored patient back by.
            int ID = DbPatient.Post(ConnectionString, 1, SamplePatient("SMITH"));
            DbPatient stored = DbPatient.RetrieveById(ConnectionString, ID);
            Console.WriteLine("Posted patient " + ID + ": PersonID " + stored.PersonID + ", created " + stored.Created);

            // This person meets every rule DbValidate.USPerson checks: last name set, two-letter
            // state, five-digit ZIP. Only Pregnant differs from the posted sample.
            Patient bad = SamplePatient("JONES");
            bad.Pregnant = "YES";
            // Any exception from Post, not only a validation one, is caught and its message
            // printed.
            try
            {
                DbPatient.Post(ConnectionString, 1, bad);
            }
            catch (Exception e)
            {
                Console.WriteLine("Rejected: " + e.Message);
            }
        }

        internal static Patient SamplePatient(string LastName)
        {
            Patient patient = new Patient();
            // "NY" matches the two-letter state pattern and "10001" the five-digit ZIP pattern in
            // DbValidate.USPerson.
            patient.Person = new Person { LastName = LastName, FirstName = "JOHN", State = "NY", Zip = "10001", BirthDate = new DateTime(1970, 5, 1), Gender = "M" };
            patient.RelationshipCode = "19";
            patient.Pregnant = "Y";
            patient.Weight = 180.5m;
            patient.CasualtyClaimNo = "CC-1";
            // Elements in segment order; ToString gives "PER*IC*JOHN DOE*TE*5551234567".
            patient.CasualtyClaimContact = Segment<GenericSegment>("PER", "IC", "JOHN DOE", "TE", "5551234567");

            // The professional claim's other subscriber gets a null MIA; only the institutional
            // one carries an MIA.
            ClaimP claimP = Common(new ClaimP(), "P-1", null);
            claimP.RenderingProvider = new Provider { EntityCode = "82", Name = "RENDERING MD", IdQualifier = "XX", IdCode = "1234567890" };
            claimP.ReferringProvider = new Provider { EntityCode = "DN", Name = "REFERRING MD" };
            claimP.AmbulancePickUpLocation = new Provider { EntityCode = "PW", Address = "1 MAIN ST", City = "ALBANY", State = "NY", Zip = "12207" };
            claimP.CR1 = Segment<CR1>("CR1", "LB", "140");
            // Empty strings keep element positions, so "M" sits at index 9 of DataElement and
            // ToString gives "CR2*********M".
            claimP.CR2 = Segment<CR2>("CR2", "", "", "", "", "", "", "", "", "M");
            claimP.CRCs.Add(Segment<CRC>("CRC", "07", "Y", "01"));
            claimP.CRCs.Add(Segment<CRC>("CRC", "E1", "Y", "L1"));
            patient.Claims.Add(claimP);

            ClaimI claimI = Common(new ClaimI(), "I-1", Segment<GenericSegment>("MIA", "0", "", "100"));
            claimI.AttendingProvider = new Provider { EntityCode = "71", Name = "ATTENDING MD" };
            claimI.OperatingPhysician = new Provider { EntityCode = "72", Name = "OPERATING MD" };
            claimI.AdmissionTypeCode = "1";
            claimI.AdmissionSourceCode = "7";
            claimI.PatientStatusCode = "01";
            // ClaimI takes a single CRC where ClaimP took a list of two.
            claimI.CRC = Segment<CRC>("CRC", "ZZ", "Y", "65");
            patient.Claims.Add(claimI);
            return patient;
        }

        /// <summary>
        /// The parts both claim types carry; the MIA goes on the other subscriber.
        /// </summary>
        static T Common<T>(T claim, string PatientControlNo, GenericSegment MIA) where T : Claim
        {
            // Being generic, Common hands back the same ClaimP or ClaimI typed as passed, so
            // callers set subclass members without a cast.
            claim.PatientControlNo = PatientControlNo;
            claim.TotalCharge = 150m;
            claim.FacilityCodeQualifier = "B";
            claim.FacilityCode = "11";
            claim.ClaimFrequency = "1";
            claim.PatientAmountPaid = 20m;

            // Each call makes a new OtherSubscriber, so the two claims share no subscriber object;
            // MIA is whatever segment the caller passed.
            OtherSubscriber sub = new OtherSubscriber { PayerResponsibility = "S", RelationshipCode = "18", GroupNumber = "GRP1", MIA = MIA };
            sub.OtherSubscriberPerson = new Person { LastName = "DOE", FirstName = "JANE" };
            sub.OtherPayer = new Payer { Name = "OTHER PAYER", IdQualifier = "PI", IdCode = "PAYER2" };
            sub.OtherPayerBillingProvider = new Provider { EntityCode = "85", IdQualifier = "G2", IdCode = "B1" };
            sub.Adjustments.Add(new PmtAdjustment { GroupCode = "CO", ReasonCode = "45", Amount = 30m });
            claim.OtherSubscribers.Add(sub);

            claim.DiagCodes.Add(new DiagCode { N = 1, Qualifier = "ABK", Code = "J020" });
            // The first code keeps its default empty EdiDate; this one gets a D8 format with a
            // single date and no EndDate.
            claim.DiagCodes.Add(new DiagCode { N = 2, Qualifier = "ABF", Code = "R509", EdiDate = new EdiDate { Format = "D8", Date = new DateTime(2026, 12, 1) } });

            ServiceLine line = new ServiceLine { ProcedureCode = new QuoteCode { Qualifier = "HC", Code = "99213" }, ChargeAmount = 150m, Units = 1 };
            // ProcedureCode is the same QuoteCode instance as the line's, so changing one changes
            // both. The amounts add up to the 150 charge: 100 paid, 30 CO adjustment on the
            // subscriber and 20 PR patient amount.
            LineAdjudication adjudication = new LineAdjudication { OtherPayerID = "PAYER2", ProcedureCode = line.ProcedureCode, PaidAmount = 100m, RemainingPatientAmount = 20m };
            adjudication.LineAdjustments.Add(new PmtAdjustment { GroupCode = "PR", ReasonCode = "2", Amount = 20m, Quantity = 1 });
            line.LineAdjudications.Add(adjudication);
            claim.ServiceLines.Add(line);

            claim.DTPs.Add(Segment<DTP>("DTP", "431", "D8", "20261201"));
            claim.PWKs.Add(Segment<PWK>("PWK", "OZ", "BM"));
            claim.REFs.Add(Segment<REF>("REF", "G1", "AUTH1"));
            claim.K3s.Add(Segment<K3>("K3", "STATE DATA"));
            claim.CN1 = Segment<CN1>("CN1", "02", "150");
            claim.HCP = Segment<HCP>("HCP", "00", "150");
            claim.Notes.Codes.Add(new QuoteCode { Qualifier = "ADD", Code = "SEE ATTACHED" });
            return claim;
        }

        /// <summary>
        /// The new() constraint lets one helper build any segment subclass. Elements keep their
        /// order with the segment ID first, and each segment gets ':' as its component delimiter.
        /// </summary>
        static T Segment<T>(params string[] elements) where T : GenericSegment, new()
        {
            return new T { DataElement = new List<string>(elements), ComponentDeDelimiter = ':' };
        }
    }
}
