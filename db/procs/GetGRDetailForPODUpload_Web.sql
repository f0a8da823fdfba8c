SELECT GRId, GRNo, GRDate, StationTo, ConsignorName, ConsigneeName, COALESCE(PODAttachment, '') AS PODAttachment,
  COALESCE(strftime('%d/%m/%Y', DeliveryDate), '') AS DeliveryDate, COALESCE(PodRemark, '') AS PodRemark,
  DeliveryBranch, COALESCE(DeliveryBranchName, '') AS branchName
FROM vGR WHERE GRNo = @GRNo AND (ConsignorId = @UserId OR ConsigneeId = @UserId);
