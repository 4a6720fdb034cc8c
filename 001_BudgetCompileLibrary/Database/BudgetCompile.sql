-- BudgetCompile database (connection string "BudgetCompile"): projects, their expense tables, persons,
-- person assignments (人员费), user-project links, economic classes. SQLite dialect; create with
--   sqlite3 BudgetCompile.db < BudgetCompile.sql
-- Stored procedures are rows of table Procedures: the body is the SQLite batch the procedure runs
-- (see stubs/SqlServer). LastChanged stands for SQL Server's rowversion: 8 random bytes set anew on
-- every insert and update. Guids are stored as their lower-case "D" string, bools as 0/1.

CREATE TABLE ProjectBudget (
    Id TEXT PRIMARY KEY,
    TheYear INTEGER,
    Name TEXT,
    Code TEXT,
    UnitLongName TEXT,
    TheType INTEGER,
    GeoInfo TEXT,
    ArearDgrees TEXT,
    LandformDgrees TEXT,
    CompilePerson TEXT,
    CheckPerson TEXT,
    Description TEXT,
    LY_SB_CZBK NUMERIC,
    LY_SB_YSWZJ NUMERIC,
    LY_SB_QTZJ NUMERIC,
    LY_SB_CZBK_DNYS NUMERIC,
    LY_SB_QTZJ_ZXJY NUMERIC,
    LY_SB_QTZJ_JJY NUMERIC,
    LY_PF_CZBK NUMERIC,
    LY_PF_YSWZJ NUMERIC,
    LY_PF_QTZJ NUMERIC,
    LY_PF_CZBK_DNYS NUMERIC,
    LY_PF_QTZJ_ZXJY NUMERIC,
    LY_PF_QTZJ_JJY NUMERIC,
    RYF_ALL NUMERIC,
    BGF_ALL NUMERIC,
    YSF_ALL NUMERIC,
    SDF_ALL NUMERIC,
    YDF_ALL NUMERIC,
    JTF_ALL NUMERIC,
    CHLF_ALL NUMERIC,
    HYF_ALL NUMERIC,
    PXF_ALL NUMERIC,
    CLF_ALL NUMERIC,
    LWF_ALL NUMERIC,
    WTYWF_ALL NUMERIC,
    SBGZF_ALL NUMERIC,
    WXF_ALL NUMERIC,
    QTF_ALL NUMERIC,
    CGF_ALL NUMERIC,
    Remark TEXT,
    Land_ProjecttypeCode TEXT,
    Land_BudgetLevel TEXT,
    Land_LevelConditions TEXT,
    Land_Gzl_All NUMERIC,
    Land_Gzl_ThisYear NUMERIC,
    GDJZ_Dgree NUMERIC,
    ThisyearBudget NUMERIC,
    AllyearBudget NUMERIC,
    Version TEXT,
    Location TEXT,
    Creater TEXT,
    LastChanged BLOB
);

CREATE TABLE Budget_GZSDs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Code TEXT,
    Name TEXT,
    Condition TEXT,
    ArearDegree NUMERIC,
    BudgetStandard NUMERIC,
    SysBudgetStandard NUMERIC,
    Reason TEXT,
    GZL_MeasurementUnits TEXT,
    GZL_All NUMERIC,
    GZL_ThisYear NUMERIC,
    IsCooperation BIT,
    IsOther BIT,
    GDJZ_Base BIT,
    Remark TEXT,
    ConditionDescription TEXT,
    ReportName TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_GZSDs_PBudgetId ON Budget_GZSDs (PBudgetId);

CREATE TABLE Budget_BGFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_BGFs_PBudgetId ON Budget_BGFs (PBudgetId);

CREATE TABLE Budget_YSFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_YSFs_PBudgetId ON Budget_YSFs (PBudgetId);

CREATE TABLE Budget_SDFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    EcoclassCode TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_SDFs_PBudgetId ON Budget_SDFs (PBudgetId);

CREATE TABLE Budget_YDFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_YDFs_PBudgetId ON Budget_YDFs (PBudgetId);

CREATE TABLE Budget_JTFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_JTFs_PBudgetId ON Budget_JTFs (PBudgetId);

CREATE TABLE Budget_CHLFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    CCLC TEXT,
    CCBYXSM TEXT,
    CCZYNR TEXT,
    Days INTEGER,
    PersonNum INTEGER,
    CSJJTF NUMERIC,
    ZSFZCBZ NUMERIC,
    HSFZCBZ NUMERIC,
    GZFZCBZ NUMERIC,
    Other NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_CHLFs_PBudgetId ON Budget_CHLFs (PBudgetId);

CREATE TABLE Budget_HYFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    HYMC TEXT,
    HYBYXSM TEXT,
    HYZYNR TEXT,
    Days INTEGER,
    PersonNum INTEGER,
    ZSFZCBZ NUMERIC,
    HSFZCBZ NUMERIC,
    JTF NUMERIC,
    CDZJ NUMERIC,
    ZLF NUMERIC,
    Other NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_HYFs_PBudgetId ON Budget_HYFs (PBudgetId);

CREATE TABLE Budget_PXFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    PXMC TEXT,
    PXBYXSM TEXT,
    PXZYNR TEXT,
    Days INTEGER,
    PersonNum INTEGER,
    ZSFZCBZ NUMERIC,
    HSFZCBZ NUMERIC,
    JTF NUMERIC,
    CDZJ NUMERIC,
    ZLF NUMERIC,
    Other NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_PXFs_PBudgetId ON Budget_PXFs (PBudgetId);

CREATE TABLE Budget_CLFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    MeasurementUnits TEXT,
    EcoclassCode TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_CLFs_PBudgetId ON Budget_CLFs (PBudgetId);

CREATE TABLE Budget_LWFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    FWNR TEXT,
    ZCYQ TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_LWFs_PBudgetId ON Budget_LWFs (PBudgetId);

CREATE TABLE Budget_WTYWFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    WTYWNR TEXT,
    WTYWCDDW TEXT,
    MeasurementUnits TEXT,
    Price NUMERIC,
    WXGZL NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_WTYWFs_PBudgetId ON Budget_WTYWFs (PBudgetId);

CREATE TABLE Budget_SBGZFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    NameCode TEXT,
    SBXH TEXT,
    CD TEXT,
    ZYJSXNZB TEXT,
    SBBYXSM TEXT,
    SBSYJH TEXT,
    EcoclassCode TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    SYSJ NUMERIC,
    NZJL NUMERIC,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_SBGZFs_PBudgetId ON Budget_SBGZFs (PBudgetId);

CREATE TABLE Budget_QTFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    Name TEXT,
    ZCBYXSM TEXT,
    ZYNRJCSYJ TEXT,
    MeasurementUnits TEXT,
    EcoclassCode TEXT,
    Price NUMERIC,
    GZL NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_QTFs_PBudgetId ON Budget_QTFs (PBudgetId);

CREATE TABLE Budget_CGFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    CCLC TEXT,
    CCBYXSM TEXT,
    CCZYNR TEXT,
    Days INTEGER,
    PersonNum INTEGER,
    CSJJTF NUMERIC,
    ZSFZCBZ NUMERIC,
    HSFZCBZ NUMERIC,
    GZFZCBZ NUMERIC,
    Other NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_CGFs_PBudgetId ON Budget_CGFs (PBudgetId);

CREATE TABLE Budget_WXFs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    WXXM TEXT,
    WXBYXSM TEXT,
    ZYJSYQ TEXT,
    WXGZJH TEXT,
    Price NUMERIC,
    Number NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_WXFs_PBudgetId ON Budget_WXFs (PBudgetId);

CREATE TABLE Budget_ZFCGs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    NameCode TEXT,
    MeasurementUnits TEXT,
    Number NUMERIC,
    Price NUMERIC,
    SBXH TEXT,
    CD TEXT,
    ZYJSXNZB TEXT,
    CZBK NUMERIC,
    YSWZJ NUMERIC,
    QTZJ NUMERIC,
    Remark TEXT,
    Sequence NUMERIC,
    Classify TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_ZFCGs_PBudgetId ON Budget_ZFCGs (PBudgetId);

CREATE TABLE Budget_Land_NewWorkWays (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    PBudgetId TEXT NOT NULL,
    WorkWayName TEXT,
    MeasurementUnits TEXT,
    Standard NUMERIC,
    Description TEXT,
    LastChanged BLOB
);
CREATE INDEX IX_Budget_Land_NewWorkWays_PBudgetId ON Budget_Land_NewWorkWays (PBudgetId);

-- 人员费 (Budget_RYF): one row per person in a project; PersonId is the project's person number.
CREATE TABLE PersonAssignments (
    PBudgetId TEXT NOT NULL,
    PersonId INTEGER NOT NULL,
    WorkEffect TEXT,
    WorkTime NUMERIC,
    RYFZCBZ NUMERIC,
    ZCBZ NUMERIC,
    JBGZ NUMERIC,
    JTBT NUMERIC,
    JJ NUMERIC,
    SHBZJF NUMERIC,
    Remark TEXT,
    Sequnce NUMERIC,
    Classify TEXT,
    Name TEXT,
    Code TEXT,
    WorkUnit TEXT,
    Duty TEXT,
    IsFanPin BIT,
    Age INTEGER,
    LastChanged BLOB,
    PRIMARY KEY (PBudgetId, PersonId)
);

CREATE TABLE Persons (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Code TEXT,
    Sex TEXT,
    WorkUnit TEXT,
    Duty TEXT,
    IsFanPin BIT,
    Age INTEGER,
    LastChanged BLOB
);

CREATE TABLE UserProject (
    PBudgetId TEXT NOT NULL,
    UserName TEXT NOT NULL,
    PRIMARY KEY (PBudgetId, UserName)
);

-- Reference data, read only by the code (no rows shipped).
CREATE TABLE EcoClasses (
    Id TEXT PRIMARY KEY,
    Name TEXT
);

CREATE TABLE Procedures (
    Name TEXT PRIMARY KEY COLLATE NOCASE,
    Body TEXT NOT NULL
);

-- ProjectBudget ------------------------------------------------------------------------
-- 20 result sets: the project, then GZSD, RYF, BGF, YSF, SDF, YDF, JTF, CHLF, HYF, PXF, CLF, LWF, WTYWF,
-- SBGZF, QTF, CGF, WXF, ZFCG, Land_NewWorkWays (the order ProjectBudget.DataPortal_Fetch reads them).
INSERT INTO Procedures (Name, Body) VALUES ('prApp_projectbudget_Select', '
SELECT Id, TheYear, Name, Code, UnitLongName, TheType, GeoInfo, ArearDgrees, LandformDgrees, CompilePerson, CheckPerson, Description, LY_SB_CZBK, LY_SB_YSWZJ, LY_SB_QTZJ, LY_SB_CZBK_DNYS, LY_SB_QTZJ_ZXJY, LY_SB_QTZJ_JJY, LY_PF_CZBK, LY_PF_YSWZJ, LY_PF_QTZJ, LY_PF_CZBK_DNYS, LY_PF_QTZJ_ZXJY, LY_PF_QTZJ_JJY, RYF_ALL, BGF_ALL, YSF_ALL, SDF_ALL, YDF_ALL, JTF_ALL, CHLF_ALL, HYF_ALL, PXF_ALL, CLF_ALL, LWF_ALL, WTYWF_ALL, SBGZF_ALL, WXF_ALL, QTF_ALL, CGF_ALL, Remark, Land_ProjecttypeCode, Land_BudgetLevel, Land_LevelConditions, Land_Gzl_All, Land_Gzl_ThisYear, GDJZ_Dgree, ThisyearBudget, AllyearBudget, Version, LastChanged
FROM ProjectBudget WHERE Id = @id;
SELECT Id, Code, Name, IsOther, Condition, ArearDegree, BudgetStandard, SysBudgetStandard, Reason, GZL_MeasurementUnits, GZL_All, GZL_ThisYear, IsCooperation, GDJZ_Base, Remark, ConditionDescription, ReportName, LastChanged FROM Budget_GZSDs WHERE PBudgetId = @id ORDER BY Id;
SELECT pa.PersonId, COALESCE(pa.Name, p.Name) AS Name, COALESCE(pa.Code, p.Code) AS Code, COALESCE(pa.WorkUnit, p.WorkUnit) AS WorkUnit, COALESCE(pa.Duty, p.Duty) AS Duty,
    (SELECT CAST(COALESCE(SUM(w.WorkTime), 0) AS REAL) FROM PersonAssignments w WHERE w.PersonId = pa.PersonId) AS PersonWorkTime,
    COALESCE(pa.IsFanPin, p.IsFanPin) AS Isfanpin, pa.RYFZCBZ, pa.ZCBZ, pa.JBGZ, pa.JTBT, pa.JJ, pa.SHBZJF, pa.Classify AS classify, pa.Remark,
    pa.Sequnce AS sequnce, pa.LastChanged, pa.WorkEffect, pa.WorkTime, COALESCE(pa.Age, p.Age) AS Age
FROM PersonAssignments pa LEFT JOIN Persons p ON p.Id = pa.PersonId
WHERE pa.PBudgetId = @id ORDER BY pa.Sequnce, pa.PersonId;
SELECT Id, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_BGFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_YSFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, MeasurementUnits, EcoclassCode, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_SDFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_YDFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_JTFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, CCLC, CCBYXSM, CCZYNR, Days, PersonNum, CSJJTF, ZSFZCBZ, HSFZCBZ, GZFZCBZ, Other, Remark, Sequence, Classify, LastChanged FROM Budget_CHLFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, HYMC, HYBYXSM, HYZYNR, Days, PersonNum, ZSFZCBZ, HSFZCBZ, JTF, CDZJ, ZLF, Other, Remark, Sequence, Classify, LastChanged FROM Budget_HYFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, PXMC, PXBYXSM, PXZYNR, Days, PersonNum, ZSFZCBZ, HSFZCBZ, JTF, CDZJ, ZLF, Other, Remark, Sequence, Classify, LastChanged FROM Budget_PXFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, MeasurementUnits, EcoclassCode, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_CLFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, FWNR, ZCYQ, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_LWFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, WTYWNR, WTYWCDDW, MeasurementUnits, Price, WXGZL, Remark, Sequence, Classify, LastChanged FROM Budget_WTYWFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, NameCode, SBXH, CD, ZYJSXNZB, SBBYXSM, SBSYJH, EcoclassCode, Price, Number, Remark, Sequence, Classify, SYSJ, NZJL, LastChanged FROM Budget_SBGZFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, Name, ZCBYXSM, ZYNRJCSYJ, MeasurementUnits, EcoclassCode, Price, GZL, Remark, Sequence, Classify, LastChanged FROM Budget_QTFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, CCLC, CCBYXSM, CCZYNR, Days, PersonNum, CSJJTF, ZSFZCBZ, HSFZCBZ, GZFZCBZ, Other, Remark, Sequence, Classify, LastChanged FROM Budget_CGFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, WXXM, WXBYXSM, ZYJSYQ, WXGZJH, Price, Number, Remark, Sequence, Classify, LastChanged FROM Budget_WXFs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, NameCode, MeasurementUnits, Number, Price, SBXH, CD, ZYJSXNZB, CZBK, YSWZJ, QTZJ, Remark, Sequence, Classify, LastChanged FROM Budget_ZFCGs WHERE PBudgetId = @id ORDER BY Sequence, Id;
SELECT Id, WorkWayName, MeasurementUnits, Standard, Description, LastChanged FROM Budget_Land_NewWorkWays WHERE PBudgetId = @id ORDER BY Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_projectbudget_Insert', '
INSERT INTO ProjectBudget (Id, TheYear, Name, Code, UnitLongName, TheType, GeoInfo, ArearDgrees, LandformDgrees, CompilePerson, CheckPerson, Description, LY_SB_CZBK, LY_SB_YSWZJ, LY_SB_QTZJ, LY_SB_CZBK_DNYS, LY_SB_QTZJ_ZXJY, LY_SB_QTZJ_JJY, LY_PF_CZBK, LY_PF_YSWZJ, LY_PF_QTZJ, LY_PF_CZBK_DNYS, LY_PF_QTZJ_ZXJY, LY_PF_QTZJ_JJY, RYF_ALL, BGF_ALL, YSF_ALL, SDF_ALL, YDF_ALL, JTF_ALL, CHLF_ALL, HYF_ALL, PXF_ALL, CLF_ALL, LWF_ALL, WTYWF_ALL, SBGZF_ALL, WXF_ALL, QTF_ALL, CGF_ALL, Remark, Land_ProjecttypeCode, Land_BudgetLevel, Land_LevelConditions, Land_Gzl_All, Land_Gzl_ThisYear, GDJZ_Dgree, ThisyearBudget, AllyearBudget, Version, Location, Creater, LastChanged)
VALUES (@Id, @TheYear, @Name, @Code, @UnitLongName, @TheType, @GeoInfo, @ArearDgrees, @LandformDgrees, @CompilePerson, @CheckPerson, @description, @LY_SB_CZBK, @LY_SB_YSWZJ, @LY_SB_QTZJ, @LY_SB_CZBK_DNYS, @LY_SB_QTZJ_ZXJY, @LY_SB_QTZJ_JJY, @LY_PF_CZBK, @LY_PF_YSWZJ, @LY_PF_QTZJ, @LY_PF_CZBK_DNYS, @LY_PF_QTZJ_ZXJY, @LY_PF_QTZJ_JJY, @RYF_ALL, @BGF_ALL, @YSF_ALL, @SDF_ALL, @YDF_ALL, @JTF_ALL, @CHLF_ALL, @HYF_ALL, @PXF_ALL, @CLF_ALL, @LWF_ALL, @WTYWF_ALL, @SBGZF_ALL, @WXF_ALL, @QTF_ALL, @CGF_ALL, @Remark, @Land_ProjecttypeCode, @Land_BudgetLevel, @Land_LevelConditions, @Land_Gzl_All, @Land_Gzl_ThisYear, @GDJZ_Dgree, @ThisyearBudget, @AllyearBudget, @Version, @Location, @Creater, randomblob(8));
SELECT LastChanged AS newLastChanged FROM ProjectBudget WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_projectbudget_Update', '
UPDATE ProjectBudget SET TheYear = @TheYear, Name = @Name, Code = @Code, UnitLongName = @UnitLongName, TheType = @TheType, GeoInfo = @GeoInfo, ArearDgrees = @ArearDgrees, LandformDgrees = @LandformDgrees, CompilePerson = @CompilePerson, CheckPerson = @CheckPerson, Description = @description, LY_SB_CZBK = @LY_SB_CZBK, LY_SB_YSWZJ = @LY_SB_YSWZJ, LY_SB_QTZJ = @LY_SB_QTZJ, LY_SB_CZBK_DNYS = @LY_SB_CZBK_DNYS, LY_SB_QTZJ_ZXJY = @LY_SB_QTZJ_ZXJY, LY_SB_QTZJ_JJY = @LY_SB_QTZJ_JJY, LY_PF_CZBK = @LY_PF_CZBK, LY_PF_YSWZJ = @LY_PF_YSWZJ, LY_PF_QTZJ = @LY_PF_QTZJ, LY_PF_CZBK_DNYS = @LY_PF_CZBK_DNYS, LY_PF_QTZJ_ZXJY = @LY_PF_QTZJ_ZXJY, LY_PF_QTZJ_JJY = @LY_PF_QTZJ_JJY, RYF_ALL = @RYF_ALL, BGF_ALL = @BGF_ALL, YSF_ALL = @YSF_ALL, SDF_ALL = @SDF_ALL, YDF_ALL = @YDF_ALL, JTF_ALL = @JTF_ALL, CHLF_ALL = @CHLF_ALL, HYF_ALL = @HYF_ALL, PXF_ALL = @PXF_ALL, CLF_ALL = @CLF_ALL, LWF_ALL = @LWF_ALL, WTYWF_ALL = @WTYWF_ALL, SBGZF_ALL = @SBGZF_ALL, WXF_ALL = @WXF_ALL, QTF_ALL = @QTF_ALL, CGF_ALL = @CGF_ALL, Remark = @Remark, Land_ProjecttypeCode = @Land_ProjecttypeCode, Land_BudgetLevel = @Land_BudgetLevel, Land_LevelConditions = @Land_LevelConditions, Land_Gzl_All = @Land_Gzl_All, Land_Gzl_ThisYear = @Land_Gzl_ThisYear, GDJZ_Dgree = @GDJZ_Dgree, ThisyearBudget = @ThisyearBudget, AllyearBudget = @AllyearBudget, Version = @Version, Location = @Location, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM ProjectBudget WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_projectbudget_Delete', '
DELETE FROM Budget_GZSDs WHERE PBudgetId = @id;
DELETE FROM Budget_BGFs WHERE PBudgetId = @id;
DELETE FROM Budget_YSFs WHERE PBudgetId = @id;
DELETE FROM Budget_SDFs WHERE PBudgetId = @id;
DELETE FROM Budget_YDFs WHERE PBudgetId = @id;
DELETE FROM Budget_JTFs WHERE PBudgetId = @id;
DELETE FROM Budget_CHLFs WHERE PBudgetId = @id;
DELETE FROM Budget_HYFs WHERE PBudgetId = @id;
DELETE FROM Budget_PXFs WHERE PBudgetId = @id;
DELETE FROM Budget_CLFs WHERE PBudgetId = @id;
DELETE FROM Budget_LWFs WHERE PBudgetId = @id;
DELETE FROM Budget_WTYWFs WHERE PBudgetId = @id;
DELETE FROM Budget_SBGZFs WHERE PBudgetId = @id;
DELETE FROM Budget_QTFs WHERE PBudgetId = @id;
DELETE FROM Budget_CGFs WHERE PBudgetId = @id;
DELETE FROM Budget_WXFs WHERE PBudgetId = @id;
DELETE FROM Budget_ZFCGs WHERE PBudgetId = @id;
DELETE FROM Budget_Land_NewWorkWays WHERE PBudgetId = @id;
DELETE FROM PersonAssignments WHERE PBudgetId = @id;
DELETE FROM UserProject WHERE PBudgetId = @id;
DELETE FROM ProjectBudget WHERE Id = @id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_projectbudget_Exist', '
SELECT COUNT(*) FROM ProjectBudget WHERE Id = @id;
');

-- Budget_GZSDs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_GZSDs_Insert', '
INSERT INTO Budget_GZSDs (PBudgetId, Code, Name, Condition, ArearDegree, BudgetStandard, SysBudgetStandard, Reason, GZL_MeasurementUnits, GZL_All, GZL_ThisYear, IsCooperation, IsOther, GDJZ_Base, Remark, ConditionDescription, ReportName, LastChanged)
VALUES (@PBudgetId, @Code, @Name, @Condition, @ArearDegree, @BudgetStandard, @SysBudgetStandard, @Reason, @GZL_MeasurementUnits, @GZL_All, @GZL_ThisYear, @IsCooperation, @IsOther, @GDJZ_Base, @Remark, @ConditionDescription, @ReportName, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_GZSDs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_GZSDs_Upate', '
UPDATE Budget_GZSDs SET PBudgetId = @PBudgetId, Code = @Code, Name = @Name, Condition = @Condition, ArearDegree = @ArearDegree, BudgetStandard = @BudgetStandard, SysBudgetStandard = @SysBudgetStandard, Reason = @Reason, GZL_MeasurementUnits = @GZL_MeasurementUnits, GZL_All = @GZL_All, GZL_ThisYear = @GZL_ThisYear, IsCooperation = @IsCooperation, IsOther = @IsOther, GDJZ_Base = @GDJZ_Base, Remark = @Remark, ConditionDescription = @ConditionDescription, ReportName = @ReportName, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_GZSDs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_GZSDs_Delete', '
DELETE FROM Budget_GZSDs WHERE Id = @id;
');

-- Budget_BGFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_BGFs_Insert', '
INSERT INTO Budget_BGFs (PBudgetId, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_BGFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_BGFs_Update', '
UPDATE Budget_BGFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_BGFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_BGFs_Delete', '
DELETE FROM Budget_BGFs WHERE Id = @id;
');

-- Budget_YSFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YSFs_Insert', '
INSERT INTO Budget_YSFs (PBudgetId, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_YSFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YSFs_Update', '
UPDATE Budget_YSFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_YSFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YSFs_Delete', '
DELETE FROM Budget_YSFs WHERE Id = @id;
');

-- Budget_SDFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SDFs_Insert', '
INSERT INTO Budget_SDFs (PBudgetId, Name, MeasurementUnits, EcoclassCode, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @EcoclassCode, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_SDFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SDFs_Update', '
UPDATE Budget_SDFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, EcoclassCode = @EcoclassCode, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_SDFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SDFs_Delete', '
DELETE FROM Budget_SDFs WHERE Id = @id;
');

-- Budget_YDFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YDFs_Insert', '
INSERT INTO Budget_YDFs (PBudgetId, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_YDFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YDFs_Update', '
UPDATE Budget_YDFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_YDFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_YDFs_Delete', '
DELETE FROM Budget_YDFs WHERE Id = @id;
');

-- Budget_JTFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_JTFs_Insert', '
INSERT INTO Budget_JTFs (PBudgetId, Name, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_JTFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_JTFs_Update', '
UPDATE Budget_JTFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_JTFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_JTFs_Delete', '
DELETE FROM Budget_JTFs WHERE Id = @id;
');

-- Budget_CHLFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CHLFs_Insert', '
INSERT INTO Budget_CHLFs (PBudgetId, CCLC, CCBYXSM, CCZYNR, Days, PersonNum, CSJJTF, ZSFZCBZ, HSFZCBZ, GZFZCBZ, Other, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @CCLC, @CCBYXSM, @CCZYNR, @Days, @PersonNum, @CSJJTF, @ZSFZCBZ, @HSFZCBZ, @GZFZCBZ, @Other, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_CHLFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CHLFs_Update', '
UPDATE Budget_CHLFs SET PBudgetId = @PBudgetId, CCLC = @CCLC, CCBYXSM = @CCBYXSM, CCZYNR = @CCZYNR, Days = @Days, PersonNum = @PersonNum, CSJJTF = @CSJJTF, ZSFZCBZ = @ZSFZCBZ, HSFZCBZ = @HSFZCBZ, GZFZCBZ = @GZFZCBZ, Other = @Other, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_CHLFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CHLFs_Delete', '
DELETE FROM Budget_CHLFs WHERE Id = @id;
');

-- Budget_HYFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_HYFs_Insert', '
INSERT INTO Budget_HYFs (PBudgetId, HYMC, HYBYXSM, HYZYNR, Days, PersonNum, ZSFZCBZ, HSFZCBZ, JTF, CDZJ, ZLF, Other, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @HYMC, @HYBYXSM, @HYZYNR, @Days, @PersonNum, @ZSFZCBZ, @HSFZCBZ, @JTF, @CDZJ, @ZLF, @Other, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_HYFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_HYFs_Update', '
UPDATE Budget_HYFs SET PBudgetId = @PBudgetId, HYMC = @HYMC, HYBYXSM = @HYBYXSM, HYZYNR = @HYZYNR, Days = @Days, PersonNum = @PersonNum, ZSFZCBZ = @ZSFZCBZ, HSFZCBZ = @HSFZCBZ, JTF = @JTF, CDZJ = @CDZJ, ZLF = @ZLF, Other = @Other, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_HYFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_HYFs_Delete', '
DELETE FROM Budget_HYFs WHERE Id = @id;
');

-- Budget_PXFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_PXFs_Insert', '
INSERT INTO Budget_PXFs (PBudgetId, PXMC, PXBYXSM, PXZYNR, Days, PersonNum, ZSFZCBZ, HSFZCBZ, JTF, CDZJ, ZLF, Other, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @PXMC, @PXBYXSM, @PXZYNR, @Days, @PersonNum, @ZSFZCBZ, @HSFZCBZ, @JTF, @CDZJ, @ZLF, @Other, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_PXFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_PXFs_Update', '
UPDATE Budget_PXFs SET PBudgetId = @PBudgetId, PXMC = @PXMC, PXBYXSM = @PXBYXSM, PXZYNR = @PXZYNR, Days = @Days, PersonNum = @PersonNum, ZSFZCBZ = @ZSFZCBZ, HSFZCBZ = @HSFZCBZ, JTF = @JTF, CDZJ = @CDZJ, ZLF = @ZLF, Other = @Other, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_PXFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_PXFs_Delete', '
DELETE FROM Budget_PXFs WHERE Id = @id;
');

-- Budget_CLFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CLFs_Insert', '
INSERT INTO Budget_CLFs (PBudgetId, Name, MeasurementUnits, EcoclassCode, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @MeasurementUnits, @EcoclassCode, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_CLFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CLFs_Update', '
UPDATE Budget_CLFs SET PBudgetId = @PBudgetId, Name = @Name, MeasurementUnits = @MeasurementUnits, EcoclassCode = @EcoclassCode, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_CLFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CLFs_Delete', '
DELETE FROM Budget_CLFs WHERE Id = @id;
');

-- Budget_LWFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_LWFs_Insert', '
INSERT INTO Budget_LWFs (PBudgetId, Name, FWNR, ZCYQ, MeasurementUnits, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @FWNR, @ZCYQ, @MeasurementUnits, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_LWFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_LWFs_Update', '
UPDATE Budget_LWFs SET PBudgetId = @PBudgetId, Name = @Name, FWNR = @FWNR, ZCYQ = @ZCYQ, MeasurementUnits = @MeasurementUnits, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_LWFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_LWFs_Delete', '
DELETE FROM Budget_LWFs WHERE Id = @id;
');

-- Budget_WTYWFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WTYWFs_Insert', '
INSERT INTO Budget_WTYWFs (PBudgetId, Name, WTYWNR, WTYWCDDW, MeasurementUnits, Price, WXGZL, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @WTYWNR, @WTYWCDDW, @MeasurementUnits, @Price, @WXGZL, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_WTYWFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WTYWFs_Update', '
UPDATE Budget_WTYWFs SET PBudgetId = @PBudgetId, Name = @Name, WTYWNR = @WTYWNR, WTYWCDDW = @WTYWCDDW, MeasurementUnits = @MeasurementUnits, Price = @Price, WXGZL = @WXGZL, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_WTYWFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WTYWFs_Delete', '
DELETE FROM Budget_WTYWFs WHERE Id = @id;
');

-- Budget_SBGZFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SBGZFs_Insert', '
INSERT INTO Budget_SBGZFs (PBudgetId, NameCode, SBXH, CD, ZYJSXNZB, SBBYXSM, SBSYJH, EcoclassCode, Price, Number, Remark, Sequence, Classify, SYSJ, NZJL, LastChanged)
VALUES (@PBudgetId, @NameCode, @SBXH, @CD, @ZYJSXNZB, @SBBYXSM, @SBSYJH, @EcoclassCode, @Price, @Number, @Remark, @Sequence, @Classify, @SYSJ, @NZJL, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_SBGZFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SBGZFs_Update', '
UPDATE Budget_SBGZFs SET PBudgetId = @PBudgetId, NameCode = @NameCode, SBXH = @SBXH, CD = @CD, ZYJSXNZB = @ZYJSXNZB, SBBYXSM = @SBBYXSM, SBSYJH = @SBSYJH, EcoclassCode = @EcoclassCode, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, SYSJ = @SYSJ, NZJL = @NZJL, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_SBGZFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_SBGZFs_Delete', '
DELETE FROM Budget_SBGZFs WHERE Id = @id;
');

-- Budget_QTFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_QTFs_Insert', '
INSERT INTO Budget_QTFs (PBudgetId, Name, ZCBYXSM, ZYNRJCSYJ, MeasurementUnits, EcoclassCode, Price, GZL, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @Name, @ZCBYXSM, @ZYNRJCSYJ, @MeasurementUnits, @EcoclassCode, @Price, @GZL, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_QTFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_QTFs_Update', '
UPDATE Budget_QTFs SET PBudgetId = @PBudgetId, Name = @Name, ZCBYXSM = @ZCBYXSM, ZYNRJCSYJ = @ZYNRJCSYJ, MeasurementUnits = @MeasurementUnits, EcoclassCode = @EcoclassCode, Price = @Price, GZL = @GZL, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_QTFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_QTFs_Delete', '
DELETE FROM Budget_QTFs WHERE Id = @id;
');

-- Budget_CGFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CGFs_Insert', '
INSERT INTO Budget_CGFs (PBudgetId, CCLC, CCBYXSM, CCZYNR, Days, PersonNum, CSJJTF, ZSFZCBZ, HSFZCBZ, GZFZCBZ, Other, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @CCLC, @CCBYXSM, @CCZYNR, @Days, @PersonNum, @CSJJTF, @ZSFZCBZ, @HSFZCBZ, @GZFZCBZ, @Other, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_CGFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CGFs_Update', '
UPDATE Budget_CGFs SET PBudgetId = @PBudgetId, CCLC = @CCLC, CCBYXSM = @CCBYXSM, CCZYNR = @CCZYNR, Days = @Days, PersonNum = @PersonNum, CSJJTF = @CSJJTF, ZSFZCBZ = @ZSFZCBZ, HSFZCBZ = @HSFZCBZ, GZFZCBZ = @GZFZCBZ, Other = @Other, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_CGFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_CGFs_Delete', '
DELETE FROM Budget_CGFs WHERE Id = @id;
');

-- Budget_WXFs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WXFs_Insert', '
INSERT INTO Budget_WXFs (PBudgetId, WXXM, WXBYXSM, ZYJSYQ, WXGZJH, Price, Number, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @WXXM, @WXBYXSM, @ZYJSYQ, @WXGZJH, @Price, @Number, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_WXFs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WXFs_Update', '
UPDATE Budget_WXFs SET PBudgetId = @PBudgetId, WXXM = @WXXM, WXBYXSM = @WXBYXSM, ZYJSYQ = @ZYJSYQ, WXGZJH = @WXGZJH, Price = @Price, Number = @Number, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_WXFs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_WXFs_Delete', '
DELETE FROM Budget_WXFs WHERE Id = @id;
');

-- Budget_ZFCGs ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_ZFCGs_Insert', '
INSERT INTO Budget_ZFCGs (PBudgetId, NameCode, MeasurementUnits, Number, Price, SBXH, CD, ZYJSXNZB, CZBK, YSWZJ, QTZJ, Remark, Sequence, Classify, LastChanged)
VALUES (@PBudgetId, @NameCode, @MeasurementUnits, @Number, @Price, @SBXH, @CD, @ZYJSXNZB, @CZBK, @YSWZJ, @QTZJ, @Remark, @Sequence, @Classify, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_ZFCGs WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_ZFCGs_Update', '
UPDATE Budget_ZFCGs SET PBudgetId = @PBudgetId, NameCode = @NameCode, MeasurementUnits = @MeasurementUnits, Number = @Number, Price = @Price, SBXH = @SBXH, CD = @CD, ZYJSXNZB = @ZYJSXNZB, CZBK = @CZBK, YSWZJ = @YSWZJ, QTZJ = @QTZJ, Remark = @Remark, Sequence = @Sequence, Classify = @Classify, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_ZFCGs WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_ZFCGs_Delete', '
DELETE FROM Budget_ZFCGs WHERE Id = @id;
');

-- Budget_Land_NewWorkWays ---------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_Land_NewWorkWays_Insert', '
INSERT INTO Budget_Land_NewWorkWays (PBudgetId, WorkWayName, MeasurementUnits, Standard, Description, LastChanged)
VALUES (@PBudgetId, @WorkWayName, @MeasurementUnits, @Standard, @Description, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Budget_Land_NewWorkWays WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_Land_NewWorkWays_Update', '
UPDATE Budget_Land_NewWorkWays SET PBudgetId = @PBudgetId, WorkWayName = @WorkWayName, MeasurementUnits = @MeasurementUnits, Standard = @Standard, Description = @Description, LastChanged = randomblob(8)
WHERE Id = @Id;
SELECT LastChanged AS newLastChanged FROM Budget_Land_NewWorkWays WHERE Id = @Id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Budget_Land_NewWorkWays_Delete', '
DELETE FROM Budget_Land_NewWorkWays WHERE Id = @id;
');

-- PersonAssignments (Budget_RYF, PersonAssignment) -----------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_PersonAssignments_Insert', '
INSERT INTO PersonAssignments (PBudgetId, PersonId, WorkEffect, WorkTime, RYFZCBZ, ZCBZ, JBGZ, JTBT, JJ, SHBZJF, Remark, Sequnce, Classify, Name, Code, WorkUnit, Duty, IsFanPin, Age, LastChanged)
VALUES (@PBudgetId, @PersonId, @WorkEffect, @WorkTime, @RYFZCBZ, @ZCBZ, @JBGZ, @JTBT, @JJ, @SHBZJF, @Remark, @Sequnce, @Classify, @Name, @Code, @WorkUnit, @Duty, @IsFanPin, @Age, randomblob(8));
SELECT LastChanged AS newLastChanged FROM PersonAssignments WHERE PBudgetId = @PBudgetId AND PersonId = @PersonId;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_PersonAssignments_Update', '
UPDATE PersonAssignments SET WorkEffect = @WorkEffect, WorkTime = @WorkTime, RYFZCBZ = @RYFZCBZ, ZCBZ = @ZCBZ, JBGZ = @JBGZ, JTBT = @JTBT, JJ = @JJ, SHBZJF = @SHBZJF, Remark = @Remark, Sequnce = @Sequnce, Classify = @Classify, Name = @Name, Code = @Code, WorkUnit = @WorkUnit, Duty = @Duty, IsFanPin = @IsFanPin, Age = @Age, LastChanged = randomblob(8)
WHERE PBudgetId = @PBudgetId AND PersonId = @PersonId;
SELECT LastChanged AS newLastChanged FROM PersonAssignments WHERE PBudgetId = @PBudgetId AND PersonId = @PersonId;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_PersonAssignments_Delete', '
DELETE FROM PersonAssignments WHERE PBudgetId = @PBudgetId AND PersonId = @PersonId;
');
-- the person's total work time over all projects (0 when none)
INSERT INTO Procedures (Name, Body) VALUES ('prApp_person_WorkTime', '
SELECT CAST(COALESCE(SUM(WorkTime), 0) AS REAL) AS WorkTime FROM PersonAssignments WHERE PersonId = @id;
');

-- Persons -----------------------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Persons_Insert', '
INSERT INTO Persons (Name, Code, Sex, WorkUnit, Duty, IsFanPin, Age, LastChanged)
VALUES (@Name, @Code, @Sex, @WorkUnit, @Duty, @IsFanPin, @Age, randomblob(8));
SELECT Id AS newId, LastChanged AS newLastChanged FROM Persons WHERE Id = last_insert_rowid();
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Persons_Update', '
UPDATE Persons SET Name = @Name, Code = @Code, Sex = @Sex, WorkUnit = @WorkUnit, Duty = @Duty, IsFanPin = @IsFanPin, Age = @Age, LastChanged = randomblob(8)
WHERE Id = @id;
SELECT LastChanged AS newLastChanged FROM Persons WHERE Id = @id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_Persons_Delete', '
DELETE FROM Persons WHERE Id = @id;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_perons_Exist', '
SELECT COUNT(*) FROM Persons WHERE Id = @id;
');

-- UserProject (SysUser's projects) ---------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_UserProject_Insert', '
INSERT INTO UserProject (PBudgetId, UserName) VALUES (@PBudgetId, @UserName);
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_UserProject_Delete', '
DELETE FROM UserProject WHERE PBudgetId = @PBudgetId AND UserName = @UserName;
');
INSERT INTO Procedures (Name, Body) VALUES ('prApp_UserProjects_Select', '
SELECT pb.Id, pb.Name, pb.UnitLongName, pb.TheYear
FROM UserProject up JOIN ProjectBudget pb ON pb.Id = up.PBudgetId
WHERE up.UserName = @UserName ORDER BY pb.TheYear, pb.Name;
');

-- EcoClasses ---------------------------------------------------------------------------
INSERT INTO Procedures (Name, Body) VALUES ('prApp_EcoClasses_Select', '
SELECT Id, Name FROM EcoClasses ORDER BY Id;
');
