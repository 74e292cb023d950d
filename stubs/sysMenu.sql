-- Stand-in for the larger system's menu rights: this module's menu, open to the stand-in user 1.
CREATE TABLE sysMenu (
    PK_MnuNo INT NOT NULL PRIMARY KEY,
    mnuID NVARCHAR(50) NOT NULL,
    mnuMode NVARCHAR(200) NULL
);
CREATE TABLE sysMenuUser (
    PK_MnuNo INT NOT NULL,
    usrSysNo INT NOT NULL,
    PRIMARY KEY (PK_MnuNo, usrSysNo)
);
INSERT INTO sysMenu (PK_MnuNo, mnuID, mnuMode) VALUES (1, 'tsbUnfinishCauseT', 'win=1&mod=1');
INSERT INTO sysMenuUser (PK_MnuNo, usrSysNo) VALUES (1, 1);
