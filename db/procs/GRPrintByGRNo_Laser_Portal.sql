SELECT GRId, GRNo, GRDate, CompanyId, BranchId, ConsignorName, ConsigneeName, StationFrom, StationTo, PrivateMarka, Packages, Weight, Freight
FROM vGR WHERE GRId = @GRId AND (@ConsignorId = 0 OR ConsignorId = @ConsignorId) AND (@ConsigneeId = 0 OR ConsigneeId = @ConsigneeId);
