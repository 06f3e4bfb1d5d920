-- 菸害防制及衛生保健基金: the code tables, cases, decisions, vouchers and estimates that the
-- DB.tsbReportsF.DAT reports read. Years are ROC years (2026 is 115); amounts are whole dollars.

create table codPlanCode (
    codCodeVer int not null,                 -- code version: the budget year
    plnPlanCode varchar(20) not null,        -- a child's code begins with its parent's
    plnPlanName varchar(100) not null,
    plnLevel int not null,                   -- 1 業務計畫, 2 工作計畫, 3 分支計畫 (子計畫)
    plnParentCode varchar(20),
    primary key (codCodeVer, plnPlanCode)
);

create table codOutlayCode (                 -- 用途別
    codCodeVer int not null,
    oulOutlayCode varchar(20) not null,
    oulOutlayName varchar(100) not null,
    oulLevel int not null,
    primary key (codCodeVer, oulOutlayCode)
);

create table codDepartName (                 -- 組室別
    dptCode varchar(10) primary key,
    dptName varchar(50) not null
);

create table tsbCity (
    tsbCityCode varchar(10) primary key,
    tsbCityName varchar(20) not null
);

create table tsbApply (                      -- a grant (A) or commission (B) case
    tsbYear int not null,
    tsbApplyNo int not null,
    tsbApplySeq int not null,
    tsbPlanCode varchar(20) not null,        -- 分支計畫 (level 3)
    tsbOutlayCode varchar(20) not null default '',
    dptCode varchar(10) not null default '',
    tsbCityCode varchar(10),
    tsbOrgName varchar(100),                 -- 受補助或代辦機關 / 捐助對象
    tsbKind char(1) not null,                -- A 補助, B 委辦
    tsbPurpose varchar(200),                 -- 捐助事項或用途
    tsbBudget bigint not null default 0,     -- 預算數
    tsbOtherAmount bigint not null default 0,  -- 計畫案他機關捐助數
    tsbSelfAmount bigint not null default 0,   -- 計畫案團體自付數
    tsbAuditState char(1) not null default '1', -- 1 未申請, 2 審計部已核准
    tsbBudgetType char(1) not null default '1', -- 1 納入預算, 2 代收代付
    tsbExecAmount bigint not null default 0,    -- 受補助機關累計執行數
    primary key (tsbYear, tsbApplyNo, tsbApplySeq)
);

create table tsbDecide (                     -- the decisions on a case
    tsbYear int not null,
    tsbApplyNo int not null,
    tsbApplySeq int not null,
    tsbDecideNo int not null,
    tsbDecideSeq int not null,
    tsbDecideDate date not null,
    tsbDecideAmount bigint not null default 0, -- 本基金核定捐助數
    tsbWordNum varchar(50) not null default '', -- 文號
    primary key (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq),
    foreign key (tsbYear, tsbApplyNo, tsbApplySeq) references tsbApply
);

create table tsbShareOrg (                   -- agencies sharing a decided grant
    tsbYear int not null,
    tsbApplyNo int not null,
    tsbApplySeq int not null,
    tsbDecideNo int not null,
    tsbDecideSeq int not null,
    tsbShareOrgName varchar(100) not null,
    foreign key (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq) references tsbDecide
);

create table tsbExch (                       -- vouchers (payments)
    tsbExchNo varchar(20) primary key,       -- 動支編號
    tsbYear int not null,
    tsbApplyNo int,                          -- the case and decision paid, if any
    tsbApplySeq int,
    tsbDecideNo int,
    tsbDecideSeq int,
    tsbPlanCode varchar(20) not null default '',
    tsbOutlayCode varchar(20) not null default '',
    dptCode varchar(10) not null default '',
    tsbPayeeName varchar(100) not null default '',        -- 債權人或支付對象
    tsbTrustSubsidyName varchar(100) not null default '', -- 委辦補助名稱
    tsbSummary varchar(200),                 -- 摘要
    tsbExchKind char(1) not null default '1', -- 1 實支, 2 暫付
    tsbAmount bigint not null default 0,
    tsbApproveDate date,                     -- 核准日期
    tsbPostDate date,                        -- 過帳日期
    tsbVoucherDate date,                     -- 傳票日期
    tsbVoucherNo varchar(20),                -- 傳票號碼
    isExchNo char(1) not null default 'N',   -- Y / N
    tsbIsAudit char(1) not null default 'N'  -- Y / N
);

create table tsbEstimate (                   -- payables estimated at a cut-off (估列)
    tsbEstimateId serial primary key,
    tsbYear int not null,
    tsbEstimateType char(1) not null,        -- 0 June 30, 1 December 31
    tsbPlanCode varchar(20) not null,        -- 子計畫 (level 3)
    tsbOutlayCode varchar(20),
    dptCode varchar(10),
    tsbPayeeName varchar(100),
    tsbSummary varchar(200),
    tsbVoucherDate date,
    tsbVoucherNo varchar(20),
    tsbExchNo varchar(20),
    tsbPassMonth int not null,               -- the month it was posted
    tsbEstimateAmount bigint not null default 0,     -- 估列應付費用金額
    tsbPrepayAmount bigint not null default 0,       -- 預付費用金額
    tsbPrepayOffAmount bigint not null default 0,    -- 預付費用沖銷金額
    tsbPrepayReturnAmount bigint not null default 0, -- 預付費用賸餘款繳回
    tsbPayableAmount bigint not null default 0,      -- 應付未付金額
    tsbPayAmount bigint not null default 0,          -- 支出金額
    tsbOverAmount bigint not null default 0          -- 應付費用高估
);

-- a 分支計畫 with its 工作計畫 and 業務計畫
create view tsbPlanTree as
select p3.codCodeVer, p3.plnPlanCode, p3.plnPlanName,
       p2.plnPlanCode as workCode, p2.plnPlanName as workName, p1.plnPlanCode as bizCode, p1.plnPlanName as bizName
from codPlanCode p3
join codPlanCode p2 on p2.codCodeVer = p3.codCodeVer and p2.plnPlanCode = p3.plnParentCode
join codPlanCode p1 on p1.codCodeVer = p2.codCodeVer and p1.plnPlanCode = p2.plnParentCode
where p3.plnLevel = 3;

-- a date in ROC text: 2026-03-05 gives 115/03/05
create function rocDate(day date) returns text language sql immutable
as $$ select (extract(year from day)::int - 1911) || to_char(day, '/MM/DD') $$;
