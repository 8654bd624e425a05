-- The DP5 support catalogue as DataLib.DP5Database reads it (an SQLite file, see README):
--   sqlite3 dp5.mdb < DataLib/dp5/catalogue.sql
CREATE TABLE [Supports] ([Table Name] TEXT PRIMARY KEY, [Description] TEXT, [Loads] TEXT, [Temperatures] TEXT,
  [Mode1] TEXT, [Mode2] TEXT, [Mode3] TEXT, [Unit Force] TEXT, [Unit Moment] TEXT);
-- Clamps has three modes named in Mode1..Mode3; Shoes has one mode per row of its loads table.
INSERT INTO [Supports] VALUES ('Clamps', 'Pipe clamps', NULL, NULL, 'NO', 'UP', 'SE', 'kN', 'kNm');
INSERT INTO [Supports] VALUES ('Shoes', 'Pipe shoes', 'Shoes Loads', NULL, NULL, NULL, NULL, 'kN', 'kNm');

CREATE TABLE [Modes] ([Label] TEXT PRIMARY KEY, [Description] TEXT);
INSERT INTO [Modes] VALUES ('NO', 'Normal operation'), ('UP', 'Upset'), ('SE', 'Seismic');

CREATE TABLE [Units Force] ([Label] TEXT PRIMARY KEY, [LabelIn] TEXT, [LabelOut] TEXT, [FactorIn] REAL, [FactorOut] REAL);
INSERT INTO [Units Force] VALUES ('kN', 'kN', 'kgf', 1, 101.97);
CREATE TABLE [Units Moment] ([Label] TEXT PRIMARY KEY, [LabelIn] TEXT, [LabelOut] TEXT, [FactorIn] REAL, [FactorOut] REAL);
INSERT INTO [Units Moment] VALUES ('kNm', 'kNm', 'kgfm', 1, 101.97);

CREATE TABLE [Nomograms] ([Label] TEXT PRIMARY KEY, [Description] TEXT);
INSERT INTO [Nomograms] VALUES ('N1', 'Clamp load against pipe diameter');
CREATE TABLE [N1] ([No] INTEGER PRIMARY KEY, [X] REAL, [Y] REAL);
INSERT INTO [N1] VALUES (1, 100, 2.5), (2, 200, 4.0);

-- Support tables: columns are read by position (DP5Database.GetSupport).
CREATE TABLE [Clamps] ([Label] TEXT PRIMARY KEY, [D] TEXT, [Mater] TEXT, [Temp] TEXT, [Design] TEXT, [Data Type] TINYINT,
  [Fa1] REAL, [Fh1] REAL, [Fn1] REAL, [Ma1] REAL, [Mh1] REAL, [Mn1] REAL,
  [Fa2] REAL, [Fh2] REAL, [Fn2] REAL, [Ma2] REAL, [Mh2] REAL, [Mn2] REAL,
  [Fa3] REAL, [Fh3] REAL, [Fn3] REAL, [Ma3] REAL, [Mh3] REAL, [Mn3] REAL,
  [Nomogram1] TEXT, [Nomogram2] TEXT, [Nomogram3] TEXT, [Sup Type] TEXT, [Note] TEXT);
INSERT INTO [Clamps] VALUES ('C108', '108', '09G2S', '350', 'OST 108', 1,
  10, 2, 3, 0, 0, 0,  12, 2.5, 3.5, 0, 0, 0,  20, 5, 6, 0, 0, 0,  'N1', 'N1', NULL, 'Clamp', NULL);
INSERT INTO [Clamps] VALUES ('C159', '159', '09G2S', '350', 'OST 108', 1,
  15, 3, 4, 0, 0, 0,  18, 3.5, 4.5, 0, 0, 0,  30, 7, 8, 0, 0, 0,  'N1', NULL, NULL, 'Clamp', 'Two bolts');

CREATE TABLE [Shoes] ([Label] TEXT PRIMARY KEY, [D] TEXT, [Mater] TEXT, [Temp] TEXT, [Design] TEXT, [Data Type] TINYINT,
  [Fa1] REAL, [Fh1] REAL, [Fn1] REAL, [Ma1] REAL, [Mh1] REAL, [Mn1] REAL,
  [Fa2] REAL, [Fh2] REAL, [Fn2] REAL, [Ma2] REAL, [Mh2] REAL, [Mn2] REAL,
  [Fa3] REAL, [Fh3] REAL, [Fn3] REAL, [Ma3] REAL, [Mh3] REAL, [Mn3] REAL,
  [Nomogram1] TEXT, [Nomogram2] TEXT, [Nomogram3] TEXT, [Sup Type] TEXT, [Note] TEXT);
INSERT INTO [Shoes] VALUES ('S108', '108', 'St20', '300', 'OST 108', 2,
  5, 1, 1, 0, 0, 0,  8, 2, 2, 0, 0, 0,  0, 0, 0, 0, 0, 0,  NULL, NULL, NULL, 'Shoe', NULL);
CREATE TABLE [Shoes Loads] ([Label] TEXT, [RUS_TEXT] TEXT);
INSERT INTO [Shoes Loads] VALUES ('NO', 'Нормальная эксплуатация'), ('SE', 'Сейсмика');
