-- Demo data of the stand-in database; deduction months are the month's last day at 00:00.
INSERT INTO adr__Ewid VALUES ('526-000-12-46', 8, 1);
INSERT INTO pd__Podmiot VALUES (1, '526-000-12-46');
INSERT INTO dok__Dokument VALUES ('2026-11-20');
INSERT INTO nz__Finanse VALUES ('2026-11-25');
INSERT INTO sl_TypEwidVAT VALUES (1, 1, 'Zakupy krajowe', 0), (2, 0, 'Sprzedaż krajowa', 0), (3, 2, 'Import usług', 0);
INSERT INTO vat__EwidVAT (ev_IdTypuEwidVAT, ev_MiesiacOdliczVAT, ev_NrDokumentu, ev_DataWpisu, ev_NIPKh, ev_NazwaKh, ev_MiastoKh, ev_UlicaKh) VALUES
    (1, '2026-10-31', 'KFS 101/10/2026', '2026-10-12', '111-222-33-44', 'Hurtownia Alfa', 'Poznań', 'Głogowska 10'),
    (1, '2026-11-30', 'KFS 102/11/2026', '2026-11-05', '222-333-44-55', 'Beta Sp. z o.o.', 'Kraków', 'Długa 5'),
    (1, '2026-11-30', 'KFS 103/11/2026', '2026-11-18', '111-222-33-44', 'Hurtownia Alfa', 'Poznań', 'Głogowska 10'),
    (1, '2026-11-30', 'FZ 7/11/2026', '2026-11-21', '333-444-55-66', 'Gamma SA', 'Gdańsk', 'Morska 1'),
    (2, '2026-11-30', 'FS 1/11/2026', '2026-11-02', '444-555-66-77', 'Delta', 'Łódź', 'Piotrkowska 3'),
    (3, '2026-12-31', 'KFS 1/12/2026', '2026-12-01', '555-666-77-88', 'Epsilon Ltd', 'Warszawa', 'Prosta 2');
