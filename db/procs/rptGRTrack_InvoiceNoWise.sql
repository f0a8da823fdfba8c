SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, PartName, PrivateMarka, Packages, Weight, Status, DeliveryDate
FROM vGR WHERE GRId IN (SELECT GRId FROM Invoice WHERE InvoiceNo = @InvoiceNo) AND (@PartyId = -1 OR ConsignorId = @PartyId OR ConsigneeId = @PartyId)
ORDER BY GRDate DESC;
