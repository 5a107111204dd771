-- recept_master.mdb as it ships: the read-only master database that Startup.CopyMasterFiles
-- copies into the data folder. A small sample: the drugs of the sample 医薬品マスター and the
-- insurer kinds of 東京都 (13) and 愛知県 (23, the fallback when KIND{KENcode} is missing).

-- 薬品マスター. knpplus is the 9-digit レセプト電算処理システム用コード and the suffix '0'; manyvol is
-- the 薬価基準収載医薬品コード; yakcost the price of one yakunit (as of the 2018 revision);
-- yakflag 1 marks a 後発医薬品; yakrule 0 is neither 麻薬, 毒薬, 覚せい剤原料 nor 向精神薬.
CREATE TABLE YAKMAS (
    knpplus varchar(10) NOT NULL,
    manyvol varchar(50),
    yakname varchar(255),
    yakcost double,
    yakrate long,
    yakrule long,
    yakflag long,
    yakunit varchar(20),
    sidcode long,
    itacode long,
    PRIMARY KEY (knpplus)
);

INSERT INTO YAKMAS VALUES ('6200988010', '1149019F1560', 'ロキソニン錠６０ｍｇ', 14.5, 1, 0, 0, '錠', 0, 0);
INSERT INTO YAKMAS VALUES ('6200000330', '1141007F2027', 'カロナール錠３００　３００ｍｇ', 7.9, 1, 0, 1, '錠', 0, 0);
INSERT INTO YAKMAS VALUES ('6201605010', '1180107D1131', 'ＰＬ配合顆粒', 6.5, 1, 0, 0, 'ｇ', 0, 0);

-- 薬品の形状 (色, 剤形, 識別コード, 包装), keyed by 薬価基準収載医薬品コード. The same columns as
-- recept.mdb's PILSUB: it is read through the PILSUB adapter's SELECT with the table name swapped.
CREATE TABLE YAKPIL (
    knpplus varchar(64) NOT NULL,
    yakname varchar(50),
    pilcol varchar(50),
    piltyp varchar(50),
    pilcod varchar(50),
    pilpak varchar(50),
    PRIMARY KEY (knpplus)
);

INSERT INTO YAKPIL VALUES ('1149019F1560', 'ロキソニン錠６０ｍｇ', '淡紅色', '素錠', '', 'PTP');
INSERT INTO YAKPIL VALUES ('1141007F2027', 'カロナール錠３００　３００ｍｇ', '白色', '割線入り素錠', '', 'PTP');
INSERT INTO YAKPIL VALUES ('1180107D1131', 'ＰＬ配合顆粒', '白色', '顆粒', '', '分包');

-- 保険者種別, one table per 都道府県コード (C保険者種別). A row matches an insurer number of its
-- length (8: 社保 and 後期高齢者, 6: 国保) whose characters substart..substart+subcnt-1 equal
-- those of kennum; the first match wins, so the narrower rows come first. payrte1/payrte2 are the
-- 負担割合 (%) of the 被保険者 and the 被扶養者; grpcog 1 is 社保, 2 国保.
CREATE TABLE KIND13 (
    ID long NOT NULL,
    kennum varchar(8),
    length long,
    substart long,
    subcnt long,
    grpcog long,
    payrte1 long,
    payrte2 long,
    knpnam varchar(10),
    PRIMARY KEY (ID)
);

INSERT INTO KIND13 VALUES (1, '01000000', 8, 0, 2, 1, 30, 30, '協会けんぽ');
INSERT INTO KIND13 VALUES (2, '02000000', 8, 0, 2, 1, 30, 30, '船員保険');
INSERT INTO KIND13 VALUES (3, '06000000', 8, 0, 2, 1, 30, 30, '組合健保');
INSERT INTO KIND13 VALUES (4, '07000000', 8, 0, 2, 1, 30, 30, '自衛官');
INSERT INTO KIND13 VALUES (5, '31000000', 8, 0, 2, 1, 30, 30, '国家公務員');
INSERT INTO KIND13 VALUES (6, '32000000', 8, 0, 2, 1, 30, 30, '地方公務員');
INSERT INTO KIND13 VALUES (7, '33000000', 8, 0, 2, 1, 30, 30, '警察共済');
INSERT INTO KIND13 VALUES (8, '34000000', 8, 0, 2, 1, 30, 30, '私学共済');
INSERT INTO KIND13 VALUES (9, '39000000', 8, 0, 2, 1, 10, 10, '後期高齢');
INSERT INTO KIND13 VALUES (10, '63000000', 8, 0, 2, 1, 30, 30, '特定健保');
INSERT INTO KIND13 VALUES (11, '133000', 6, 0, 3, 2, 30, 30, '国保組合');
INSERT INTO KIND13 VALUES (12, '130000', 6, 0, 2, 2, 30, 30, '国保');

CREATE TABLE KIND23 (
    ID long NOT NULL,
    kennum varchar(8),
    length long,
    substart long,
    subcnt long,
    grpcog long,
    payrte1 long,
    payrte2 long,
    knpnam varchar(10),
    PRIMARY KEY (ID)
);

INSERT INTO KIND23 VALUES (1, '01000000', 8, 0, 2, 1, 30, 30, '協会けんぽ');
INSERT INTO KIND23 VALUES (2, '02000000', 8, 0, 2, 1, 30, 30, '船員保険');
INSERT INTO KIND23 VALUES (3, '06000000', 8, 0, 2, 1, 30, 30, '組合健保');
INSERT INTO KIND23 VALUES (4, '07000000', 8, 0, 2, 1, 30, 30, '自衛官');
INSERT INTO KIND23 VALUES (5, '31000000', 8, 0, 2, 1, 30, 30, '国家公務員');
INSERT INTO KIND23 VALUES (6, '32000000', 8, 0, 2, 1, 30, 30, '地方公務員');
INSERT INTO KIND23 VALUES (7, '33000000', 8, 0, 2, 1, 30, 30, '警察共済');
INSERT INTO KIND23 VALUES (8, '34000000', 8, 0, 2, 1, 30, 30, '私学共済');
INSERT INTO KIND23 VALUES (9, '39000000', 8, 0, 2, 1, 10, 10, '後期高齢');
INSERT INTO KIND23 VALUES (10, '63000000', 8, 0, 2, 1, 30, 30, '特定健保');
INSERT INTO KIND23 VALUES (11, '233000', 6, 0, 3, 2, 30, 30, '国保組合');
INSERT INTO KIND23 VALUES (12, '230000', 6, 0, 2, 2, 30, 30, '国保');

-- ワーファリン錠１ｍｇ: the drug of the sample 相互作用_2.csv that ロキソニン and ＰＬ interact with.
INSERT INTO YAKMAS VALUES ('6133300030', '3332001F1016', 'ワーファリン錠１ｍｇ', 9.6, 1, 0, 0, '錠', 0, 0);
INSERT INTO YAKPIL VALUES ('3332001F1016', 'ワーファリン錠１ｍｇ', '白色', '割線入り素錠', '', 'PTP');

-- 後発医薬品の有無 (C後発品有無マスター), after the MHLW list 「各先発医薬品の後発医薬品の有無に関する
-- 情報」: one row per 薬価基準収載医薬品コード and the date from which it applies. kubun: 1 先発品で後発品
-- なし, 2 先発品で後発品あり, 3 後発品, ★ 後発品で先発品と同額以上, ☆ 先発品で後発品と同額以下.
-- rinjijogai: 1 for the items left out under the temporary rule for supply shortages; rinjicutoff:
-- 1 for the items counted in the cut-off value under the temporary rule. NULL: not on that list.
CREATE TABLE KOUHATU (
    manyvol varchar(12) NOT NULL,
    tekiyoubi datetime NOT NULL,
    kubun varchar(2),
    rinjijogai varchar(2),
    rinjicutoff varchar(2),
    PRIMARY KEY (manyvol, tekiyoubi)
);

INSERT INTO KOUHATU VALUES ('1149019F1560', #2018-04-01#, '2', NULL, NULL);
INSERT INTO KOUHATU VALUES ('1141007F2027', #2018-04-01#, '3', NULL, NULL);
INSERT INTO KOUHATU VALUES ('1180107D1131', #2018-04-01#, '2', NULL, NULL);
INSERT INTO KOUHATU VALUES ('3332001F1016', #2018-04-01#, '2', NULL, NULL);
