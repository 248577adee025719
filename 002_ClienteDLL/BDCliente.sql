CREATE TABLE [dbo].[Cliente] (
    [Id]              INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Nombre]          NVARCHAR(50) NULL,
    [Email]           NVARCHAR(50) NULL,
    [FechaNacimiento] DATETIME NULL
);
