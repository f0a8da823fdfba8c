SELECT PartyId, PartyName, ContactNo FROM Party WHERE UserName = @UserName AND PartyPassword = @Password;
