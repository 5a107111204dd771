-- Test data of the Jet stand-in: a small recept.mdb in Jet DDL, made by MakeMdb at build time.
CREATE TABLE PATMAS (patcod long, patknj text(30), payrte1 short, ctynum text(8), pbcpayrte1 TINYINT, 多数回該当 yesno, confirm_date datetime, PRIMARY KEY(patcod));
CREATE TABLE RPPSTMHIST (stmcode long, stmday text(9), info text(10), patcod short, PRIMARY KEY(stmcode));
CREATE TABLE ZAIMAS (ID counter, bun_1 long, bun_3 text(2), zaikei memo);
CREATE TABLE INTSUB( code long, actid long, id long, item3 char(17), item4 char(17), item5 char(31), item6 char(8), item7 char(23), PRIMARY KEY(code));
INSERT INTO PATMAS VALUES (1, '山田 花子', 3, '1234', 30, True, #2024/04/01 09:30:00#);
INSERT INTO PATMAS VALUES (2, 'ｽｽﾞｷ', -1, NULL, NULL, no, NULL);
INSERT INTO RPPSTMHIST VALUES (10, 'H31/04/25', '0101', 1);
INSERT INTO RPPSTMHIST VALUES (11, 'H31/05/01', '0110', 1);
INSERT INTO RPPSTMHIST VALUES (12, 'H31/05/20', '1100', 2);
INSERT INTO ZAIMAS (bun_1, bun_3, zaikei) VALUES (1, '0', '内服');
INSERT INTO INTSUB VALUES (900, 5, 1, 'local', '', '', '', '');
