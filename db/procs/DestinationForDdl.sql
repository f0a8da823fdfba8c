SELECT StationName AS DestinationName, StationId AS DestinationId FROM Station ORDER BY StationName;
