-- recept.mdb as it ships: the empty user database at schema version 0.
-- Startup.CopyDataFile copies it into the data folder on a first install; OldMigration.Migrate
-- then takes it through its 42 steps (SCHEMA_INFO is created there) and Migrator through the
-- newer ones. It holds exactly what step 1 (OldMigrations) expects and nothing that a step adds:
-- most steps are not idempotent. Not here, because a step creates them: SCHEMA_INFO, SIDSUB,
-- PILSUB, INTSUB, KOUMODE, YAKSUB20, RPPSTMTEKIYOU, V3SIDSUB, Y_rate, 自己負担限度額,
-- 他病院負担額, ZAIMASOLD, ElectronicPrescription, ReturnReceipt, ReturnReason; nor the columns
-- PATMAS.yprint/sabun, RPPSTMHIST.printfg, RPPSTMINFO.print_memo and the later ones.

-- 患者マスター. patcod is given by the program (GetNextPatCod). ctynum and oldnum are copied into
-- RPPSTMHIST by step 2.
CREATE TABLE PATMAS (
    patcod long NOT NULL,
    patank varchar(20),
    patknj varchar(30),
    patbdy varchar(9),
    patsex varchar(1),
    pattel varchar(12),
    patad1 varchar(32),
    patad2 varchar(32),
    kennum varchar(8),
    knpnam varchar(10),
    ntenum varchar(35),
    ntekbn varchar(1),
    payrte1 short,
    payrte2 short,
    ctynum varchar(8),
    oldnum varchar(7),
    pbcpy1 varchar(8),
    pbcrv1 varchar(7),
    pbcbab varchar(29),
    limday varchar(50),
    mfkchk varchar(1),
    inflev varchar(1),
    ropayrte varchar(2),
    skpayrte varchar(2),
    grpcod varchar(3),
    papcod varchar(2),
    mermo varchar(50),
    patgrp varchar(4),
    PRIMARY KEY (patcod)
);

-- 調剤履歴 (one row per dispensing). stmday is the era date as text ("R06/05/01"); info is the
-- flag string that steps 2 and 37 widen to 32 and 64.
CREATE TABLE RPPSTMHIST (
    stmcode long NOT NULL,
    stmday varchar(9),
    yakpaychk varchar(50),
    tenc varchar(50),
    tenchk varchar(50),
    yakpay varchar(50),
    info varchar(30),
    houmax varchar(50),
    sidomax varchar(50),
    hounisu varchar(50),
    timfg varchar(50),
    manual varchar(50),
    hutan varchar(50),
    dpaychk varchar(50),
    pbchk varchar(50),
    patcod short,
    PRIMARY KEY (stmcode)
);

-- 処方せん of a dispensing (r_stmcode → RPPSTMHIST.stmcode).
CREATE TABLE RPPSTMBYOIN (
    paycode long NOT NULL,
    r_stmcode long,
    b_patcod short,
    medcode long,
    doccode long,
    medname varchar(50),
    docname varchar(50),
    outdate varchar(9),
    chkfg_1 varchar(10),
    PRIMARY KEY (paycode)
);

-- 剤 of a 処方せん (r_paycode → RPPSTMBYOIN.paycode). chkfg is a flag string, one character per
-- RPPSTMINFORow.ChkfgTypes.
CREATE TABLE RPPSTMINFO (
    infocode long NOT NULL,
    r_paycode long,
    i_patcod short,
    days long,
    chkk1 varchar(50),
    chkk2 varchar(50),
    jikan varchar(50),
    keyi varchar(50),
    mermo varchar(255),
    part1 varchar(50),
    part2 varchar(50),
    taketime varchar(50),
    taketimes varchar(50),
    tokei varchar(50),
    tukinuketen varchar(50),
    zain varchar(4),
    takemode varchar(50),
    chkfg varchar(10),
    PRIMARY KEY (infocode)
);

-- 薬剤 of a 剤 (r_infocode → RPPSTMINFO.infocode). knpplus is the 9-digit レセプト電算コード and one
-- suffix character; heft and yakcost are numbers kept as text. Step 17 widens yakname to 255.
CREATE TABLE RPPSTMPHY (
    phycode long NOT NULL,
    r_infocode long,
    p_patcod long,
    knpplus varchar(10),
    yakname varchar(28),
    heft varchar(20),
    yakcost varchar(20),
    yakrate long,
    yakrule long,
    yakunit varchar(4),
    kouflag long,
    sidcode long,
    itacode long,
    PRIMARY KEY (phycode)
);

-- 医療機関 and its 医師 (MEDDOC.medcod → MEDMAS.medcod; ID and doccod are given by the program).
CREATE TABLE MEDMAS (
    medcod long NOT NULL,
    medank varchar(50),
    medknj varchar(50),
    telnum varchar(15),
    faxnum varchar(15),
    medad1 varchar(50),
    medad2 varchar(50),
    medmem varchar(255),
    PRIMARY KEY (medcod)
);

CREATE TABLE MEDDOC (
    ID long NOT NULL,
    medcod long,
    doccod long,
    docank varchar(30),
    docknj varchar(30),
    PRIMARY KEY (ID)
);

-- 用法 tree. ID is an autonumber without a key: step 1 adds the key (ADD CONSTRAINT PRIMARY_KEY).
-- Step 10 copies the rows to ZAIMASOLD and rebuilds the tree, so it ships empty.
CREATE TABLE ZAIMAS (
    ID counter,
    bun_1 long,
    bun_2 long,
    bun_3 varchar(2),
    zaikei varchar(50),
    search_1 long,
    search_2 long,
    bikou varchar(50),
    kaisi_pos varchar(10)
);

-- 印刷ひな形. Six columns in this order (step 1 inserts without a column list) and no key yet:
-- step 1 reloads the rows and rebuilds the table with PRIMARY KEY (REPORT_TYPE, PRINT_ID,
-- PRINT_DATA).
CREATE TABLE PRINT (
    REPORT_TYPE varchar(10),
    PRINT_ID double,
    SPACE_SIZE long,
    FONT_SIZE long,
    PRINT_SETTING varchar(255),
    PRINT_DATA varchar(255)
);

-- ページ設定 per report (PRINTERRow.ReadSettings/WriteSettings). Nine columns in this order: step 1
-- inserts ('LFB',0,0,0,0,'','','','') without a column list. Margins in hundredths of an inch.
CREATE TABLE PRINTER (
    report_type varchar(10) NOT NULL,
    margin_left long,
    margin_right long,
    margin_top long,
    margin_bottom long,
    printer_name varchar(255),
    paper_name varchar(255),
    paper_source varchar(255),
    landscape varchar(10),
    PRIMARY KEY (report_type)
);

-- The old 薬品マスター追加分, the source of YAKSUB20 (step 4). Same layout as YAKMAS.
CREATE TABLE YAKSUB (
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

-- 起動回数 (ID 1, counted by Startup.CompactMDB). Step 1 widens cnt to char(50) and adds the row
-- ID 2 that keeps recept_master.mdb's time stamp; one row alone tells step 1 this is a new install.
CREATE TABLE RPPUSECNT (
    ID long NOT NULL,
    cnt long,
    PRIMARY KEY (ID)
);

INSERT INTO RPPUSECNT (ID, cnt) VALUES (1, 0);

-- The saved query the statistics read (CHKModel, PrescriptionCSV.MyClass): every dispensed drug
-- with its patient, day and 剤 days. patknj comes from PATMAS (RPPSTMHIST gets its own in step 2).
CREATE VIEW RPPALL AS
SELECT RPPSTMHIST.stmcode, RPPSTMHIST.stmday, RPPSTMHIST.patcod, PATMAS.patknj,
       RPPSTMBYOIN.paycode, RPPSTMINFO.infocode, RPPSTMINFO.days,
       RPPSTMPHY.phycode, RPPSTMPHY.knpplus, RPPSTMPHY.yakname, RPPSTMPHY.heft,
       RPPSTMPHY.yakcost, RPPSTMPHY.yakrate, RPPSTMPHY.yakunit
FROM (((RPPSTMHIST
    INNER JOIN RPPSTMBYOIN ON RPPSTMBYOIN.r_stmcode = RPPSTMHIST.stmcode)
    INNER JOIN RPPSTMINFO ON RPPSTMINFO.r_paycode = RPPSTMBYOIN.paycode)
    INNER JOIN RPPSTMPHY ON RPPSTMPHY.r_infocode = RPPSTMINFO.infocode)
    LEFT JOIN PATMAS ON PATMAS.patcod = RPPSTMHIST.patcod;
