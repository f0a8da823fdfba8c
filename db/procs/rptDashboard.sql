SELECT
  SUM(date(GRDate) = date(@DateToday)) AS TotalTodaysShipments,
  SUM(date(GRDate) = date(@DateToday, '-1 day')) AS TotalYesterdayShipments,
  COUNT(*) AS TotalShipments,
  SUM(Status = 'Booked') AS TotalBookedShipments,
  SUM(Status = 'In Transit') AS TotalInTransitShipments,
  SUM(Status = 'Delivered') AS TotalDeliveredShipments
FROM GR WHERE ConsignorId = @PartyId OR ConsigneeId = @PartyId;
