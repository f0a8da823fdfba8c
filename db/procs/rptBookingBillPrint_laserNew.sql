SELECT b.BillNo, b.BillDate, p.PartyName, g.GRNo, g.GRDate, g.StationFrom, g.StationTo, g.Packages, g.Weight, g.Freight, b.Amount AS BillAmount
FROM Bill b
JOIN Party p ON p.PartyId = b.PartyId
JOIN BillGR bg ON bg.BillId = b.BillId
JOIN vGR g ON g.GRId = bg.GRId
WHERE b.BillId = @BillId AND b.PartyId = @PartyID
ORDER BY g.GRNo;
