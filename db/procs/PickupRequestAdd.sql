INSERT INTO PickupRequest (RequestDate, PartyId, PickupFrom, PickupUpto, PickupAddress, PickupCity, PickupPincode, MobileNoFrom,
  DeliveryAddress, DeliveryCity, DeliveryPincode, MobileNoTo, GSTNoFrom, GSTNoTo, StationFrom, StationTo, ItemContent, PackageId,
  PackageName, ItemWeight, ItemQuantity, EWBN, InvoiceNo, InvoiceValue, PONumber, SpecialInstruction, OTP)
VALUES (datetime('now'), @PartyId, @PickupFrom, @PickupUpto, @PickupAddress, @PickupCity, @PickupPincode, @MobileNoFrom,
  @DeliveryAddress, @DeliveryCity, @DeliveryPincode, @MobileNoTo, @GSTNoFrom, @GSTNoTo, @StationFrom, @StationTo, @ItemContent, @PackageId,
  @PackageName, @ItemWeight, @ItemQuantity, @EWBN, @InvoiceNo, @InvoiceValue, @PONumber, @specialInstruction, @OTP);
UPDATE PickupRequest SET RequestNo = printf('PR-%04d', PickupId) WHERE PickupId = last_insert_rowid();
SELECT 'OK' AS "@Result", RequestNo AS "@RequestNo", PickupId AS "@PickupId",
  'Pickup request ' || RequestNo || ' booked. OTP ' || OTP AS "@smsString"
FROM PickupRequest WHERE PickupId = last_insert_rowid();
