-- @fromdate and @todate come as dd/MM/yyyy text.
SELECT r.PickupId, r.RequestNo, r.RequestDate, r.PickupFrom, r.PickupAddress, r.PickupCity, r.DeliveryAddress, r.DeliveryCity,
  r.ItemContent, r.PackageName, r.ItemWeight, r.ItemQuantity, g.GRNo
FROM PickupRequest r LEFT JOIN GR g ON g.GRId = r.GRId
WHERE r.PartyId = @PartyId
  AND date(r.RequestDate) BETWEEN substr(@fromdate, 7, 4) || '-' || substr(@fromdate, 4, 2) || '-' || substr(@fromdate, 1, 2)
                              AND substr(@todate, 7, 4) || '-' || substr(@todate, 4, 2) || '-' || substr(@todate, 1, 2)
  AND (COALESCE(@keyword, '') = '' OR r.RequestNo LIKE '%' || @keyword || '%' OR r.ItemContent LIKE '%' || @keyword || '%')
ORDER BY r.PickupId DESC;
