-- Stand-in for the accounting system's MS SQL database on PostgreSQL: the tables and columns
-- that the report reads, and two settings that let its T-SQL run unchanged.
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

CREATE TABLE adr__Ewid (adr_NIP varchar(20), adr_TypAdresu int, adr_IdObiektu int);
CREATE TABLE pd__Podmiot (pd_Id int PRIMARY KEY, pd_LicNIP varchar(20));
CREATE TABLE dok__Dokument (dok_DataWyst timestamp);
CREATE TABLE nz__Finanse (nzf_Data timestamp);
CREATE TABLE sl_TypEwidVAT (te_Id int PRIMARY KEY, te_Rodzaj int, te_Nazwa varchar(50), te_CzyKorekty int);
CREATE TABLE vat__EwidVAT (
    ev_Id serial PRIMARY KEY,
    ev_IdTypuEwidVAT int,
    ev_MiesiacOdliczVAT timestamp,
    ev_NrDokumentu varchar(50),
    ev_DataWpisu timestamp,
    ev_NIPKh varchar(20),
    ev_NazwaKh varchar(100),
    ev_MiastoKh varchar(50),
    ev_UlicaKh varchar(100));
