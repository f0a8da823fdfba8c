SELECT COALESCE(strftime('%d/%m/%Y', PODDate), '') AS PodDate, COALESCE(PODAttachment, '') AS PODAttachment
FROM GR WHERE GRNo = @GRNo AND (ConsignorId = @PartyId OR ConsigneeId = @PartyId);
