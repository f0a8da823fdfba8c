-- Table 0: the GRs with that number (the one GR when @GRId is given); 1: tracking, newest first; 2: invoices.
CREATE TEMP TABLE IF NOT EXISTS TrackGR (GRId INT);
DELETE FROM TrackGR;
INSERT INTO TrackGR SELECT GRId FROM GR WHERE GRNo = @GRNo AND (@GRId = 0 OR GRId = @GRId)
  AND (@PartyId = 0 OR ConsignorId = @PartyId OR ConsigneeId = @PartyId);
SELECT GRId, GRNo, GRDate, EWBNo, StationFrom, StationTo, ConsignorName, ConsigneeName, PrivateMarka, ConsignorId AS PartyId
FROM vGR WHERE GRId IN (SELECT GRId FROM TrackGR) ORDER BY GRDate DESC;
SELECT ActivityDate, Activity, Location FROM GRTrack WHERE GRId IN (SELECT GRId FROM TrackGR) ORDER BY ActivityDate DESC, TrackId DESC;
SELECT InvoiceNo, InvoiceDate, InvoiceValue FROM Invoice WHERE GRId IN (SELECT GRId FROM TrackGR);
