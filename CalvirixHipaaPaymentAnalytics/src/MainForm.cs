/*
 * Builds a three-tab window. Each tab has a top-docked row of filters and a grid filling the rest.
 * Each Search button calls a SearchClaim method with the filter values and a table name, then show
 * binds a grid to the DataSet table of that name and applies a column layout from Util. On the
 * Claim Payments tab, choosing a claim loads its service lines and claim adjustments by the row's
 * ID, and choosing a service line loads that line's adjustments. The form and SearchClaim share
 * _ds, so each table name passed to a search must match the one passed to show.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Calvirix.Hipaa.PaymentAnalytics
{
    /// <summary>
    /// The one window: a tab per search, each grid showing the DataSet table its search has just
    /// filled.
    /// </summary>
    class MainForm : Form
    {
        /// <summary>
        /// Given to SearchClaim in the constructor and read back by show, so results reach the
        /// grids only through table names.
        /// </summary>
        private DataSet _ds = new DataSet();
        private SearchClaim _search;

        internal TextBox txtSenderQ, txtSender, txtControlNo, txtPatientNo, txtPatientFirst, txtPatientLast, txtInsuredFirst, txtInsuredLast;
        internal DateTimePicker dtBatchFrom, dtBatchTo, dtServiceFrom, dtServiceTo;
        internal Button btnPatientNo;
        internal DataGridView dgvIsa, dgv835, dgvClaims, dgvServiceLines, dgvClaimAdjustments, dgvSLineAdjustments;

        internal MainForm(string conString)
        {
            _search = new SearchClaim(_ds, conString);
            Text = "Payment Analytics";
            Width = 1200;
            Height = 800;
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);

            FlowLayoutPanel p = addTab(tabs, "Interchanges");
            txtSenderQ = addText(p, "Sender Qualifier");
            txtSender = addText(p, "Sender");
            txtControlNo = addText(p, "Control No.");
            // The delegate reads the text boxes and dgvIsa at click time, which is why dgvIsa can
            // be assigned after the button is made.
            addButton(p, "Search", delegate { _search.SearchISA(txtSenderQ.Text, txtSender.Text, txtControlNo.Text, "Isa"); show(dgvIsa, "Isa", Util.SetIsaColumns); });
            dgvIsa = addGrid(tabs.TabPages[0]);
            // Without this the grid would take the whole page and the filter panel would cover its
            // top rows.
            dgvIsa.BringToFront();

            p = addTab(tabs, "Payment Batches");
            dtBatchFrom = addDate(p, "From");
            dtBatchTo = addDate(p, "To");
            // .Date drops the pickers' time of day, so only calendar dates are passed.
            addButton(p, "Search", delegate { _search.SearchBatchesByDate(dtBatchFrom.Value.Date, dtBatchTo.Value.Date, "C835"); show(dgv835, "C835", Util.SetC835Columns); });
            dgv835 = addGrid(tabs.TabPages[1]);
            dgv835.BringToFront();

            p = addTab(tabs, "Claim Payments");
            txtPatientNo = addText(p, "Patient No.");
            // Only this button is kept in a field; the other Search buttons are reached only
            // through their Click delegates.
            btnPatientNo = addButton(p, "Search", delegate { _search.SearchClaimByPatientNumber(txtPatientNo.Text, "Claims"); showClaims(); });
            txtPatientFirst = addText(p, "Patient First");
            txtPatientLast = addText(p, "Last");
            // All four claim searches use the one "Claims" table name and the dgvClaims grid.
            addButton(p, "Search", delegate { _search.SearchClaimByPatientName(txtPatientFirst.Text, txtPatientLast.Text, "Claims"); showClaims(); });
            txtInsuredFirst = addText(p, "Insured First");
            txtInsuredLast = addText(p, "Last");
            addButton(p, "Search", delegate { _search.SearchClaimByInsuredName(txtInsuredFirst.Text, txtInsuredLast.Text, "Claims"); showClaims(); });
            dtServiceFrom = addDate(p, "Service From");
            dtServiceTo = addDate(p, "To");
            addButton(p, "Search", delegate { _search.SearchClaimByServiceStartDate(dtServiceFrom.Value.Date, dtServiceTo.Value.Date, "Claims"); showClaims(); });

            // Claims on top; below them the chosen claim's service lines and adjustments, and the
            // chosen service line's adjustments. A filled control goes in front of the filters
            // docked above it.
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            tabs.TabPages[2].Controls.Add(split);
            split.BringToFront();
            dgvClaims = addGrid(split.Panel1);
            TableLayoutPanel details = new TableLayoutPanel();
            details.Dock = DockStyle.Fill;
            details.ColumnCount = 3;
            details.RowCount = 1;
            // With one row and three 33% columns, the three grids added next fill the cells left
            // to right: service lines, claim adjustments, line adjustments.
            for (int i = 0; i < details.ColumnCount; i++) details.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33));
            split.Panel2.Controls.Add(details);
            dgvServiceLines = addGrid(details);
            dgvClaimAdjustments = addGrid(details);
            dgvSLineAdjustments = addGrid(details);

            // The claim handler reloads only the service lines and claim adjustments;
            // dgvSLineAdjustments keeps its rows until the service-line selection changes.
            dgvClaims.SelectionChanged += delegate
            {
                int? id = selectedID(dgvClaims);
                // Null when no row is current, for example on an empty grid, so nothing is
                // queried.
                if (id == null) return;
                _search.GetServiceLines(id.Value, "ServiceLines");
                show(dgvServiceLines, "ServiceLines", Util.SetServiceLineColumns);
                _search.GetClaimAdjustments(id.Value, "ClaimAdjustments");
                show(dgvClaimAdjustments, "ClaimAdjustments", Util.SetAdjustmentColumns);
            };
            dgvServiceLines.SelectionChanged += delegate
            {
                int? id = selectedID(dgvServiceLines);
                if (id == null) return;
                _search.GetSLinesAdjustments(id.Value, "SLineAdjustments");
                show(dgvSLineAdjustments, "SLineAdjustments", Util.SetAdjustmentColumns);
            };
        }

        private void showClaims()
        {
            show(dgvClaims, "Claims", Util.SetClaimColumns);
        }

        /// <summary>
        /// Rebinds on every call and reapplies the layout, so columns set by the Util method follow
        /// each new result.
        /// </summary>
        private void show(DataGridView dgv, string tbl, Action<DataGridView> layout)
        {
            dgv.DataSource = _ds.Tables[tbl];
            layout(dgv);
        }

        /// <summary>
        /// The bound table must have an ID column holding a non-null int, or the cast throws.
        /// </summary>
        private static int? selectedID(DataGridView dgv)
        {
            DataRowView row = dgv.CurrentRow == null ? null : dgv.CurrentRow.DataBoundItem as DataRowView;
            if (row == null) return null;
            return (int)row["ID"];
        }

        /// <summary>
        /// Returns the auto-sized panel docked at the top of the new page; the caller adds the
        /// page's grid afterwards.
        /// </summary>
        private static FlowLayoutPanel addTab(TabControl tabs, string caption)
        {
            TabPage page = new TabPage(caption);
            tabs.TabPages.Add(page);
            FlowLayoutPanel p = new FlowLayoutPanel();
            p.Dock = DockStyle.Top;
            p.AutoSize = true;
            page.Controls.Add(p);
            return p;
        }

        private static void addLabel(FlowLayoutPanel p, string caption)
        {
            Label l = new Label();
            l.Text = caption;
            l.AutoSize = true;
            l.Anchor = AnchorStyles.Left;
            p.Controls.Add(l);
        }

        /// <summary>
        /// Each label is added just before its control, so they flow as pairs.
        /// </summary>
        private static TextBox addText(FlowLayoutPanel p, string caption)
        {
            addLabel(p, caption);
            TextBox t = new TextBox();
            p.Controls.Add(t);
            return t;
        }

        private static DateTimePicker addDate(FlowLayoutPanel p, string caption)
        {
            addLabel(p, caption);
            DateTimePicker d = new DateTimePicker();
            d.Format = DateTimePickerFormat.Short;
            d.Width = 110;
            p.Controls.Add(d);
            return d;
        }

        /// <summary>
        /// The flow break after each button ends its row, so on Claim Payments the four searches
        /// form four rows of filters.
        /// </summary>
        private static Button addButton(FlowLayoutPanel p, string caption, EventHandler click)
        {
            Button b = new Button();
            b.Text = caption;
            b.Click += click;
            p.Controls.Add(b);
            p.SetFlowBreak(b, true);
            return b;
        }

        /// <summary>
        /// Read-only, no blank new row, and one full row selectable, so CurrentRow is the single
        /// chosen row selectedID reads.
        /// </summary>
        private static DataGridView addGrid(Control parent)
        {
            DataGridView dgv = new DataGridView();
            dgv.Dock = DockStyle.Fill;
            dgv.ReadOnly = true;
            dgv.AllowUserToAddRows = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = false;
            parent.Controls.Add(dgv);
            return dgv;
        }
    }
}
