-- Schema of the add-in's database (database mode: Settings textBoxDataBase is its path).
-- Every table and column that the database-mode commands read. The commands read whole tables
-- (SELECT *) and some columns by position, so keep the column order.
-- Make a database: sqlite3 my.db < Schema.sql

-- Materials (MatiereComboBox lists the names; MaterialAllSheetValidate reads the density, column 1).
CREATE TABLE Matiere (
    matiere TEXT NOT NULL,           -- material name, as given to the document material
    density REAL NOT NULL            -- kg/m3
);

-- Default bend table by material and thickness (Vauto reads the name, column 2).
CREATE TABLE BendTableDefaut (
    matiereID TEXT NOT NULL,         -- material name
    epaisseurID TEXT NOT NULL,       -- thickness in mm as the add-in writes it with the machine's number format: '2', '1.5' (or '1,5')
    bendtable TEXT NOT NULL          -- bend table name
);

-- Shortest flange by bend table (shortbend_assembly reads the length, column 1).
CREATE TABLE MiniBendLengthTable (
    bendtableID TEXT NOT NULL,       -- bend table name
    minibendlength REAL NOT NULL     -- mm
);

-- Shortest flange by thickness, when the bend table has none (shortbend_assembly, column 1).
CREATE TABLE MiniBendLengthFactorK (
    epaisseurID TEXT NOT NULL,       -- thickness in mm, as text
    minibendlength REAL NOT NULL     -- mm
);

-- Cutting rates by material, thickness and machine (perimeter_assemblyQuote: the length of the
-- edges under 50 mm is divided by column 4, the length of the others by column 5).
CREATE TABLE Quote (
    id INTEGER PRIMARY KEY,
    MatiereID TEXT NOT NULL,         -- material name
    EpID TEXT NOT NULL,              -- thickness in mm, as text
    MachineID TEXT NOT NULL,         -- machine name
    rateShortEdges REAL NOT NULL,    -- mm per unit of time, edges under 50 mm
    rateLongEdges REAL NOT NULL      -- mm per unit of time, other edges
);
