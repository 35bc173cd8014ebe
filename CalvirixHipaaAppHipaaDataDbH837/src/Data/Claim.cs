/*
 * Holds one parsed 837 claim as plain settable properties. Claim carries the fields and repeating
 * segments both claim kinds share. ClaimP adds the professional providers and the CR1, CR2 and CRC
 * list, and ClaimI adds the institutional providers, admission codes and a single CRC. Every list
 * and Notes starts empty, so callers can Add at once, while single segments and providers start
 * null, meaning absent. Patient.Claims stores them as Claim, so code needing subclass members must
 * test the runtime type.
 */
using System.Collections.Generic;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.Segment;

namespace Calvirix.Hipaa.Data.H837
{
    /// <summary>
    /// The parts of a claim shared by professional (ClaimP) and institutional (ClaimI) claims.
    /// </summary>
    public class Claim
    {
        public string PatientControlNo { get; set; }
        /// <summary>
        /// Nullable amounts keep "not given" (null) apart from a real zero; the same holds for
        /// PatientAmountPaid.
        /// </summary>
        public decimal? TotalCharge { get; set; }
        public string FacilityCodeQualifier { get; set; }
        public string FacilityCode { get; set; }
        public string ClaimFrequency { get; set; }
        public string ProviderSignature { get; set; }
        public string ProviderAcceptAssigment { get; set; }
        public string BenefitAssignment { get; set; }
        public string ROI { get; set; }
        public string PatientSignature { get; set; }
        public string RelatedCauseCode1 { get; set; }
        public string RelatedCauseCode2 { get; set; }
        public string RelatedCauseCode3 { get; set; }
        public string AutoAccidentStateCode { get; set; }
        public string AutoAccidentCountryCode { get; set; }
        public string SpecialProgram { get; set; }
        public string DelayReason { get; set; }
        public decimal? PatientAmountPaid { get; set; }

        /// <summary>
        /// One entry per other insurer; each is written with its own person, payer, providers and
        /// adjustments.
        /// </summary>
        public List<OtherSubscriber> OtherSubscribers { get; set; } = new List<OtherSubscriber>();
        public List<DiagCode> DiagCodes { get; set; } = new List<DiagCode>();
        public List<ServiceLine> ServiceLines { get; set; } = new List<ServiceLine>();
        public List<DTP> DTPs { get; set; } = new List<DTP>();
        public List<PWK> PWKs { get; set; } = new List<PWK>();
        public List<REF> REFs { get; set; } = new List<REF>();
        public List<K3> K3s { get; set; } = new List<K3>();
        /// <summary>
        /// CN1 and HCP hold at most one segment each, unlike the lists above, and stay null when
        /// the claim has none.
        /// </summary>
        public CN1 CN1 { get; set; }
        public HCP HCP { get; set; }
        public Notes Notes { get; set; } = new Notes();
    }

    /// <summary>
    /// ClaimP and ClaimI each declare their own RenderingProvider, ServiceFacility and
    /// ReferringProvider, so these are not reachable through a Claim reference.
    /// </summary>
    public class ClaimP : Claim
    {
        public Provider ReferringProvider { get; set; }
        public Provider ReferringPrimaryCare { get; set; }
        public Provider RenderingProvider { get; set; }
        public Provider ServiceFacility { get; set; }
        public Provider SupervisingProvider { get; set; }
        public Provider AmbulancePickUpLocation { get; set; }
        public Provider AmbulanceDropOffLocation { get; set; }
        public CR1 CR1 { get; set; }
        public CR2 CR2 { get; set; }
        public List<CRC> CRCs { get; set; } = new List<CRC>();
    }

    public class ClaimI : Claim
    {
        public Provider AttendingProvider { get; set; }
        public Provider OperatingPhysician { get; set; }
        public Provider OtherOperatingPhysician { get; set; }
        public Provider RenderingProvider { get; set; }
        public Provider ServiceFacility { get; set; }
        public Provider ReferringProvider { get; set; }
        public string AdmissionTypeCode { get; set; }
        public string AdmissionSourceCode { get; set; }
        public string PatientStatusCode { get; set; }
        /// <summary>
        /// A single CRC here, where ClaimP keeps a list of them.
        /// </summary>
        public CRC CRC { get; set; }
    }

    /// <summary>
    /// The claim's NTE notes: the qualifier is the note reference code, the code the text.
    /// </summary>
    public class Notes
    {
        public List<QuoteCode> Codes { get; set; } = new List<QuoteCode>();
    }

    public class DiagCode
    {
        public int N { get; set; }
        public string Qualifier { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Starts as an EdiDate with every field null, so a code with no date has a null Format,
        /// not a null EdiDate.
        /// </summary>
        public EdiDate EdiDate { get; set; } = new EdiDate();
        public decimal? Amount { get; set; }
        public decimal? Quantity { get; set; }
        public string VersionID { get; set; }
        public string IndustryCode { get; set; }
        public string YesNo { get; set; }
    }
}
