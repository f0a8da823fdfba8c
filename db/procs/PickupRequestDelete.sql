DELETE FROM PickupRequest WHERE PickupId = @PickupId AND GRId IS NULL;
SELECT 'OK' AS "@Result";
