SELECT d.DRId, d.DRNo, d.DRDate, d.CompanyId, d.BranchId, g.GRNo, g.ConsignorName, g.ConsigneeName, g.StationFrom, g.StationTo, g.Packages, g.Weight
FROM DR d JOIN vGR g ON g.GRId = d.GRId
WHERE d.DRId = @DRId AND (@ConsignorId = 0 OR g.ConsignorId = @ConsignorId) AND (@ConsigneeId = 0 OR g.ConsigneeId = @ConsigneeId);
