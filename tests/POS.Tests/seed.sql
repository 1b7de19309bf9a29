-- Example master data (the tests' data): two shops, a size group, two goods; user admin has every right.
insert into t_Shop values ('0001', '总店', 1, 1), ('0002', '一分店', 1, 0);
insert into t_SetShopRight values ('0002', '0001');
insert into t_StorageName values ('01', '总店仓库', '0001', 1), ('02', '一分店仓库', '0002', 1);
insert into t_Brand values ('B01', '雅莉薇');
insert into t_TypeParent values ('P1', '女装区');
insert into t_TypeGroup values ('G1', '上衣', 'P1');
insert into t_Type values ('T1', 'T恤', 'G1');
insert into t_Style values ('S001', 'S001');
insert into t_Color values ('C1', '黑色'), ('C2', '白色');
insert into t_Unit values ('U1', '件');
insert into t_Size (F_SizeNum, F_SizeName, F_SizeGroupNum) values ('Z1S', 'S', 'Z1'), ('Z1M', 'M', 'Z1'), ('Z1L', 'L', 'Z1');
insert into t_Goods values ('S001C1', 'T恤黑', 'B01', 'T1', 'S001', 'C1', 'U1', 'Z1'), ('S001C2', 'T恤白', 'B01', 'T1', 'S001', 'C2', 'U1', 'Z1');
insert into t_GoodsDetail values ('6900000000018', 'S001C1', 'Z1S'), ('6900000000025', 'S001C1', 'Z1M'), ('6900000000032', 'S001C1', 'Z1L'),
  ('6900000000049', 'S001C2', 'Z1S'), ('6900000000056', 'S001C2', 'Z1M'), ('6900000000063', 'S001C2', 'Z1L');
insert into t_GoodsPrice values ('S001C1', '0001', 99, 40, 45), ('S001C2', '0001', 99, 40, 45), ('S001C1', '0002', 99, 40, 45),
  ('S001C2', '0002', 99, 40, 45);
insert into t_StorageGoodsDetail values ('0001', '01', 'S001C1', 'Z1S', 5), ('0001', '01', 'S001C1', 'Z1M', 8),
  ('0001', '01', 'S001C2', 'Z1L', 3), ('0002', '02', 'S001C1', 'Z1M', 2);
-- An audited stock-in of the load date: a stock-take can start in this month (frmSetCheck).
insert into t_StockIn values ('0001JH0001', now(), '0001', '01', 1);
insert into t_UserRight values ('admin', 'F11'), ('admin', 'F12'), ('admin', 'FCheckDataDel'), ('admin', 'FExportFile'),
  ('admin', 'FCheckFlag'), ('admin', 'FCheckUnChk'), ('admin', 'FCostPrice');
