/*
 * Carries one GR record for the POD upload page: the GR id, its number and dates kept as text,
 * party names, destination, remark, the stored POD file name and the delivery branch.
 */
using System.Web;

namespace CustomerPortal_NewBS4.Class
{
    public class GRDTO
    {
        public long GRId { get; set; }
        public string GRNo { get; set; }
        public string GRDate { get; set; }
        public string Consignor { get; set; }
        public string Consignee { get; set; }
        public string StationTo { get; set; }
        public string PODRemark { get; set; }
        public string DeliveryDate { get; set; }
        public string PODUrl { get; set; }
        public long DeliveryBranch { get; set; }
        public string DeliveryBranchName { get; set; }
    }
}
