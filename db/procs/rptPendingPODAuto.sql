-- Table 0: delivered consignments without a POD, by delivery branch e-mail; table 1: those branch e-mails.
SELECT GRNo, GRDate, StationFrom, StationTo, ConsignorName, ConsigneeName, DeliveryDate, DeliveryBranchName, DeliveryBranchEmail AS Branchemail
FROM vGR WHERE Status = 'Delivered' AND COALESCE(PODAttachment, '') = '' ORDER BY GRDate;
SELECT DISTINCT DeliveryBranchEmail AS Branchemail FROM vGR WHERE Status = 'Delivered' AND COALESCE(PODAttachment, '') = '' ORDER BY 1;
