SELECT 'OK' AS "@Result",
  COALESCE((SELECT s.StationName || CASE WHEN p.IsODA = 1 THEN '-ODA' ELSE '' END FROM Pincode p JOIN Station s ON s.StationId = p.StationId WHERE p.Pincode = @PincodeFrom), '') AS "@StationFrom",
  COALESCE((SELECT s.StationName || CASE WHEN p.IsODA = 1 THEN '-ODA' ELSE '' END FROM Pincode p JOIN Station s ON s.StationId = p.StationId WHERE p.Pincode = @PincodeTo), '') AS "@StationTo";
