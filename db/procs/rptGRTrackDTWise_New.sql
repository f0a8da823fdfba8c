SELECT GRId, GRNo, GRDate, ConsignorId, ConsigneeId, PrivateMarka, StationFrom, StationTo, ConsignorName, ConsigneeName, Packages, Weight, Status, DeliveryDate,
  CASE WHEN PODAttachment <> '' THEN '<a href="/POD/' || PODAttachment || '" target="_blank">View POD</a>' ELSE '' END AS PODAttachment
FROM vGR
WHERE date(GRDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (ConsignorId = @PartyId OR ConsigneeId = @PartyId)
  AND (@StationFrom = 0 OR StationFromId = @StationFrom) AND (@StationTo = 0 OR StationToId = @StationTo)
ORDER BY GRDate, GRNo;
