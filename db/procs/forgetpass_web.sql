SELECT UserName, PartyPassword FROM Party WHERE Email = @Email;
