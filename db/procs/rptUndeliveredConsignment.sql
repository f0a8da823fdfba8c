SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, Packages, Status,
  CASE WHEN PODAttachment <> '' THEN '<a href="/POD/' || PODAttachment || '" target="_blank">View POD</a>' ELSE '' END AS PODAttachment
FROM vGR
WHERE Status <> 'Delivered' AND (ConsignorId = @PartyId OR ConsigneeId = @PartyId)
  AND (@StationFrom = 0 OR StationFromId = @StationFrom) AND (@StationTo = 0 OR StationToId = @StationTo)
ORDER BY GRDate, GRNo;
