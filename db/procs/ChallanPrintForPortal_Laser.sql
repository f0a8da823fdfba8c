SELECT c.ChallanId, c.ChallanNo, c.ChallanDate, sf.StationName AS StationFrom, st.StationName AS StationTo, c.VehicleNo, c.DriverName,
  @dmobileno AS DriverMobileNo, g.GRNo, g.ConsignorName, g.ConsigneeName, g.Packages, g.Weight
FROM Challan c
JOIN ChallanGR cg ON cg.ChallanId = c.ChallanId
JOIN vGR g ON g.GRId = cg.GRId
LEFT JOIN Station sf ON sf.StationId = c.StationFrom
LEFT JOIN Station st ON st.StationId = c.StationTo
WHERE c.ChallanId = @ChallanId
ORDER BY g.GRNo;
