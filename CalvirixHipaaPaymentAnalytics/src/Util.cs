/*
 * Applies fixed display layouts to DataGridView controls that show the search results. Five static
 * lists of ColumnDef pair a source column name with a header caption and an optional .NET format
 * string; each Set method passes one list to setFormat, which hides every grid column and then
 * shows, orders and captions only those in the list that the grid actually has. HideColumns can
 * then hide more columns by name, ignoring case. The grid's columns must already exist, so these
 * calls only have an effect once the grid has been bound to its data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Calvirix.Hipaa.PaymentAnalytics
{
    class Util
    {
        #region Column Definition
        /// <summary>
        /// One display rule for a grid column: Name must match the grid column's Name, and Format,
        /// when set, becomes that column's cell format string.
        /// </summary>
        private class ColumnDef
        {
            public ColumnDef(string name, int index, string caption, string format, bool visible)
            {
                Name = name;
                DisplayIndex = index;
                Caption = caption;
                Visible = visible;
                Format = format;
            }
            public string Name { get; set; }
            public int DisplayIndex { get; set; }
            public string Caption { get; set; }
            public bool Visible { get; set; }
            public string Format { get; set; }
        }
        /// <summary>
        /// Every DisplayIndex here is 0 and setFormat never reads it; display order comes from
        /// position in the list. Created uses "d", the short date pattern.
        /// </summary>
        private static List<ColumnDef> IsaTableColumns = new List<ColumnDef> {
            new ColumnDef("FolderName",0,"File Folder", null,true),
            new ColumnDef("FileName",0,"File",null,true),
            new ColumnDef("AuthorInfoQualifier",0,"Autho Qualifier",null,true),
            new ColumnDef("AuthorInfo",0,"Authorization",null,true),
            new ColumnDef("SecurityInfoQualifier",0,"Security Qualifir",null,true),
            new ColumnDef("SecurityInfo",0,"Security",null,true), 
            new ColumnDef("SenderQualifier",0,"Sender Qualifier",null,true),
            new ColumnDef("Sender",0,"Sender",null,true),
            new ColumnDef("ReceiverQualifier",0,"Receiver Qualifier",null,true),
            new ColumnDef("Receiver",0,"Receiver",null,true),
            new ColumnDef("Date",0,"Date",null,true),
            new ColumnDef("Time",0,"Time",null,true),
            new ColumnDef("Standard",0,"Standard",null,true),
            new ColumnDef("Version",0,"Version",null,true),
            new ColumnDef("ControlNumber",0,"Control No.",null,true),
            new ColumnDef("AckRequired",0,"Ack",null,true),
            new ColumnDef("Usage",0,"Usage",null,true),
            new ColumnDef("DataElementSeparator",0,"DE Delimiter",null,true),
            new ColumnDef("ComponentSeparator",0,"Comp Delimiter",null,true),
            new ColumnDef("GSCount",0,"Functional Group No.",null,true),
            new ColumnDef("Created",0,"Created","d",true)
        };
        /// <summary>
        /// Only PaymentAmount has a format, "c", currency in the current culture.
        /// </summary>
        private static List<ColumnDef> C835TableColumns = new List<ColumnDef>
        {
            new ColumnDef("CheckOrEftNo",0,"Check or EFT No",null,true),
            new ColumnDef("PaymentDate",0,"Payment Date",null,true),
            new ColumnDef("TxnHandlingCode",0,"Txn Handling Code",null,true),
            new ColumnDef("PaymentAmount",0,"Paid Amount","c",true), 
            new ColumnDef("CreditDebitCode",0,"C/D",null,true),
            new ColumnDef("PaymentMethodCode",0,"Pay Method",null,true),
            new ColumnDef("PaymentFormatCode",0,"Pay Format",null,true),
            new ColumnDef("PayerDFINumberQualifier",0,"Payer DFI Q",null,true),
            new ColumnDef("PayerDFINumber",0,"DFI No.",null,true),
            new ColumnDef("PayerAccountNumberQualifier",0,"Acc No. Q",null,true),
            new ColumnDef("PayerAccountNumber",0,"Acc No.",null,true),
            new ColumnDef("OriginatingCompanyID",0,"Originating Co. ID",null,true),
            new ColumnDef("OriginatingCompanySupplementalCode",0,"Supplemental Code",null,true),
            new ColumnDef("PayeeDFINumberQualifier",0,"Payee DFI Q",null,true),
            new ColumnDef("PayeeDFINumber",0,"DFP No.",null,true),
            new ColumnDef("PayeeAccountNumberQualifier",0,"Acc No. Q",null,true),
            new ColumnDef("PayeeAccountNumber",0,"Acc No.",null,true)
        };
        /// <summary>
        /// Some DisplayIndex values repeat (several are 8), but setFormat ignores them, so columns
        /// appear in list order, ChargeAmount first and ServiceEndDate last. PatientName,
        /// PatientID, InsuredName and InsuredID are the computed columns of SearchClaim's joined
        /// claim query.
        /// </summary>
        private static List<ColumnDef> ClaimTableColumns = new List<ColumnDef> {
            new ColumnDef("ChargeAmount",0,"Charged","c",true),
            new ColumnDef("PaymentAmount",1,"Payment","c",true), 
            new ColumnDef("PatientResponsibleAmount",2,"Patient Responsible","c",true), 
            new ColumnDef("AllowedAmount",3,"Allowed Amount","c",true), 
            new ColumnDef("PatientControlNo",4,"Patient No.",null,true),
            new ColumnDef("ClaimStatusCode",5,"Claim Status",null,true),
            new ColumnDef("PatientName",8,"Patient",null,true),
            new ColumnDef("PatientID",8,"Patient ID",null, true),
            new ColumnDef("InsuredName",8,"Insured",null,true),
            new ColumnDef("InsuredID",8,"Insured ID",null,true),
            new ColumnDef("PayerClaimControlNumber",6,"Payer Control No.",null, true),
            new ColumnDef("FacilityTypeCode",7,"Facility Code",null, true),
            new ColumnDef("FrequencyCode",8,"Frequency",null, true),
            new ColumnDef("DRGCode",9,"DRG Code",null, true),
            new ColumnDef("DRGWeight",10,"DRG Weight", null, true),
            new ColumnDef("DischargeFraction",10,"Discharge Fraction", null, true),
            new ColumnDef("ServiceStartDate",11,"Service Start",null, true),
            new ColumnDef("ServiceEndDate",12,"End Date",null, true)};        
        /// <summary>
        /// HCPCS, Modifiers, OriginalHCPCS and OriginalModifiers exist only after
        /// SearchClaim.GetServiceLines has added them; any name missing from the grid is skipped.
        /// </summary>
        private static List<ColumnDef> ServiceLineColumns = new List<ColumnDef> {
            new ColumnDef("HCPCS",0,"HCPCS",null,true),
            new ColumnDef("Modifiers",1,"Modifier 1-4",null,true),
            new ColumnDef("ChargedAmount",2,"Charged","c",true),
            new ColumnDef("PaymentAmount",3,"Paid","c",true),
            new ColumnDef("NubcRevenueCode",4,"NUBC",null, true),
            new ColumnDef("PaidUoS",5,"Paid UoS",null, true),
            new ColumnDef("ServiceStartDate",6,"Service Start",null, true),
            new ColumnDef("ServiceEndDate",12,"End Date",null, true),
            new ColumnDef("OriginalHCPCS",0,"Original HCPCS",null,true),
            new ColumnDef("OriginalModifiers",0,"Modifier 1-4",null,true),
            new ColumnDef("OriginalUoS",0,"Origianl UoS",null, true)
        };
        /// <summary>
        /// Amount is shown as currency; every other column of the adjustment table stays hidden.
        /// </summary>
        private static List<ColumnDef> AdjustmentColumns = new List<ColumnDef> {
            new ColumnDef("GroupCode",0,"Group",null,true),
            new ColumnDef("ReasonCode",0,"Reason",null,true),
            new ColumnDef("Amount",0,"Amount","c",true)
        };
        #endregion
        internal static void SetIsaColumns(DataGridView dgv)
        {
            setFormat(dgv, IsaTableColumns);
        }
        internal static void SetC835Columns(DataGridView dgv)
        {
            setFormat(dgv, C835TableColumns);
        }
        internal static void SetClaimColumns(DataGridView dgv)
        {
            setFormat(dgv, ClaimTableColumns);
        }
        internal static void SetServiceLineColumns(DataGridView dgv)
        {
            setFormat(dgv, ServiceLineColumns);
        }
        internal static void SetAdjustmentColumns(DataGridView dgv)
        {
            setFormat(dgv, AdjustmentColumns);
        }
        /// <summary>
        /// index counts only the names the grid has, so positions stay contiguous: if the second
        /// entry is missing from the grid, the third entry takes position 1.
        /// </summary>
        private static void setFormat(DataGridView dgv, List<ColumnDef> def)
        {
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                // Hiding everything first means any column not named in the list stays invisible.
                col.Visible = false;
            }
            int index = 0;
            for (int i = 0; i < def.Count; i++)
            {
                ColumnDef d=def[i];
                if (dgv.Columns.Contains(d.Name))
                {
                    DataGridViewColumn col = dgv.Columns[d.Name];
                    col.DisplayIndex = index++;
                    col.Visible = true;
                    col.HeaderText = d.Caption;
                    // A null or empty Format leaves the column's current format as it is.
                    if (!string.IsNullOrEmpty(d.Format)) col.DefaultCellStyle.Format = d.Format;
                }
            }    
        }
        internal static void HideColumns(DataGridView dgv, string[] aColumn)
        {
            // The names are upper-cased in place, which changes the caller's array; with the grid
            // names also upper-cased, the match ignores case for ordinary letters.
            for (int i = 0; i < aColumn.Count(); i++ ) aColumn[i] = aColumn[i].ToUpper();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                string name = col.Name.ToUpper();
                // Names not found in the grid are ignored, and unlisted columns keep their
                // visibility, so calling this after a Set method only removes columns from that
                // layout.
                if (aColumn.Contains(name )) col.Visible = false;
            }
        }
    }
}
