-- The portal's tables and the sample rows every new database starts from (dates relative to today).
CREATE TABLE Party (PartyId INT PRIMARY KEY, PartyName TEXT, ContactNo TEXT, UserName TEXT, PartyPassword TEXT, Email TEXT);
CREATE TABLE Station (StationId INT PRIMARY KEY, StationName TEXT);
CREATE TABLE Pincode (Pincode TEXT PRIMARY KEY, StationId INT, IsODA BIT);
CREATE TABLE Branch (BranchId INT PRIMARY KEY, BranchName TEXT, StationId INT, CompanyId INT, BranchEmail TEXT);
CREATE TABLE Package (PackageId INT PRIMARY KEY, PackageName TEXT);
CREATE TABLE GR (GRId INTEGER PRIMARY KEY, GRNo TEXT, GRDate DATETIME, ConsignorId INT, ConsigneeId INT,
  StationFrom INT, StationTo INT, CompanyId INT, BranchId INT, DeliveryBranch INT, EWBNo TEXT, PrivateMarka TEXT,
  PartName TEXT, Packages INT, Weight REAL, Freight REAL, Status TEXT, DeliveryDate DATETIME, PODAttachment TEXT,
  PODDate DATETIME, PodRemark TEXT, PickupId INT);
CREATE TABLE GRTrack (TrackId INTEGER PRIMARY KEY, GRId INT, ActivityDate DATETIME, Activity TEXT, Location TEXT);
CREATE TABLE Invoice (InvoiceId INTEGER PRIMARY KEY, GRId INT, InvoiceNo TEXT, InvoiceDate DATETIME, InvoiceValue REAL);
CREATE TABLE Bill (BillId INT PRIMARY KEY, BillNo TEXT, BillDate DATETIME, PartyId INT, Amount REAL);
CREATE TABLE BillGR (BillId INT, GRId INT);
CREATE TABLE Challan (ChallanId INT PRIMARY KEY, ChallanNo TEXT, ChallanDate DATETIME, StationFrom INT, StationTo INT, VehicleNo TEXT, DriverName TEXT);
CREATE TABLE ChallanGR (ChallanId INT, GRId INT);
CREATE TABLE DR (DRId INT PRIMARY KEY, DRNo TEXT, DRDate DATETIME, CompanyId INT, BranchId INT, GRId INT);
CREATE TABLE PickupRequest (PickupId INTEGER PRIMARY KEY, RequestNo TEXT, RequestDate DATETIME, PartyId INT,
  PickupFrom DATETIME, PickupUpto DATETIME, PickupAddress TEXT, PickupCity TEXT, PickupPincode TEXT, MobileNoFrom TEXT,
  DeliveryAddress TEXT, DeliveryCity TEXT, DeliveryPincode TEXT, MobileNoTo TEXT, GSTNoFrom TEXT, GSTNoTo TEXT,
  StationFrom INT, StationTo INT, ItemContent TEXT, PackageId INT, PackageName TEXT, ItemWeight REAL, ItemQuantity INT,
  EWBN TEXT, InvoiceNo TEXT, InvoiceValue REAL, PONumber TEXT, SpecialInstruction TEXT, OTP INT, GRId INT);

INSERT INTO Party VALUES
  (1, 'Demo Traders', '9800000001', 'demo', 'demo123', 'demo@traders.example'),
  (2, 'Other Mills', '9800000002', 'other', 'other123', 'accounts@othermills.example'),
  (3, 'Home Counts Ltd', '9800000003', 'home', 'home123', 'home@counts.example'),
  (4, 'Password Changers', '9800000004', 'changer', 'old123', 'changer@pw.example'),
  (5, 'Forgetful Co', '9800000005', 'forgetful', 'secret77', 'forgetful@co.example'),
  (6, 'Broken Mail Co', '9800000006', 'broken', 'broken1', 'not-an-email');
INSERT INTO Station VALUES (1, 'Delhi'), (2, 'Mumbai'), (3, 'Ludhiana'), (4, 'Amritsar'), (5, 'Chennai');
INSERT INTO Pincode VALUES ('110001', 1, 0), ('400001', 2, 0), ('400099', 2, 1), ('141001', 3, 0);
INSERT INTO Branch VALUES
  (10, 'Delhi HO', 1, 1, 'delhi.branch@transport.example'),
  (20, 'Mumbai', 2, 1, 'mumbai.branch@transport.example'),
  (138, 'Model Town', 3, 1, 'bad branch mail'),
  (2366, 'Amritsar', 4, 1, 'amritsar.branch@transport.example'),
  (136, 'Gurgaon', 1, 24, 'gurgaon.branch@transport.example'),
  (20045, 'Bhiwandi', 2, 25, 'bhiwandi.branch@transport.example');
INSERT INTO Package VALUES (1, 'Carton'), (2, 'Bag'), (3, 'Drum');

INSERT INTO GR (GRId, GRNo, GRDate, ConsignorId, ConsigneeId, StationFrom, StationTo, CompanyId, BranchId, DeliveryBranch, EWBNo, PrivateMarka, PartName, Packages, Weight, Freight, Status, DeliveryDate, PODAttachment, PODDate, PodRemark) VALUES
  (1, 'DL1001', date('now'), 1, 2, 1, 2, 1, 10, 20, 'EWB111222333', 'PM-RED', 'Brake Pad', 10, 250.5, 1200, 'Booked', NULL, '', NULL, ''),
  (2, 'DL1002', date('now', '-1 day'), 1, 2, 1, 3, 1, 10, 138, 'EWB444555666', 'PM-BLUE', 'Clutch Plate', 4, 80, 600, 'In Transit', NULL, '', NULL, ''),
  (3, 'DL1003', date('now', '-5 day'), 1, 2, 1, 2, 1, 10, 20, 'EWB777888999', 'PM-GREEN', 'Gear Box', 2, 120, 900, 'Delivered', date('now', '-2 day'), '', NULL, ''),
  (4, 'MX2001', date('now', '-3 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 10, 100, 'Booked', NULL, '', NULL, ''),
  (5, 'MX2001', date('now', '-40 day'), 2, 1, 2, 1, 1, 20, 10, '', '', '', 3, 30, 300, 'Delivered', date('now', '-38 day'), '', NULL, ''),
  (6, 'HC1', date('now'), 3, 2, 1, 2, 1, 10, 20, '', '', '', 1, 1, 1, 'Booked', NULL, '', NULL, ''),
  (7, 'HC2', date('now', '-1 day'), 3, 2, 1, 2, 1, 10, 20, '', '', '', 1, 1, 1, 'In Transit', NULL, '', NULL, ''),
  (8, 'HC3', date('now', '-1 day'), 3, 2, 1, 2, 1, 10, 20, '', '', '', 1, 1, 1, 'Delivered', date('now'), '', NULL, ''),
  (9, 'HC4', date('now', '-9 day'), 3, 2, 1, 2, 1, 10, 20, '', '', '', 1, 1, 1, 'Delivered', date('now', '-7 day'), '', NULL, ''),
  (10, 'EG4001', date('now', '-2 day'), 1, 2, 4, 1, 1, 2366, 10, '', '', '', 6, 60, 700, 'Booked', NULL, '', NULL, ''),
  (11, 'EG4002', date('now', '-2 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 7, 70, 800, 'Booked', NULL, '', NULL, ''),
  (12, 'EG4003', date('now', '-2 day'), 1, 2, 2, 1, 25, 20045, 10, '', '', '', 8, 80, 900, 'Booked', NULL, '', NULL, ''),
  (20, 'POD3001', date('now', '-4 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 5, 50, 'Delivered', date('now', '-1 day'), '', NULL, ''),
  (21, 'POD3002', date('now', '-4 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 5, 50, 'In Transit', NULL, '', NULL, ''),
  (22, 'POD3003', date('now', '-4 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 5, 50, 'Delivered', date('now', '-1 day'), '', NULL, ''),
  (23, 'POD3004', date('now', '-4 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 5, 50, 'Delivered', date('now', '-1 day'), '', NULL, ''),
  (24, 'POD3005', date('now', '-4 day'), 1, 2, 1, 2, 1, 10, 20, '', '', '', 1, 5, 50, 'Delivered', date('now', '-1 day'), '', NULL, ''),
  (30, 'MIS1', date('now', '-1 day'), 5, 6, 1, 2, 1, 10, 20, '', '', '', 2, 20, 200, 'In Transit', NULL, '', NULL, ''),
  (31, 'PP1', date('now', '-6 day'), 5, 6, 1, 3, 1, 10, 138, '', '', '', 1, 9, 90, 'Delivered', date('now', '-4 day'), '', NULL, '');
INSERT INTO GRTrack (GRId, ActivityDate, Activity, Location) VALUES
  (2, datetime('now', '-3 hour'), 'Dispatched', 'Delhi'), (7, datetime('now', '-3 hour'), 'Dispatched', 'Delhi'),
  (30, datetime('now', '-3 hour'), 'Dispatched', 'Delhi');
INSERT INTO Invoice (GRId, InvoiceNo, InvoiceDate, InvoiceValue) VALUES
  (1, 'INV-501', date('now', '-1 day'), 45000), (2, 'INV-502', date('now', '-2 day'), 12000);
INSERT INTO Bill VALUES (1, 'BL7001', date('now', '-1 day'), 1, 1800), (2, 'BL7002', date('now', '-1 day'), 2, 300);
INSERT INTO BillGR VALUES (1, 1), (1, 2), (2, 5);
INSERT INTO Challan VALUES (1, 'CH6001', date('now', '-1 day'), 1, 2, 'DL01AB1234', 'Ramesh');
INSERT INTO ChallanGR VALUES (1, 1), (1, 2);
INSERT INTO DR VALUES (1, 'DR5001', date('now', '-1 day'), 25, 20045, 12), (2, 'DR5002', date('now'), 1, 10, 1);
INSERT INTO PickupRequest (RequestNo, RequestDate, PartyId, PickupFrom, PickupUpto, PickupAddress, PickupCity, StationFrom, StationTo, DeliveryAddress, DeliveryCity, ItemContent, PackageId, PackageName, ItemWeight, ItemQuantity, SpecialInstruction)
  VALUES ('PR-0001', date('now'), 1, date('now'), date('now'), '12 Ring Road', 'Delhi', 1, 2, '5 Marine Drive', 'Mumbai', 'Spare parts', 1, 'Carton', 40, 2, 'Handle with care');

CREATE VIEW vGR AS
SELECT g.GRId, g.GRNo, g.GRDate, g.ConsignorId, g.ConsigneeId, cr.PartyName AS ConsignorName, ce.PartyName AS ConsigneeName,
  sf.StationName AS StationFrom, st.StationName AS StationTo, g.StationFrom AS StationFromId, g.StationTo AS StationToId,
  g.EWBNo, g.PrivateMarka, g.PartName, g.Packages, g.Weight, g.Freight, g.Status, g.DeliveryDate, g.PODAttachment,
  g.PODDate, g.PodRemark, g.CompanyId, g.BranchId, g.DeliveryBranch, db.BranchName AS DeliveryBranchName,
  db.BranchEmail AS DeliveryBranchEmail, cr.Email AS ConsignorEmail, ce.Email AS ConsigneeEmail
FROM GR g
LEFT JOIN Party cr ON cr.PartyId = g.ConsignorId
LEFT JOIN Party ce ON ce.PartyId = g.ConsigneeId
LEFT JOIN Station sf ON sf.StationId = g.StationFrom
LEFT JOIN Station st ON st.StationId = g.StationTo
LEFT JOIN Branch db ON db.BranchId = g.DeliveryBranch;
