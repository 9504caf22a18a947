-- The SQLite tables behind WorkModel.ssdl.
CREATE TABLE Friends (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Created DATETIME NOT NULL,
  Subject TEXT NOT NULL,
  Message TEXT,
  Status TEXT,
  Person_id INTEGER REFERENCES Person(id),
  Person1_id INTEGER REFERENCES Person(id)
);
CREATE TABLE Job (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL,
  Description TEXT,
  Location TEXT NOT NULL,
  Pay INTEGER
);
CREATE TABLE Messages (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Created DATETIME NOT NULL,
  Message TEXT,
  Subject TEXT,
  Job_id INTEGER REFERENCES Job(id),
  Person_id INTEGER REFERENCES Person(id)
);
CREATE TABLE Person (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL,
  Location TEXT NOT NULL,
  Travel INTEGER,
  Pay INTEGER,
  Photo TEXT
);
CREATE TABLE Skills (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Skill TEXT NOT NULL,
  Person_id INTEGER REFERENCES Person(id)
);
CREATE TABLE Uploads (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  name TEXT,
  thumbnail TEXT,
  path TEXT,
  tags TEXT,
  created DATETIME,
  shareStatus TEXT,
  mime TEXT,
  Owner_id INTEGER,
  size INTEGER,
  thumbpath TEXT,
  originalname TEXT
);
