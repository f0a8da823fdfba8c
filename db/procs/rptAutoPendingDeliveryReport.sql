-- Table 0: consignments not yet delivered, by delivery branch e-mail; table 1: those branch e-mails.
SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, Packages, Status, DeliveryBranchName, DeliveryBranchEmail AS Branchemail
FROM vGR WHERE Status <> 'Delivered' ORDER BY GRDate;
SELECT DISTINCT DeliveryBranchEmail AS Branchemail FROM vGR WHERE Status <> 'Delivered' ORDER BY 1;
