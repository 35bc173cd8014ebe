/*
 * Exercises DbPatient.Post and DbPatient.RetrieveById against the database by posting the sample
 * patient from PostClaims.Program, then following foreign keys from the returned patient ID
 * through claims, other subscribers, service lines and their child rows. Each test puts a fresh
 * tag in a person's name so that it can find and count its own rows apart from rows left by other
 * runs. The two failure tests require that bad input throws and that no Persons row carrying the
 * tag remains.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Calvirix.Hipaa.App.HipaaDataDb.H837;
using Calvirix.Hipaa.Data.H837;
using Xunit;

public class DbPatientTests
{
    /// <summary>
    /// Eight hex characters from a new GUID. xUnit builds a new instance for each test, so every
    /// test gets its own value.
    /// </summary>
    readonly string tag = Db.Tag();

    /// <summary>
    /// Single throws unless exactly one row matches, so every call also asserts that the lookup
    /// found one row.
    /// </summary>
    static DataRow One(string sql, object id)
    {
        return Db.Query(sql, id).Rows.Cast<DataRow>().Single();
    }

    [Fact]
    public void PostWritesEveryTableLinkedByKeysAndReadsBack()
    {
        // The returned value is the key of the new Patients row. The second argument is 7 here and
        // 1 in the other tests.
        int ID = DbPatient.Post(Db.ConnectionString, 7, PostClaims.Program.SamplePatient(tag));

        DataRow patient = One("SELECT * FROM Patients WHERE ID = @ID", ID);
        // This column holds the whole segment as text with '*' separators. The MIA segment below
        // is stored tab-separated in EdiSegments.DEs instead.
        Assert.Equal("PER*IC*JOHN DOE*TE*5551234567", patient["CasualtyClaimContact"]);
        Assert.Equal(tag, One("SELECT * FROM Persons WHERE ID = @ID", patient["PersonID"])["LastName"]);
        DbPatient stored = DbPatient.RetrieveById(Db.ConnectionString, ID);
        Assert.Equal(patient["PersonID"], stored.PersonID);
        Assert.Equal(patient["Created"], stored.Created);
        Assert.Null(DbPatient.RetrieveById(Db.ConnectionString, -1));

        // The assertion below pins P-1 first and I-1 second. The rest of the test relies on that
        // order through claims[0] and claims[1].
        DataRow[] claims = Db.Query("SELECT * FROM Claims WHERE PatientID = @ID ORDER BY ID", ID).Rows.Cast<DataRow>().ToArray();
        Assert.Equal(new object[] { "P-1", "I-1" }, claims.Select(c => c["PatientControlNo"]));
        // Professional and institutional provider roles go in their own columns.
        Assert.Equal("RENDERING MD", One("SELECT * FROM Providers WHERE ID = @ID", claims[0]["RenderingProviderID"])["Name"]);
        // The ambulance pick-up location is set only on the professional claim and the attending
        // provider only on the institutional one; the other claim leaves each column DBNull.
        Assert.Equal("PW", One("SELECT * FROM Providers WHERE ID = @ID", claims[0]["AmbulancePickUpLocationID"])["EntityCode"]);
        Assert.Equal(DBNull.Value, claims[0]["AttendingProviderID"]);
        Assert.Equal("ATTENDING MD", One("SELECT * FROM Providers WHERE ID = @ID", claims[1]["AttendingProviderID"])["Name"]);
        Assert.Equal(DBNull.Value, claims[1]["AmbulancePickUpLocationID"]);
        Assert.Equal("1", claims[1]["AdmissionTypeCode"]);

        // Both claims carry the same subscriber, codes, line and note. Only the MIA row and the
        // segment list differ between them.
        foreach (DataRow claim in claims)
        {
            bool professional = claim == claims[0];
            DataRow sub = One("SELECT * FROM OtherSubscribers WHERE ClaimID = @ID", claim["ID"]);
            Assert.Equal("GRP1", sub["GroupNumber"]);
            Assert.Equal("DOE", One("SELECT * FROM Persons WHERE ID = @ID", sub["PersonID"])["LastName"]);
            Assert.Equal("PAYER2", One("SELECT * FROM Payers WHERE ID = @ID", sub["PayerID"])["IdCode"]);
            Assert.Equal("B1", One("SELECT * FROM Providers WHERE ID = @ID", sub["BillingProviderID"])["IdCode"]);
            // Only the institutional claim's subscriber has an MIA row. Its elements are
            // tab-joined, and empty elements keep their place.
            if (professional) Assert.Equal(DBNull.Value, sub["MiaID"]);
            else Assert.Equal("MIA\t0\t\t100", One("SELECT * FROM EdiSegments WHERE ID = @ID", sub["MiaID"])["DEs"]);
            // Adjustments attach to either an OtherSubscribers row or a LineAdjudications row
            // through the same ParentID column.
            Assert.Contains<object>("45", Db.Query("SELECT * FROM Adjustments WHERE ParentID = @ID", sub["ID"]).Rows.Cast<DataRow>().Select(a => a["ReasonCode"]));

            // nth keeps each diagnosis code's position and comes back as short.
            Assert.Equal(new object[] { (short)1, (short)2 }, Db.Query("SELECT * FROM DiagnosticCodes WHERE ClaimID = @ID ORDER BY nth", claim["ID"]).Rows.Cast<DataRow>().Select(d => d["nth"]));
            DataRow line = One("SELECT * FROM ServiceLines WHERE ClaimID = @ID", claim["ID"]);
            Assert.Equal("99213", line["ProcCode"]);
            DataRow adjudication = One("SELECT * FROM LineAdjudications WHERE ServiceLineID = @ID", line["ID"]);
            Assert.Equal(100m, adjudication["PaidAmount"]);
            Assert.Contains<object>("2", Db.Query("SELECT * FROM Adjustments WHERE ParentID = @ID", adjudication["ID"]).Rows.Cast<DataRow>().Select(a => a["ReasonCode"]));

            // Ordering by ID gives the write order of the segments, and Trim strips padding from
            // SegmentID before the IDs are joined.
            string segments = string.Join(" ", Db.Query("SELECT * FROM ClaimSegments WHERE ClaimID = @ID ORDER BY ID", claim["ID"]).Rows.Cast<DataRow>().Select(s => ((string)s["SegmentID"]).Trim()));
            Assert.Equal(professional ? "DTP PWK CN1 REF K3 HCP CR1 CR2 CRC CRC" : "DTP PWK CN1 REF K3 HCP CRC", segments);
            Assert.Equal("SEE ATTACHED", One("SELECT * FROM ClaimNotes WHERE ClaimID = @ID", claim["ID"])["Description"]);
        }
    }

    [Fact]
    public void InvalidPatientIsRejectedBeforeAnyRow()
    {
        // Each fault breaks a single field of an otherwise valid sample.
        Action<Patient>[] faults = {
            p => p.Person.LastName = null,
            p => p.Person.State = "N1",
            p => p.Person.Zip = "1234",
            p => p.Pregnant = "YY"
        };
        // A fresh sample for each fault keeps one cause per failure. The tag in FirstName makes
        // any person written despite the fault countable at the end.
        foreach (Action<Patient> fault in faults)
        {
            Patient patient = PostClaims.Program.SamplePatient("VALID");
            patient.Person.FirstName = tag;
            fault(patient);
            Assert.ThrowsAny<Exception>(() => DbPatient.Post(Db.ConnectionString, 1, patient));
        }
        Patient nobody = PostClaims.Program.SamplePatient("VALID");
        nobody.Person = null;
        Assert.ThrowsAny<Exception>(() => DbPatient.Post(Db.ConnectionString, 1, nobody));
        // A count of zero shows that none of the five rejected posts left a person behind.
        Assert.Equal(0, Db.Query("SELECT * FROM Persons WHERE FirstName = @ID", tag).Rows.Count);
    }

    [Fact]
    public void NoteWithoutQualifierRollsTheWholePatientBack()
    {
        Patient patient = PostClaims.Program.SamplePatient(tag);
        // Clearing the qualifier on the second claim's first note code gets past Post's own checks
        // and fails in the database. The Persons count below then shows that the rows already
        // written were undone.
        patient.Claims[1].Notes.Codes[0].Qualifier = null;

        Assert.Throws<SqlException>(() => DbPatient.Post(Db.ConnectionString, 1, patient));

        Assert.Equal(0, Db.Query("SELECT * FROM Persons WHERE LastName = @ID", tag).Rows.Count);
    }
}
