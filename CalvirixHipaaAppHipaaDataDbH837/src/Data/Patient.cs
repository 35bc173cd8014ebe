using System;
using System.Collections.Generic;

using Calvirix.Hipaa.Data;

namespace Calvirix.Hipaa.Data.H837
{
    /// <summary>
    /// The patient loop of an 837 with the claims filed for that patient.
    /// </summary>
    public class Patient
    {
        public Person Person { get; set; }
        public string RelationshipCode { get; set; }
        public DateTime? DOD { get; set; }
        public string Pregnant { get; set; }
        public decimal? Weight { get; set; }
        public string CasualtyClaimNo { get; set; }
        public GenericSegment CasualtyClaimContact { get; set; }
        public List<Claim> Claims { get; set; } = new List<Claim>();
    }
}
