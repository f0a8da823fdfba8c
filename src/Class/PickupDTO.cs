/*
 * Holds one pickup request as PickupDAO sends it to the pickup procedures, one field per
 * parameter. The status, assignment, pickup and stamp fields are not sent by either add method.
 */
using System;
using System.Web;

namespace CustomerPortal_NewBS4.Class
{
    public class PickupDTO
    {
        public long PickupId { get; set; }
        public string RequestNo { get; set; }
        public DateTime PickupFrom { get; set; }
        public DateTime PickupUpto { get; set; }
        public long PartyId { get; set; }
        public string PickupAddress { get; set; }
        public string PickupCity { get; set; }
        public string PickupPincode { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryPincode { get; set; }
        public string ItemContent { get; set; }
        /// <summary>
        /// Weight and invoice value are doubles passed straight to AddWithValue, so their SQL
        /// parameter type is inferred from double.
        /// </summary>
        public double ItemWeight { get; set; }
        public int ItemQuantity { get; set; }
        public string EWBN { get; set; }
        public string InvoiceNo { get; set; }
        public double InvoiceValue { get; set; }
        public DateTime AddStamp { get; set; }
        public int PickupStatus { get; set; }
        public int AssignTo { get; set; }
        public DateTime AssignStamp { get; set; }
        public int AssignBy { get; set; }
        public string GRNO { get; set; }
        public DateTime PickupTime { get; set; }
        public int PickupBy { get; set; }
        public long PickupBranch { get; set; }
        public string SpecialInstruction { get; set; }
        public string PickupRemark { get; set; }
        public string PickupName { get; set; }
        public string DeliveryName { get; set; }
        public string PickupGSTNo { get; set; }
        public string DeliveryGSTNo { get; set; }
        public long PickupStationFrom { get; set; }
        public long DeliveryStationTo { get; set; }
        public string PickupMobileNoFrom { get; set; }
        public string DeliveryMobileNoTo { get; set; }

        /// <summary>
        /// PONumber, PackageId and PackageName are sent only by PickupRequestAddwithGRAdd, as are
        /// the GST and mobile numbers.
        /// </summary>
        public string PONumber { get; set; }
        public int PackageId { get; set; }
        public string PackageName { get; set; }

    }
}
