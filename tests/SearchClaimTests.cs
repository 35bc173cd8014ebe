/*
 * Drives SearchClaim and MainForm against the database using rows each test inserts through
 * Db.Insert, with the tag embedded in their text columns. Each search fills a table of the shared
 * DataSet, named by its last argument, and Rows keeps only the rows whose chosen column contains
 * the tag, so other data does not disturb the counts. The last test runs the same search through
 * the form's controls and reads the bound grids.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Calvirix.Hipaa.PaymentAnalytics;
using Xunit;

public class SearchClaimTests
{
    /// <summary>
    /// Shared with SearchClaim, which fills the table named by each call's last argument.
    /// </summary>
    readonly DataSet ds = new DataSet();
    readonly SearchClaim search;
    readonly string tag = Db.Tag();

    public SearchClaimTests()
    {
        search = new SearchClaim(ds, Db.ConnectionString);
    }

    /// <summary>
    /// Tables[tbl] returns null for a name no search has filled yet, so call this only after a
    /// search.
    /// </summary>
    DataRow[] Rows(string tbl, string column)
    {
        return ds.Tables[tbl].Rows.Cast<DataRow>().Where(r => r[column].ToString().Contains(tag)).ToArray();
    }

    /// <summary>A claim payment with its patient and insured names, all marked with the tag.</summary>
    int ClaimPmt(string PatientControlNo, DateTime ServiceStartDate)
    {
        // The patient and insured names differ, which lets the name searches tell the two roles
        // apart. The apostrophes put quotes into both the stored data and the search text.
        int patient = Db.Insert("EntityNames", new { First = "ANN" + tag, Last = "O'NEIL" + tag, IdCodeQualifier = "MI", IdCode = "P1" });
        int insured = Db.Insert("EntityNames", new { First = "BOB" + tag, Last = "KING" + tag, IdCodeQualifier = "MI", IdCode = "I1" });
        // Returns the ClaimPmts key so that service lines and adjustments can be attached to it.
        return Db.Insert("ClaimPmts", new { PatientNameId = patient, InsuredNameId = insured, PatientControlNo, ServiceStartDate, ChargeAmount = 150m, ClaimStatusCode = "1" });
    }

    [Fact]
    public void SearchIsaCombinesFiltersAndWithoutThemReturnsEveryRow()
    {
        // The two rows share the tagged sender but differ in qualifier and control number.
        Db.Insert("EdiIsa", new { SenderQualifier = "ZZ", Sender = tag, ControlNumber = "000000001" });
        Db.Insert("EdiIsa", new { SenderQualifier = "01", Sender = tag, ControlNumber = "000000002" });

        // Every given filter must match. ZZ, tag and 000000001 find one row; 01 finds none,
        // because that row's control number is 000000002. Null or empty filters match everything.
        search.SearchISA("ZZ", tag, "000000001", "Isa");
        Assert.Equal("ZZ", Rows("Isa", "Sender").Single()["SenderQualifier"]);
        search.SearchISA("01", tag, "000000001", "Isa");
        Assert.Empty(Rows("Isa", "Sender"));
        search.SearchISA(null, "", null, "Isa");
        Assert.Equal(2, Rows("Isa", "Sender").Length);
        Assert.IsType<DateTime>(Rows("Isa", "Sender")[0]["Created"]);
    }

    [Fact]
    public void SearchBatchesIncludesBothEnds()
    {
        // CheckOrEftNo is the tag followed by the day, which makes each payment identifiable.
        foreach (int day in new[] { 1, 10, 11 })
            Db.Insert("Edi835", new { CheckOrEftNo = tag + day, PaymentDate = new DateTime(2031, 3, day), PaymentAmount = 10.5m });

        // Both ends are included, so days 1 and 10 are returned and day 11 is not.
        search.SearchBatchesByDate(new DateTime(2031, 3, 1), new DateTime(2031, 3, 10), "C835");

        // The tag is eight characters long, so tag+1 has 9 characters and tag+10 has 10; sorting
        // by length puts them in that order.
        Assert.Equal(new[] { tag + 1, tag + 10 }, Rows("C835", "CheckOrEftNo").Select(r => r["CheckOrEftNo"]).OrderBy(x => x.ToString().Length));
        Assert.Equal(10.5m, Rows("C835", "CheckOrEftNo")[0]["PaymentAmount"]);
    }

    [Fact]
    public void SearchClaimsByPatientNumberNamesAndServiceDates()
    {
        ClaimPmt("O'B" + tag, new DateTime(2032, 6, 1));
        ClaimPmt("X" + tag, new DateTime(2032, 6, 30));

        // PatientName is the first and last names joined by a space, and PatientID is the
        // qualifier and code joined by a colon.
        search.SearchClaimByPatientNumber("O'B" + tag, "Claims");
        DataRow row = Rows("Claims", "PatientControlNo").Single();
        Assert.Equal("ANN" + tag + " O'NEIL" + tag, row["PatientName"]);
        Assert.Equal("MI:P1", row["PatientID"]);
        Assert.Equal("BOB" + tag + " KING" + tag, row["InsuredName"]);

        // Partial text still finds both claims. BOB is only the insured's first name, so searching
        // patient names for BOB finds nothing, and an empty argument imposes no filter.
        search.SearchClaimByPatientName("AN", "O'NEIL" + tag.Substring(0, 4), "Claims");
        Assert.Equal(2, Rows("Claims", "PatientControlNo").Length);
        search.SearchClaimByPatientName("BOB", "O'NEIL" + tag, "Claims");
        Assert.Empty(Rows("Claims", "PatientControlNo"));
        search.SearchClaimByInsuredName("", "KING" + tag, "Claims");
        Assert.Equal(2, Rows("Claims", "PatientControlNo").Length);
        search.SearchClaimByInsuredName("ANN", "", "Claims");
        Assert.Empty(Rows("Claims", "PatientControlNo"));

        // Starting on June 2 drops the June 1 claim and keeps the one on June 30.
        search.SearchClaimByServiceStartDate(new DateTime(2032, 6, 2), new DateTime(2032, 6, 30), "Claims");
        Assert.Equal("X" + tag, Rows("Claims", "PatientControlNo").Single()["PatientControlNo"]);
    }

    [Fact]
    public void ChoosingAClaimInTheMainFormShowsItsServiceLinesAndAdjustments()
    {
        // A CO-45 adjustment is attached to the claim and a PR-2 to the line, so each adjustment
        // grid should show exactly one row.
        int claim = ClaimPmt("F" + tag, new DateTime(2032, 1, 1));
        int line = Db.Insert("ServicelinePmts", new { ClaimPmtId = claim, AdjudicatedPC_Qualifier = "HC", AdjudicatedPC_Code = "99213",
            AdjudicatedPC_Modifier1 = "25", AdjudicatedPC_Modifier3 = "59", OriginalPC_Code = "99214", PaymentAmount = 80m });
        Db.Insert("PmtAdjustments", new { ClaimPmtId = claim, GroupCode = "CO", ReasonCode = "45", Amount = 20m });
        Db.Insert("PmtAdjustments", new { ServiceLinePmtId = line, GroupCode = "PR", ReasonCode = "2", Amount = 5m });

        using (MainForm form = new MainForm(Db.ConnectionString))
        {
            form.Show();
            ((TabControl)form.Controls[0]).SelectedIndex = 2;
            form.txtPatientNo.Text = "F" + tag;
            form.btnPatientNo.PerformClick();
            // Lets queued window messages run before the grids are read.
            Application.DoEvents();

            Assert.Equal(1, form.dgvClaims.Rows.Count);
            Assert.True(form.dgvClaims.Columns["PatientName"].Visible);
            Assert.False(form.dgvClaims.Columns["ID"].Visible);
            DataGridViewRow sl = form.dgvServiceLines.Rows[0];
            // HCPCS is the qualifier and code joined by a colon. Modifiers concatenates the set
            // modifiers 25 and 59 and skips the unset second one. OriginalHCPCS has no qualifier,
            // so it starts with the colon.
            Assert.Equal("HC:99213", sl.Cells["HCPCS"].Value);
            Assert.Equal("2559", sl.Cells["Modifiers"].Value);
            Assert.Equal(":99214", sl.Cells["OriginalHCPCS"].Value);
            Assert.Equal("45", form.dgvClaimAdjustments.Rows.Cast<DataGridViewRow>().Single().Cells["ReasonCode"].Value);
            Assert.Equal("2", form.dgvSLineAdjustments.Rows.Cast<DataGridViewRow>().Single().Cells["ReasonCode"].Value);
        }
    }
}
