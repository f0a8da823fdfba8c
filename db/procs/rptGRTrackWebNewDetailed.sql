-- Table 0: the GRs with that number (the one GR when @GRId is given); 1: tracking, newest first: the delivery and
-- the booking come from the GR row, GRTrack holds what happens in between; 2: invoices.
CREATE TEMP TABLE IF NOT EXISTS TrackGR (GRId INT);
DELETE FROM TrackGR;
INSERT INTO TrackGR SELECT GRId FROM GR WHERE GRNo = @GRNo AND (@GRId = 0 OR GRId = @GRId)
  AND (@PartyId = 0 OR ConsignorId = @PartyId OR ConsigneeId = @PartyId);
CREATE TEMP TABLE IF NOT EXISTS TrackRow (ActivityDate DATETIME, Activity TEXT, Location TEXT, Step INT, TrackId INT);
DELETE FROM TrackRow;
INSERT INTO TrackRow SELECT GRDate, 'Booked', StationFrom, 0, 0 FROM vGR WHERE GRId IN (SELECT GRId FROM TrackGR)
  UNION ALL SELECT ActivityDate, Activity, Location, 1, TrackId FROM GRTrack WHERE GRId IN (SELECT GRId FROM TrackGR)
  UNION ALL SELECT DeliveryDate, 'Delivered', StationTo, 2, 0 FROM vGR WHERE GRId IN (SELECT GRId FROM TrackGR) AND Status = 'Delivered';
SELECT GRId, GRNo, GRDate, EWBNo, StationFrom, StationTo, ConsignorName, ConsigneeName, PrivateMarka, ConsignorId AS PartyId
FROM vGR WHERE GRId IN (SELECT GRId FROM TrackGR) ORDER BY GRDate DESC;
SELECT ActivityDate, Activity, Location FROM TrackRow ORDER BY Step DESC, ActivityDate DESC, TrackId DESC;
SELECT InvoiceNo, InvoiceDate, InvoiceValue FROM Invoice WHERE GRId IN (SELECT GRId FROM TrackGR);
