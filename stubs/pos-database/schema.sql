-- Stands in for the POS (register) database: the tables and columns that the update service reads,
-- with the sample rows of one licence, two branches and their workplaces.
CREATE SCHEMA IF NOT EXISTS cfg;

CREATE TABLE cfg.licentie (
    licentie_nr  text PRIMARY KEY,
    bedrijfsnaam text NOT NULL,
    plaats       text NOT NULL
);

CREATE TABLE cfg.filiaal (
    nr   integer PRIMARY KEY,
    naam text NOT NULL
);

CREATE TABLE cfg.werkplek (
    filiaal_nr      integer NOT NULL REFERENCES cfg.filiaal (nr),
    werkplek_nr     integer NOT NULL,
    naam            text NOT NULL,
    werkplek_type   text NOT NULL,
    is_mobiel       boolean NOT NULL DEFAULT false,
    software_versie text,
    PRIMARY KEY (filiaal_nr, werkplek_nr)
);

CREATE TABLE public.artikel (
    nr           integer PRIMARY KEY,
    omschrijving text NOT NULL
);

CREATE TABLE public.eigenschappen (
    eigenschap text PRIMARY KEY,
    waarde     text NOT NULL
);

INSERT INTO cfg.licentie VALUES ('100423', 'Bakkerij De Korenschoof', 'Amersfoort');

INSERT INTO cfg.filiaal VALUES (1, 'Hoofdwinkel'), (2, 'Filiaal Centrum');

INSERT INTO cfg.werkplek VALUES
    (1, 1, 'Kassa 1', 'KASSA', false, '41.2.0'),
    (1, 2, 'Handheld', 'HANDHELD', true, NULL),
    (2, 1, 'Kassa Centrum', 'KASSA', false, '41.2.0');

INSERT INTO public.artikel VALUES (2, 'ARBEID UIT'), (10, 'WITBROOD'), (11, 'KRENTENBOL');

INSERT INTO public.eigenschappen VALUES ('Q_SCHEMA_VERSIE', '41.2.0'), ('SLAVE', '0');
