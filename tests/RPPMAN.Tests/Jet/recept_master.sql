-- Test data of the Jet stand-in: a small recept_master.mdb in Jet DDL, made by MakeMdb at build time.
CREATE TABLE INTACT (code long, actid long, id long, item3 text(17), item4 text(17), item5 text(31), item6 text(8), item7 text(23));
INSERT INTO INTACT VALUES (100, 5, 1, 'master5', '', '', '', '');
INSERT INTO INTACT VALUES (101, 6, 1, 'master6a', 'x', '', '', '');
INSERT INTO INTACT VALUES (102, 6, 2, 'master6b', 'y', '', '', '');
