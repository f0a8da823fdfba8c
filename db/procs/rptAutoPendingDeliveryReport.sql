-- Table 0: consignments booked up to @ToDate and not yet delivered, by delivery branch e-mail; table 1: those branch e-mails.
SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, Packages, Status, DeliveryBranchName, DeliveryBranchEmail AS Branchemail
FROM vGR WHERE Status <> 'Delivered' AND date(GRDate) <= date(@ToDate) ORDER BY GRDate;
SELECT DISTINCT DeliveryBranchEmail AS Branchemail FROM vGR WHERE Status <> 'Delivered' AND date(GRDate) <= date(@ToDate) ORDER BY 1;
