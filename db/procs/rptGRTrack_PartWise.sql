SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, PartName, PrivateMarka, Packages, Weight, Status, DeliveryDate
FROM vGR WHERE PartName LIKE '%' || @Keyword || '%' AND (@PartyId = -1 OR ConsignorId = @PartyId OR ConsigneeId = @PartyId)
ORDER BY GRDate DESC;
