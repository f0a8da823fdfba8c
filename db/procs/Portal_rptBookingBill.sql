SELECT BillId, BillNo, BillDate, Amount FROM Bill
WHERE PartyId = @PartyId AND date(BillDate) BETWEEN date(@FromDate) AND date(@ToDate) ORDER BY BillDate, BillNo;
