-- Budget standard database: one script for both "BudgetStandard" (land project types and their standards,
-- map sheets) and every "BudgetStandard_<version>" (work ways, their conditions and standard rows).
-- SQLite dialect; create with  sqlite3 BudgetStandard.db < BudgetStandard.sql
-- Stored procedures are rows of table Procedures (see stubs/SqlServer). The code only reads these
-- tables: no rows are shipped.

-- Work ways (工作手段) and their conditions
CREATE TABLE WorkWay (
    ID INTEGER PRIMARY KEY,
    Code TEXT,
    Name TEXT,
    ReportName TEXT,
    TableName TEXT,
    Unit TEXT,
    Remark TEXT,
    OnlyBase BIT,
    IsOther BIT,
    GDJZ_Base BIT,
    Lb TEXT
);

CREATE TABLE BaseCondition (
    ID INTEGER PRIMARY KEY,
    WorkwayID INTEGER NOT NULL,
    FieldName TEXT,
    FieldAlias TEXT,
    FieldType TEXT,
    FieldLength INTEGER,
    FieldDigits INTEGER,
    EditMode INTEGER,
    StartField TEXT,
    EndField TEXT,
    Sequence NUMERIC,
    Unit TEXT,
    DefaultValue NUMERIC,
    IsReprotAsWorkWay BIT
);

CREATE TABLE AddedCondition (
    ID INTEGER PRIMARY KEY,
    WorkwayID INTEGER NOT NULL,
    ConditionName TEXT,
    ConditionType INTEGER,
    BaseFieldName TEXT,
    BaseFieldShip TEXT,
    BaseFieldValue NUMERIC,
    Step NUMERIC,
    ResultShip TEXT,
    ResultValue NUMERIC,
    Sequence NUMERIC,
    GroupName TEXT,
    IsPrint BIT,
    IsHuChi BIT
);

-- Standard tables: SQL Server had one table per work way (WorkWay.TableName). Here one table holds
-- the rows of all of them, tagged by TableName; prApp_Standard_Select(@TableName) returns one set.
CREATE TABLE StandardRows (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    TableName TEXT NOT NULL,
    Condition TEXT,
    Standard NUMERIC,
    Remark TEXT
);

-- Land (土地) project types, their standards and budget level conditions
CREATE TABLE Land_ProjectType (
    ID INTEGER PRIMARY KEY,
    Code TEXT UNIQUE,
    Name TEXT,
    MeasurementUnits TEXT
);

CREATE TABLE Land_Standard (
    Id INTEGER PRIMARY KEY,
    ProjectTypeCode TEXT NOT NULL,
    WorkWayCode TEXT,
    WorkWayName TEXT,
    BudgetLevel TEXT,
    Standard NUMERIC
);

CREATE TABLE Land_BudgetLevelCondition (
    Id INTEGER PRIMARY KEY,
    ProjectTypeCode TEXT NOT NULL,
    Name TEXT,
    Weight NUMERIC,
    ConditionOne TEXT,
    ConditionTwo TEXT,
    ConditionThree TEXT,
    ConditionFour TEXT,
    ConditionFive TEXT
);

-- Map sheets (图幅) with their area degree data; a sheet is placed by its south-west corner (degrees, minutes)
CREATE TABLE ArearDgrees (
    ID INTEGER PRIMARY KEY,
    M_NUMBER TEXT,
    MIANJI NUMERIC,
    ZHOUCHANG NUMERIC,
    AREANAME TEXT,
    CLASS NUMERIC,
    QUOTIETY NUMERIC,
    COLOR INTEGER,
    WSP_JIDU_DU INTEGER,
    WSP_JIDU_FEN INTEGER,
    WSP_WEIDU_DU INTEGER,
    WSP_WEIDU_FEN INTEGER,
    MAPNAME TEXT,
    PROVINCE TEXT,
    BOROUGH TEXT
);

CREATE TABLE Procedures (
    Name TEXT PRIMARY KEY COLLATE NOCASE,
    Body TEXT NOT NULL
);

INSERT INTO Procedures (Name, Body) VALUES ('prApp_workway_Select', '
SELECT ID, Code, Name, Unit FROM WorkWay ORDER BY ID;
');
-- 3 result sets: the work way, its base conditions, its added conditions
INSERT INTO Procedures (Name, Body) VALUES ('prApp_workway_byId_Select', '
SELECT ID, Code, Name, ReportName, TableName, Unit, Remark, OnlyBase, IsOther, GDJZ_Base, Lb FROM WorkWay WHERE ID = @ID;
SELECT ID, WorkwayID, FieldName, FieldAlias, FieldType, FieldLength, FieldDigits, EditMode, StartField, EndField,
    Sequence, Unit, DefaultValue, IsReprotAsWorkWay
FROM BaseCondition WHERE WorkwayID = @ID ORDER BY Sequence, ID;
SELECT ID, WorkwayID, ConditionName, ConditionType, BaseFieldName, BaseFieldShip, BaseFieldValue, Step,
    ResultShip, ResultValue, Sequence, GroupName, IsPrint, IsHuChi
FROM AddedCondition WHERE WorkwayID = @ID ORDER BY Sequence, ID;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Standard_Select', '
SELECT Id, Condition, Standard, Remark FROM StandardRows WHERE TableName = @TableName ORDER BY Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Land_ProjectType_Select', '
SELECT ID, Code, Name, MeasurementUnits FROM Land_ProjectType ORDER BY ID;
');
-- 3 result sets: the project type, its standards, its budget level conditions
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Land_ProjectType_ByCode_Select', '
SELECT ID, Code, Name, MeasurementUnits FROM Land_ProjectType WHERE Code = @Code;
SELECT Id, WorkWayCode, BudgetLevel, Standard, WorkWayName FROM Land_Standard WHERE ProjectTypeCode = @Code ORDER BY Id;
SELECT Id, Name, Weight, ConditionOne, ConditionTwo, ConditionThree, ConditionFour, ConditionFive
FROM Land_BudgetLevelCondition WHERE ProjectTypeCode = @Code ORDER BY Id;
');
-- 5 result sets: every sheet whose south-west corner lies in the box, then the east-most, south-most,
-- west-most and north-most of them (one row each)
INSERT INTO Procedures (Name, Body) VALUES ('prApp_ArearDgrees_ByJW_Select', '
SELECT ID, MIANJI, ZHOUCHANG, MAPNAME, M_NUMBER, CLASS, QUOTIETY, COLOR, AREANAME, BOROUGH, PROVINCE, WSP_JIDU_DU, WSP_JIDU_FEN, WSP_WEIDU_DU, WSP_WEIDU_FEN
FROM ArearDgrees
WHERE WSP_JIDU_DU * 60 + WSP_JIDU_FEN BETWEEN @WSP_JIDU_DU * 60 + @WSP_JIDU_FEN AND @ENP_JIDU_DU * 60 + @ENP_JIDU_FEN
  AND WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN BETWEEN @WSP_WEIDU_DU * 60 + @WSP_WEIDU_FEN AND @ENP_WEIDU_DU * 60 + @ENP_WEIDU_FEN
ORDER BY WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN, WSP_JIDU_DU * 60 + WSP_JIDU_FEN, ID;
SELECT ID, MIANJI, ZHOUCHANG, MAPNAME, M_NUMBER, CLASS, QUOTIETY, COLOR, AREANAME, BOROUGH, PROVINCE, WSP_JIDU_DU, WSP_JIDU_FEN, WSP_WEIDU_DU, WSP_WEIDU_FEN
FROM ArearDgrees
WHERE WSP_JIDU_DU * 60 + WSP_JIDU_FEN BETWEEN @WSP_JIDU_DU * 60 + @WSP_JIDU_FEN AND @ENP_JIDU_DU * 60 + @ENP_JIDU_FEN
  AND WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN BETWEEN @WSP_WEIDU_DU * 60 + @WSP_WEIDU_FEN AND @ENP_WEIDU_DU * 60 + @ENP_WEIDU_FEN
ORDER BY WSP_JIDU_DU * 60 + WSP_JIDU_FEN DESC, ID LIMIT 1;
SELECT ID, MIANJI, ZHOUCHANG, MAPNAME, M_NUMBER, CLASS, QUOTIETY, COLOR, AREANAME, BOROUGH, PROVINCE, WSP_JIDU_DU, WSP_JIDU_FEN, WSP_WEIDU_DU, WSP_WEIDU_FEN
FROM ArearDgrees
WHERE WSP_JIDU_DU * 60 + WSP_JIDU_FEN BETWEEN @WSP_JIDU_DU * 60 + @WSP_JIDU_FEN AND @ENP_JIDU_DU * 60 + @ENP_JIDU_FEN
  AND WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN BETWEEN @WSP_WEIDU_DU * 60 + @WSP_WEIDU_FEN AND @ENP_WEIDU_DU * 60 + @ENP_WEIDU_FEN
ORDER BY WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN, ID LIMIT 1;
SELECT ID, MIANJI, ZHOUCHANG, MAPNAME, M_NUMBER, CLASS, QUOTIETY, COLOR, AREANAME, BOROUGH, PROVINCE, WSP_JIDU_DU, WSP_JIDU_FEN, WSP_WEIDU_DU, WSP_WEIDU_FEN
FROM ArearDgrees
WHERE WSP_JIDU_DU * 60 + WSP_JIDU_FEN BETWEEN @WSP_JIDU_DU * 60 + @WSP_JIDU_FEN AND @ENP_JIDU_DU * 60 + @ENP_JIDU_FEN
  AND WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN BETWEEN @WSP_WEIDU_DU * 60 + @WSP_WEIDU_FEN AND @ENP_WEIDU_DU * 60 + @ENP_WEIDU_FEN
ORDER BY WSP_JIDU_DU * 60 + WSP_JIDU_FEN, ID LIMIT 1;
SELECT ID, MIANJI, ZHOUCHANG, MAPNAME, M_NUMBER, CLASS, QUOTIETY, COLOR, AREANAME, BOROUGH, PROVINCE, WSP_JIDU_DU, WSP_JIDU_FEN, WSP_WEIDU_DU, WSP_WEIDU_FEN
FROM ArearDgrees
WHERE WSP_JIDU_DU * 60 + WSP_JIDU_FEN BETWEEN @WSP_JIDU_DU * 60 + @WSP_JIDU_FEN AND @ENP_JIDU_DU * 60 + @ENP_JIDU_FEN
  AND WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN BETWEEN @WSP_WEIDU_DU * 60 + @WSP_WEIDU_FEN AND @ENP_WEIDU_DU * 60 + @ENP_WEIDU_FEN
ORDER BY WSP_WEIDU_DU * 60 + WSP_WEIDU_FEN DESC, ID LIMIT 1;
');
