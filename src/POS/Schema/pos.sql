-- POS stock-check schema for MariaDB 10.11 (lower_case_table_names=1), loaded by scripts/pos-db.sh.

-- Master data
create table t_Shop (F_ShopNum varchar(20) primary key, F_ShopName varchar(50), F_Use tinyint(1) not null default 1,
  F_Main tinyint(1) not null default 0);
create table t_SetShopRight (F_ShopNum varchar(20), F_SetShopNum varchar(20), primary key (F_ShopNum, F_SetShopNum));
create table t_StorageName (F_StorageNum varchar(20) primary key, F_StorageName varchar(50), F_ShopNum varchar(20),
  F_Use tinyint(1) not null default 1);
create table t_Brand (F_BrandNum varchar(20) primary key, F_BrandName varchar(50));
create table t_TypeParent (F_TypeParentNum varchar(20) primary key, F_TypeParent varchar(50));
create table t_TypeGroup (F_TypeGroupNum varchar(20) primary key, F_TypeGroup varchar(50), F_TypeParentNum varchar(20));
create table t_Type (F_TypeNum varchar(20) primary key, F_TypeName varchar(50), F_TypeGroupNum varchar(20));
create table t_Style (F_StyleNum varchar(20) primary key, F_StyleName varchar(50));
create table t_Color (F_ColorNum varchar(20) primary key, F_ColorName varchar(50));
create table t_Unit (F_UnitNum varchar(20) primary key, F_UnitName varchar(20));
-- AID is the key, so that a select without order by (frmCheckPre) reads the sizes in AID order too.
create table t_Size (AID int auto_increment primary key, F_SizeNum varchar(20) not null unique, F_SizeName varchar(20),
  F_SizeGroupNum varchar(20));
create table t_Goods (F_GoodsNum varchar(30) primary key, F_GoodsName varchar(100), F_BrandNum varchar(20),
  F_TypeNum varchar(20), F_StyleNum varchar(20), F_ColorNum varchar(20), F_UnitNum varchar(20), F_SizeGroupNum varchar(20));
create table t_GoodsDetail (F_Entry varchar(30) primary key, F_GoodsNum varchar(30), F_SizeNum varchar(20));
create table t_GoodsPrice (F_GoodsNum varchar(30), F_ShopNum varchar(20), F_Price decimal(18,2), F_StockPrice decimal(18,2),
  F_CostPrice decimal(18,2), primary key (F_GoodsNum, F_ShopNum));
create table t_StorageGoodsDetail (F_ShopNum varchar(20), F_StorageNum varchar(20), F_GoodsNum varchar(30), F_SizeNum varchar(20),
  F_Num int not null default 0, primary key (F_ShopNum, F_StorageNum, F_GoodsNum, F_SizeNum));
create table t_StockIn (F_BillNum varchar(30) primary key, F_BillDate datetime, F_ShopNum varchar(20), F_StorageNum varchar(20),
  F_Flag tinyint(1) not null default 0);

-- Users' rights, parameters, month close, operation log, bill numbers, column rights, toolbar texts
create table t_UserRight (F_UserID varchar(20), F_RightCode varchar(30), primary key (F_UserID, F_RightCode));
create table t_Parameter (F_ParmName varchar(30) primary key, F_Value tinyint(1) not null default 0);
create table t_MonthCheck (F_ShopNum varchar(20), F_YearMonth char(6), primary key (F_ShopNum, F_YearMonth));
create table t_Record (aid int auto_increment primary key, F_UserID varchar(20), F_UserName varchar(30), F_Time datetime,
  F_Form varchar(50), F_Action varchar(200));
create table t_BillNo (F_ShopNum varchar(20), F_Tag char(2), F_Day char(6), F_No int, primary key (F_ShopNum, F_Tag, F_Day));
create table t_GridRight (F_FormName varchar(50), F_FieldName varchar(50), F_RightCode varchar(30),
  primary key (F_FormName, F_FieldName));
create table t_Language (F_Chinese varchar(50) primary key, F_Text varchar(50));

-- Stock-check bills (PD) and count entries (PI)
create table t_Check (F_BillNum varchar(30) primary key, F_BillDate datetime, F_ShopNum varchar(20), F_StorageNum varchar(20),
  F_Batch varchar(50), F_Remark varchar(200), F_Flag tinyint(1) not null default 0, F_Opertor varchar(30),
  F_Checker varchar(30), F_CheckDate datetime, F_Type varchar(20));
create table t_CheckDetail (F_BillNum varchar(30), F_GoodsNum varchar(30), F_SizeNum varchar(20), F_ComputerQty int,
  F_CheckQty int, F_OddQty int, F_Remark varchar(200), primary key (F_BillNum, F_GoodsNum, F_SizeNum));
create table t_CheckInput (F_BillNum varchar(30) primary key, F_BillDate datetime, F_ShopNum varchar(20),
  F_StorageNum varchar(20), F_CheckNum int, F_Remark varchar(200));
create table t_CheckInputDetail (aid int, F_BillNum varchar(30), F_GoodsNum varchar(30), F_SizeNum varchar(20), F_Qty int,
  F_Remark varchar(200), primary key (F_BillNum, aid, F_SizeNum),
  foreign key (F_BillNum) references t_CheckInput (F_BillNum) on delete cascade);
create table t_CheckTmp (F_StorageNum varchar(20), F_Entry varchar(30), F_Num int, F_Time datetime);

-- Stock-take locks
create table t_LockCheck (F_ShopNum varchar(20), F_StorageNum varchar(20), F_CheckDate datetime, F_CheckState int,
  F_CheckType int, primary key (F_ShopNum, F_StorageNum));
create table t_LockBrand (F_ShopNum varchar(20), F_StorageNum varchar(20), F_BrandNum varchar(20),
  primary key (F_ShopNum, F_StorageNum, F_BrandNum));
create table t_LockTypeParent (F_ShopNum varchar(20), F_StorageNum varchar(20), F_TypeParentNum varchar(20),
  primary key (F_ShopNum, F_StorageNum, F_TypeParentNum));
create table t_LockTypeGroup (F_ShopNum varchar(20), F_StorageNum varchar(20), F_TypeGroupNum varchar(20),
  primary key (F_ShopNum, F_StorageNum, F_TypeGroupNum));
create table t_LockType (F_ShopNum varchar(20), F_StorageNum varchar(20), F_TypeNum varchar(20),
  primary key (F_ShopNum, F_StorageNum, F_TypeNum));
create table t_StorageGoodsLock (F_ShopNum varchar(20), F_StorageNum varchar(20), F_GoodsNum varchar(30), F_SizeNum varchar(20),
  F_Num int, F_LockDate datetime, primary key (F_ShopNum, F_StorageNum, F_GoodsNum, F_SizeNum));

-- Views
create view v_tGoods as
select g.F_GoodsNum, g.F_GoodsName, g.F_BrandNum, b.F_BrandName, g.F_TypeNum, t.F_TypeName, t.F_TypeGroupNum, tg.F_TypeGroup,
  tg.F_TypeParentNum, tp.F_TypeParent, g.F_StyleNum, st.F_StyleName, g.F_ColorNum, c.F_ColorName, g.F_UnitNum, u.F_UnitName,
  g.F_SizeGroupNum
from t_Goods g left join t_Brand b on g.F_BrandNum = b.F_BrandNum left join t_Type t on g.F_TypeNum = t.F_TypeNum
  left join t_TypeGroup tg on t.F_TypeGroupNum = tg.F_TypeGroupNum left join t_TypeParent tp on tg.F_TypeParentNum = tp.F_TypeParentNum
  left join t_Style st on g.F_StyleNum = st.F_StyleNum left join t_Color c on g.F_ColorNum = c.F_ColorNum
  left join t_Unit u on g.F_UnitNum = u.F_UnitNum;

-- F_Pos: the size's place (1..30) in its size group, in AID order; it is the size column F1..F30.
create view v_Size as
select F_SizeNum, F_SizeName, F_SizeGroupNum, AID, row_number() over (partition by F_SizeGroupNum order by AID) F_Pos from t_Size;

create view V_CheckDetailPrice as
select a.F_BillNum, a.F_GoodsNum, g.F_BrandName, g.F_TypeGroup, g.F_TypeName, g.F_StyleName, g.F_ColorName, g.F_UnitName,
  s.F_SizeName, a.F_SizeNum, g.F_SizeGroupNum, p.F_Price, p.F_CostPrice, a.F_ComputerQty, a.F_CheckQty, a.F_OddQty,
  a.F_OddQty * p.F_Price F_Money, a.F_Remark, c.F_ShopNum
from t_CheckDetail a inner join t_Check c on a.F_BillNum = c.F_BillNum left join v_tGoods g on a.F_GoodsNum = g.F_GoodsNum
  left join t_Size s on a.F_SizeNum = s.F_SizeNum left join t_GoodsPrice p on a.F_GoodsNum = p.F_GoodsNum and p.F_ShopNum = c.F_ShopNum;

create view V_CheckInputDetail as
select a.aid, a.F_BillNum, a.F_GoodsNum, g.F_GoodsName, a.F_SizeNum, s.F_SizeName, g.F_SizeGroupNum, g.F_BrandName, g.F_TypeGroup,
  g.F_TypeName, g.F_StyleName, g.F_ColorName, g.F_UnitName, p.F_Price, p.F_CostPrice, p.F_StockPrice, a.F_Qty, a.F_Remark
from t_CheckInputDetail a inner join t_CheckInput c on a.F_BillNum = c.F_BillNum left join v_tGoods g on a.F_GoodsNum = g.F_GoodsNum
  left join t_Size s on a.F_SizeNum = s.F_SizeNum left join t_GoodsPrice p on a.F_GoodsNum = p.F_GoodsNum and p.F_ShopNum = c.F_ShopNum;

create view v_CheckInputOne as
select a.F_BillNum, a.aid F_Order, a.F_GoodsNum, g.F_GoodsName, g.F_StyleName, g.F_ColorName, g.F_SizeGroupNum, a.F_SizeNum,
  a.F_Qty F_Num, p.F_Price F_SellPrice, a.F_Qty * p.F_Price F_SellMoney
from t_CheckInputDetail a inner join t_CheckInput c on a.F_BillNum = c.F_BillNum left join v_tGoods g on a.F_GoodsNum = g.F_GoodsNum
  left join t_GoodsPrice p on a.F_GoodsNum = p.F_GoodsNum and p.F_ShopNum = c.F_ShopNum;

-- Procedures
delimiter //
-- Counted goods of the bill that the storage has no stock record of.
create procedure GetCheckNoData(pBillNum varchar(30), pShopNum varchar(20))
select a.F_GoodsNum, g.F_GoodsName, g.F_StyleName, g.F_ColorName, s.F_SizeName, a.F_CheckQty
from t_CheckDetail a inner join t_Check c on a.F_BillNum = c.F_BillNum left join v_tGoods g on a.F_GoodsNum = g.F_GoodsNum
  left join t_Size s on a.F_SizeNum = s.F_SizeNum
where a.F_BillNum = pBillNum and c.F_ShopNum = pShopNum and not exists (select 1 from t_StorageGoodsDetail d
  where d.F_ShopNum = c.F_ShopNum and d.F_StorageNum = c.F_StorageNum and d.F_GoodsNum = a.F_GoodsNum and d.F_SizeNum = a.F_SizeNum)//

-- Unaudited bills of the storage up to the date.
create procedure sp_NotCheckOne(pDate datetime, pShopNum varchar(20), pStorageNum varchar(20))
select F_Type, F_BillNum, F_BillDate from t_Check
where F_Flag = 0 and F_ShopNum = pShopNum and F_StorageNum = pStorageNum and F_BillDate <= pDate
union all
select '进货单', F_BillNum, F_BillDate from t_StockIn
where F_Flag = 0 and F_ShopNum = pShopNum and F_StorageNum = pStorageNum and F_BillDate <= pDate//

-- Keeps the storage's book stock at the check date (pYearMonth: the month before, as the caller passes it).
create procedure sp_AdjustCheckStorage(pYearMonth varchar(6), pDate datetime, pShopNum varchar(20), pStorageNum varchar(20))
begin
  delete from t_StorageGoodsLock where F_ShopNum = pShopNum and F_StorageNum = pStorageNum;
  insert into t_StorageGoodsLock (F_ShopNum, F_StorageNum, F_GoodsNum, F_SizeNum, F_Num, F_LockDate)
  select F_ShopNum, F_StorageNum, F_GoodsNum, F_SizeNum, F_Num, pDate from t_StorageGoodsDetail
  where F_ShopNum = pShopNum and F_StorageNum = pStorageNum;
end//

-- The shop's stock per storage and goods, one column per size (F1..F30).
create procedure sp_TwoStore(pShopNum varchar(20))
select a.F_StorageNum, d.F_StorageName, a.F_GoodsNum, g.F_BrandName, g.F_StyleName, g.F_ColorName, g.F_SizeGroupNum,
  sum(if(s.F_Pos=1,a.F_Num,null)) F1, sum(if(s.F_Pos=2,a.F_Num,null)) F2, sum(if(s.F_Pos=3,a.F_Num,null)) F3, sum(if(s.F_Pos=4,a.F_Num,null)) F4, sum(if(s.F_Pos=5,a.F_Num,null)) F5,
  sum(if(s.F_Pos=6,a.F_Num,null)) F6, sum(if(s.F_Pos=7,a.F_Num,null)) F7, sum(if(s.F_Pos=8,a.F_Num,null)) F8, sum(if(s.F_Pos=9,a.F_Num,null)) F9, sum(if(s.F_Pos=10,a.F_Num,null)) F10,
  sum(if(s.F_Pos=11,a.F_Num,null)) F11, sum(if(s.F_Pos=12,a.F_Num,null)) F12, sum(if(s.F_Pos=13,a.F_Num,null)) F13, sum(if(s.F_Pos=14,a.F_Num,null)) F14, sum(if(s.F_Pos=15,a.F_Num,null)) F15,
  sum(if(s.F_Pos=16,a.F_Num,null)) F16, sum(if(s.F_Pos=17,a.F_Num,null)) F17, sum(if(s.F_Pos=18,a.F_Num,null)) F18, sum(if(s.F_Pos=19,a.F_Num,null)) F19, sum(if(s.F_Pos=20,a.F_Num,null)) F20,
  sum(if(s.F_Pos=21,a.F_Num,null)) F21, sum(if(s.F_Pos=22,a.F_Num,null)) F22, sum(if(s.F_Pos=23,a.F_Num,null)) F23, sum(if(s.F_Pos=24,a.F_Num,null)) F24, sum(if(s.F_Pos=25,a.F_Num,null)) F25,
  sum(if(s.F_Pos=26,a.F_Num,null)) F26, sum(if(s.F_Pos=27,a.F_Num,null)) F27, sum(if(s.F_Pos=28,a.F_Num,null)) F28, sum(if(s.F_Pos=29,a.F_Num,null)) F29, sum(if(s.F_Pos=30,a.F_Num,null)) F30,
  sum(a.F_Num) F_Total
from t_StorageGoodsDetail a inner join v_tGoods g on a.F_GoodsNum = g.F_GoodsNum
  inner join t_StorageName d on a.F_StorageNum = d.F_StorageNum inner join v_Size s on a.F_SizeNum = s.F_SizeNum
where a.F_ShopNum = pShopNum
group by a.F_StorageNum, d.F_StorageName, a.F_GoodsNum, g.F_BrandName, g.F_StyleName, g.F_ColorName, g.F_SizeGroupNum
order by a.F_StorageNum, a.F_GoodsNum//

-- The size names of each size group in the columns F1..F30.
create procedure sp_Size()
select F_SizeGroupNum,
  max(if(F_Pos=1,F_SizeName,null)) F1, max(if(F_Pos=2,F_SizeName,null)) F2, max(if(F_Pos=3,F_SizeName,null)) F3, max(if(F_Pos=4,F_SizeName,null)) F4, max(if(F_Pos=5,F_SizeName,null)) F5,
  max(if(F_Pos=6,F_SizeName,null)) F6, max(if(F_Pos=7,F_SizeName,null)) F7, max(if(F_Pos=8,F_SizeName,null)) F8, max(if(F_Pos=9,F_SizeName,null)) F9, max(if(F_Pos=10,F_SizeName,null)) F10,
  max(if(F_Pos=11,F_SizeName,null)) F11, max(if(F_Pos=12,F_SizeName,null)) F12, max(if(F_Pos=13,F_SizeName,null)) F13, max(if(F_Pos=14,F_SizeName,null)) F14, max(if(F_Pos=15,F_SizeName,null)) F15,
  max(if(F_Pos=16,F_SizeName,null)) F16, max(if(F_Pos=17,F_SizeName,null)) F17, max(if(F_Pos=18,F_SizeName,null)) F18, max(if(F_Pos=19,F_SizeName,null)) F19, max(if(F_Pos=20,F_SizeName,null)) F20,
  max(if(F_Pos=21,F_SizeName,null)) F21, max(if(F_Pos=22,F_SizeName,null)) F22, max(if(F_Pos=23,F_SizeName,null)) F23, max(if(F_Pos=24,F_SizeName,null)) F24, max(if(F_Pos=25,F_SizeName,null)) F25,
  max(if(F_Pos=26,F_SizeName,null)) F26, max(if(F_Pos=27,F_SizeName,null)) F27, max(if(F_Pos=28,F_SizeName,null)) F28, max(if(F_Pos=29,F_SizeName,null)) F29, max(if(F_Pos=30,F_SizeName,null)) F30
from v_Size group by F_SizeGroupNum//
delimiter ;

-- Parameters, column rights and toolbar texts.
insert into t_Parameter values ('FCheckNoStockInfo', 1);
insert into t_GridRight values ('frmCheck', 'F_CostPrice', 'FCostPrice'), ('frmCheckInput', 'F_CostPrice', 'FCostPrice'),
  ('frmCheckInput', 'F_StockPrice', 'FCostPrice');
insert into t_Language values ('预览', 'Preview'), ('打印', 'Print'), ('引出', 'Export'), ('关闭', 'Close');
