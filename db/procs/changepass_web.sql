SELECT CASE WHEN EXISTS (SELECT 1 FROM Party WHERE PartyId = @PartyId AND PartyPassword = @op)
  THEN 'Password changed successfully.' ELSE 'Old password does not match.' END AS "@Result";
UPDATE Party SET PartyPassword = @np WHERE PartyId = @PartyId AND PartyPassword = @op;
