-- Schema and default content of a new TrackIt parameter database.
PRAGMA auto_vacuum = INCREMENTAL;

CREATE TABLE DatabaseHistory (
    Version INTEGER NOT NULL,
    Date INTEGER NOT NULL
);

CREATE TABLE TrackItUnit (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UnitSymbol TEXT NOT NULL UNIQUE,
    Description TEXT,
    IsTemplate BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE TrackItParameter (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL UNIQUE,
    ValueType INT,
    Precision INT,
    IsTemplate BOOLEAN NOT NULL DEFAULT 0,
    TrackItUnitId INTEGER REFERENCES TrackItUnit (Id)
);

CREATE TABLE TrackItApplicationSetting (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ApplicationId INTEGER NOT NULL,
    IsShow BOOLEAN NOT NULL DEFAULT 0,
    IsDefault BOOLEAN NOT NULL DEFAULT 0,
    TrackItParameterId INTEGER REFERENCES TrackItParameter (Id) ON DELETE CASCADE
);

CREATE TABLE TrackItPossibleValue (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Value TEXT,
    TrackItParameterId INTEGER REFERENCES TrackItParameter (Id) ON DELETE CASCADE
);

INSERT INTO DatabaseHistory (Version, Date) VALUES (1, strftime('%s', 'now'));

INSERT INTO TrackItUnit (UnitSymbol, Description, IsTemplate) VALUES
    ('cm', 'Centimeter', 1),
    ('MU', 'Monitor units', 1),
    ('°', 'Degree', 1),
    ('MV', 'Megavolt', 1),
    ('MeV', 'Megaelectronvolt', 1);

-- ValueType: 0 Boolean, 1 Text, 2 Integer, 3 Modality, 4 Double, 5 FieldSize, 6 String, 7 DateType.
INSERT INTO TrackItParameter (Name, ValueType, Precision, IsTemplate, TrackItUnitId) VALUES
    ('Energy', 1, NULL, 1, NULL),
    ('Modality', 3, NULL, 1, NULL),
    ('Field size', 5, NULL, 1, (SELECT Id FROM TrackItUnit WHERE UnitSymbol = 'cm')),
    ('Gantry angle', 4, 1, 1, (SELECT Id FROM TrackItUnit WHERE UnitSymbol = '°')),
    ('Monitor units', 2, NULL, 1, (SELECT Id FROM TrackItUnit WHERE UnitSymbol = 'MU')),
    ('Wedge', 0, NULL, 1, NULL);

-- One setting for each application of the parameter editor; Energy, Modality and Field size are
-- offered by default.
INSERT INTO TrackItApplicationSetting (TrackItParameterId, ApplicationId, IsShow, IsDefault)
    SELECT p.Id, a.Id, p.Name IN ('Energy', 'Modality', 'Field size'), p.Name IN ('Energy', 'Modality', 'Field size')
    FROM TrackItParameter p,
         (SELECT 1 AS Id UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5
          UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 10 UNION ALL SELECT 11) a;
