-- Table 0: the consignments booked between the dates with both parties' e-mails; table 1: those e-mails, once each.
SELECT GRNo AS DocketNo, GRDate AS DocketDate, StationFrom, StationTo, ConsignorName, ConsigneeName, Packages, Weight, Status,
  ConsignorEmail AS consignoremailid, ConsigneeEmail AS consigneeemailid
FROM vGR WHERE date(GRDate) BETWEEN date(@FromDate) AND date(@ToDate);
SELECT DISTINCT emailid FROM (
  SELECT ConsignorEmail AS emailid FROM vGR WHERE date(GRDate) BETWEEN date(@FromDate) AND date(@ToDate)
  UNION SELECT ConsigneeEmail FROM vGR WHERE date(GRDate) BETWEEN date(@FromDate) AND date(@ToDate))
WHERE COALESCE(emailid, '') <> '' ORDER BY emailid;
