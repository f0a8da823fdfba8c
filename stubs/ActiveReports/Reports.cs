// Stand-in for the eCargo_dsk report classes (per-organisation GR, challan and bill prints): each lays out
// its class name as the title, then "Column: value" for every column of every row of the data it was given.
using System.Collections.Generic;
using System.Data;
using DataDynamics.ActiveReports;

namespace eCargo_dsk
{
    /// <summary>
    /// Every subclass below just passes its DataSet or DataTable to a base constructor, which keeps
    /// the tables for later. At layout time a blank line goes ahead of each row, so a table with no
    /// rows adds nothing after the title.
    /// </summary>
    public class DataReport : ActiveReport
    {
        readonly DataTable[] tables;

        public DataReport(DataSet ds)
        {
            tables = new DataTable[ds.Tables.Count];
            ds.Tables.CopyTo(tables, 0);
        }

        public DataReport(DataTable dt)
        {
            tables = new[] { dt };
        }

        protected override IEnumerable<string> LayOut()
        {
            yield return GetType().Name;
            foreach (DataTable table in tables)
                foreach (DataRow row in table.Rows)
                {
                    yield return "";
                    foreach (DataColumn column in table.Columns)
                        yield return column.ColumnName + ": " + row[column];
                }
        }
    }
}

namespace eCargo_dsk.ReportManager
{
    public class rptBookingBill_ZenteVia : DataReport { public rptBookingBill_ZenteVia(DataTable dt) : base(dt) { } }
    public class rptBookingBill_SolnoVan : DataReport { public rptBookingBill_SolnoVan(DataTable dt) : base(dt) { } }
    public class rptBookingBill_CaldeNix : DataReport { public rptBookingBill_CaldeNix(DataTable dt) : base(dt) { } }
    public class DormetoChallanPrint_PrePrinted : DataReport { public DormetoChallanPrint_PrePrinted(DataTable dt) : base(dt) { } }
    public class ChallanPrint_NorbebexFreight : DataReport { public ChallanPrint_NorbebexFreight(DataTable dt) : base(dt) { } }
    public class GrPrint_GatimanCargo_Delivered_eGR : DataReport { public GrPrint_GatimanCargo_Delivered_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_BBN_eGR : DataReport { public GrPrint_BBN_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_Moongipa_eGR : DataReport { public GrPrint_Moongipa_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_GatimanCargo_Booked_eGR : DataReport { public GrPrint_GatimanCargo_Booked_eGR(DataSet ds) : base(ds) { } }
    public class GRPrint_DwarikaRoadlines : DataReport { public GRPrint_DwarikaRoadlines(DataSet ds) : base(ds) { } }
    public class GrPrintSpeedWays : DataReport { public GrPrintSpeedWays(DataSet ds) : base(ds) { } }
    public class GrPrintHariTransportPrePrint : DataReport { public GrPrintHariTransportPrePrint(DataSet ds) : base(ds) { } }
    public class GrPrint_MarutiMotors_eGR : DataReport { public GrPrint_MarutiMotors_eGR(DataSet ds) : base(ds) { } }
    public class GRPrintDGSLogistics : DataReport { public GRPrintDGSLogistics(DataSet ds) : base(ds) { } }
    public class GRPrintKapoorFreight_Britainnia : DataReport { public GRPrintKapoorFreight_Britainnia(DataSet ds) : base(ds) { } }
    public class GRPrintKapoorFreightNew : DataReport { public GRPrintKapoorFreightNew(DataSet ds) : base(ds) { } }
    public class GRPrintPanditCargo_eGR : DataReport { public GRPrintPanditCargo_eGR(DataSet ds) : base(ds) { } }
    public class GrPrintAutoTransportNewWitTC_BI : DataReport { public GrPrintAutoTransportNewWitTC_BI(DataSet ds) : base(ds) { } }
    public class GRPrint_KrishnaCargo_eGR : DataReport { public GRPrint_KrishnaCargo_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_VandanaRoadLines_eGR : DataReport { public GrPrint_VandanaRoadLines_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_NSTLogistics_eGR : DataReport { public GrPrint_NSTLogistics_eGR(DataSet ds) : base(ds) { } }
    public class GrPrint_KiranExpressTransportServices_eGR : DataReport { public GrPrint_KiranExpressTransportServices_eGR(DataSet ds) : base(ds) { } }
    public class GRPrint_SwastikRoadline_eGR : DataReport { public GRPrint_SwastikRoadline_eGR(DataSet ds) : base(ds) { } }
    public class GRPrint_NRTC : DataReport { public GRPrint_NRTC(DataSet ds) : base(ds) { } }
    public class GrPrint_Chhatreshwary_eGRNew : DataReport { public GrPrint_Chhatreshwary_eGRNew(DataSet ds) : base(ds) { } }
    public class GRPrint_DhanLaxmiEGR : DataReport { public GRPrint_DhanLaxmiEGR(DataSet ds) : base(ds) { } }
    public class eGRPrint_SantoshRoadways : DataReport { public eGRPrint_SantoshRoadways(DataSet ds) : base(ds) { } }
    public class eGRPreviewGTCarrier : DataReport { public eGRPreviewGTCarrier(DataSet ds) : base(ds) { } }
    public class GRPrint_AvtarFreightCarriers : DataReport { public GRPrint_AvtarFreightCarriers(DataSet ds) : base(ds) { } }
    public class GRPrint_LalGolden_PrePrinted_VKI : DataReport { public GRPrint_LalGolden_PrePrinted_VKI(DataSet ds, int copies) : base(ds) { } }
}

namespace eCargo_dsk_Print.ReportManagerNew
{
    public class GRPrint_RHKLogistics : eCargo_dsk.DataReport { public GRPrint_RHKLogistics(DataSet ds) : base(ds) { } }
    public class GRPrint_VirendraCargoMoversNew : eCargo_dsk.DataReport { public GRPrint_VirendraCargoMoversNew(DataSet ds, int copies) : base(ds) { } }
}

namespace eCargo_dsk_Print.ReportManager
{
    public class GRPrint_KPreview : eCargo_dsk.DataReport { public GRPrint_KPreview(DataSet ds) : base(ds) { } }
}
