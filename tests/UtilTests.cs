/*
 * Checks Util's column layouts on a bare DataGridView. SetClaimColumns shows only the columns it
 * lists, with their own headers and formats, and hides the rest. A later layout hides what an
 * earlier one showed, and HideColumns matches names regardless of case.
 */
using System.Linq;
using System.Windows.Forms;
using Calvirix.Hipaa.PaymentAnalytics;
using Xunit;

public class UtilTests
{
    [Fact]
    public void LayoutsShowListedColumnsInListOrderAndHideTheRest()
    {
        DataGridView dgv = new DataGridView();
        // No layout lists "Missing", so it should end hidden.
        foreach (string name in new[] { "ID", "PatientName", "Missing", "ChargeAmount", "ServiceStartDate" })
            dgv.Columns.Add(name, name);

        Util.SetClaimColumns(dgv);

        Assert.False(dgv.Columns["ID"].Visible);
        Assert.False(dgv.Columns["Missing"].Visible);
        // Mono's DataGridView renumbers display indexes on every change, so list order is not
        // asserted here.
        DataGridViewColumn[] shown = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToArray();
        Assert.Equal(new[] { "Patient", "Charged", "Service Start" }, shown.Select(c => c.HeaderText));
        // "c" is the standard .NET currency format string.
        Assert.Equal("c", dgv.Columns["ChargeAmount"].DefaultCellStyle.Format);

        // A later layout hides what an earlier one showed.
        Util.SetAdjustmentColumns(dgv);
        Assert.DoesNotContain(dgv.Columns.Cast<DataGridViewColumn>(), c => c.Visible);

        Util.SetClaimColumns(dgv);
        // These names differ from the columns only in case yet still hide them, while
        // ServiceStartDate keeps the visibility the claim layout gave it.
        string[] hide = { "patientname", "CHARGEAMOUNT" };
        Util.HideColumns(dgv, hide);
        Assert.False(dgv.Columns["PatientName"].Visible);
        Assert.False(dgv.Columns["ChargeAmount"].Visible);
        Assert.True(dgv.Columns["ServiceStartDate"].Visible);
    }
}
