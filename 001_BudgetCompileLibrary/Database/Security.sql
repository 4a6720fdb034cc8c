-- Security database (connection string "Security"): users and their roles. SQLite dialect; create with
--   sqlite3 Security.db < Security.sql
-- Stored procedures are rows of table Procedures (see stubs/SqlServer). No user is shipped.

CREATE TABLE Users (
    UserName TEXT PRIMARY KEY,
    TrueName TEXT,
    Password TEXT,
    UnitName TEXT NOT NULL DEFAULT '',
    UnitCode TEXT,
    Remark TEXT
);

CREATE TABLE Roles (
    UserName TEXT NOT NULL,
    Role TEXT NOT NULL,
    PRIMARY KEY (UserName, Role)
);

CREATE TABLE Procedures (
    Name TEXT PRIMARY KEY COLLATE NOCASE,
    Body TEXT NOT NULL
);

INSERT INTO Procedures (Name, Body) VALUES ('GetAllUser', '
SELECT UserName, TrueName, UnitName FROM Users ORDER BY UserName;
');
-- 2 result sets: the user, then the user's roles
INSERT INTO Procedures (Name, Body) VALUES ('prApp_User_Select', '
SELECT UserName, TrueName, Password, UnitName, UnitCode, Remark FROM Users WHERE UserName = @UserName;
SELECT Role FROM Roles WHERE UserName = @UserName ORDER BY Role;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_User_Insert', '
INSERT INTO Users (UserName, TrueName, Password, UnitName, UnitCode, Remark)
VALUES (@UserName, @TrueName, @Password, @UnitName, @UnitCode, @Remark);
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_User_Update', '
UPDATE Users SET TrueName = @TrueName, Password = @Password, UnitName = @UnitName, UnitCode = @UnitCode, Remark = @Remark
WHERE UserName = @UserName;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_User_Delete', '
DELETE FROM Roles WHERE UserName = @UserName;
DELETE FROM Users WHERE UserName = @UserName;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_User_Exist', '
SELECT COUNT(*) FROM Users WHERE UserName = @UserName;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Roles_Insert', '
INSERT INTO Roles (UserName, Role) VALUES (@UserName, @Role);
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Roles_Delete', '
DELETE FROM Roles WHERE UserName = @UserName;
');
