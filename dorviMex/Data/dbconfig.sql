-- Local lookup data of the header plug-in: country and language names per display language.
-- Libraries/Data.cs reads them; codes are lower-case. "us" has only an English name, so the
-- English fallback for countries is used under a German locale.
-- Build: sqlite3 dbconfig.db3 < dbconfig.sql
CREATE TABLE Countries (
    Country TEXT NOT NULL,
    LocalizedName TEXT NOT NULL,
    DisplayLanguage TEXT NOT NULL,
    PRIMARY KEY (Country, DisplayLanguage)
);

CREATE TABLE Languages (
    Language TEXT NOT NULL,
    LocalizedName TEXT NOT NULL,
    DisplayLanguage TEXT NOT NULL,
    PRIMARY KEY (Language, DisplayLanguage)
);

INSERT INTO Countries (Country, LocalizedName, DisplayLanguage) VALUES
    ('de', 'Germany', 'en'),
    ('at', 'Austria', 'en'),
    ('ch', 'Switzerland', 'en'),
    ('fr', 'France', 'en'),
    ('it', 'Italy', 'en'),
    ('gb', 'United Kingdom', 'en'),
    ('us', 'United States', 'en'),
    ('de', 'Deutschland', 'de'),
    ('at', 'Österreich', 'de'),
    ('ch', 'Schweiz', 'de'),
    ('fr', 'Frankreich', 'de'),
    ('it', 'Italien', 'de'),
    ('gb', 'Vereinigtes Königreich', 'de');

INSERT INTO Languages (Language, LocalizedName, DisplayLanguage) VALUES
    ('de', 'German', 'en'),
    ('en', 'English', 'en'),
    ('fr', 'French', 'en'),
    ('it', 'Italian', 'en'),
    ('de', 'Deutsch', 'de'),
    ('en', 'Englisch', 'de'),
    ('fr', 'Französisch', 'de'),
    ('it', 'Italienisch', 'de');
