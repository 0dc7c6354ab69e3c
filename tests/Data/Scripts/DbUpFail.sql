CREATE TABLE C (Id int)
GO
RAISERROR('broken', 16, 1)
