-- Books a GR for the pickup request; refused when no branch serves the request's stations.
INSERT INTO GR (GRNo, GRDate, ConsignorId, ConsigneeId, StationFrom, StationTo, CompanyId, BranchId, DeliveryBranch, EWBNo,
  PrivateMarka, PartName, Packages, Weight, Freight, Status, PODAttachment, PodRemark, PickupId)
SELECT 'PU' || r.PickupId, date('now'), r.PartyId, 0, r.StationFrom, r.StationTo, bf.CompanyId, bf.BranchId, bt.BranchId, r.EWBN,
  '', r.ItemContent, r.ItemQuantity, r.ItemWeight, 0, 'Booked', '', '', r.PickupId
FROM PickupRequest r
JOIN Branch bf ON bf.BranchId = (SELECT MIN(BranchId) FROM Branch WHERE StationId = r.StationFrom)
JOIN Branch bt ON bt.BranchId = (SELECT MIN(BranchId) FROM Branch WHERE StationId = r.StationTo)
WHERE r.PickupId = @PickupId AND r.GRId IS NULL;
UPDATE PickupRequest SET GRId = (SELECT GRId FROM GR WHERE PickupId = @PickupId) WHERE PickupId = @PickupId;
SELECT CASE WHEN g.GRId IS NULL THEN 'No branch serves this route.' ELSE 'OK' END AS "@Result", COALESCE(g.GRNo, '') AS "@GRNo", COALESCE(g.GRId, 0) AS "@GRId"
FROM (SELECT 1) LEFT JOIN GR g ON g.PickupId = @PickupId;
