CREATE TABLE tsbUnfinishCause (
    tsbYear INT NOT NULL,
    tsbUfCauseNo INT NOT NULL,
    tsbUfCauseName NVARCHAR(100) NULL,
    tsbAliasNo NVARCHAR(20) NULL,
    tsbCreateDTime DATETIME NULL,
    tsbCreateUser NVARCHAR(50) NULL,
    tsbModifyDTime DATETIME NULL,
    tsbModifyUser NVARCHAR(50) NULL,
    tsbType NVARCHAR(10) NULL,
    PRIMARY KEY (tsbYear, tsbUfCauseNo)
);
