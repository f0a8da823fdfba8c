UPDATE GR SET PODAttachment = @Attachment, DeliveryDate = @DeliveryDate, PODDate = @PODDate, PodRemark = @Remark, Status = 'Delivered'
WHERE GRId = @GrId;
SELECT CASE WHEN changes() = 1 THEN 'OK' ELSE 'Docket Not found' END AS "@Result";
