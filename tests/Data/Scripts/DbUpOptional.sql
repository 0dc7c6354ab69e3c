RAISERROR('optional', 16, 1)
