/*
 * Lists stock-count entry bills and lets the user add, edit or delete them, with a combo on the
 * title panel choosing between one-dimensional and two-dimensional entry forms. NewBill and
 * EditBill open the chosen entry form modally and, when it returns OK and sIsAutoRefresh is "1",
 * reload the grid through Retrieve. EditBill stores the focused bill number in strBillNum, which
 * Retrieve then uses to refocus that bill after reloading. DelBill checks the user's right and
 * asks for confirmation before deleting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using BaseClass;
using Exchange;
namespace POS
{
	public class frmCheckInputList : BaseClass.frmBillList
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.LabelControl label2;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;

		public frmCheckInputList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// The label and combo are moved onto the title panel at fixed positions, which
			// replaces the designer locations set in InitializeComponent.
			this.label2.Parent=this.pcTitle;
			this.label2.Left=440;
			this.label2.Top=13;
			this.comboBoxEdit2.Parent=this.pcTitle;
			this.comboBoxEdit2.Left=505;
			this.comboBoxEdit2.Top=10;
			this.pcTitle.SendToBack();
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 代码
		
		private void InitializeComponent()
		{
			this.label2 = new DevExpress.XtraEditors.LabelControl();
			this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.pcTitle)).BeginInit();
			this.pcTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pcTitle
			// 
            
			this.pcTitle.Location = new System.Drawing.Point(0, 26);
			this.pcTitle.Size = new System.Drawing.Size(768, 38);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(440, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 14);
			this.label2.TabIndex = 12;
			this.label2.Text = "录入类别：";
			// 
			// comboBoxEdit2
			// 
			this.comboBoxEdit2.EditValue = "一维录入";
			this.comboBoxEdit2.Location = new System.Drawing.Point(505, 37);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
																		  "一维录入",
																		  "二维录入"});
			this.comboBoxEdit2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit2.Size = new System.Drawing.Size(84, 21);
			this.comboBoxEdit2.TabIndex = 13;
			// 
			// frmCheckInputList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(768, 505);
			this.Controls.Add(this.comboBoxEdit2);
			this.Controls.Add(this.label2);
			this.Name = "frmCheckInputList";
			this.Text = "盘点数据录入列表";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCheckInputList_KeyDown);
			this.Controls.SetChildIndex(this.pcTitle, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.comboBoxEdit2, 0);
			((System.ComponentModel.ISupportInitialize)(this.pcTitle)).EndInit();
			this.pcTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		protected override void NewBill()
		{
			base.NewBill ();
			// Any combo text other than "一维录入", including "二维录入", opens the two-dimensional form.
			if(this.comboBoxEdit2.Text=="一维录入")
			{
				POS.frmCheckInput li_Frm=new POS.frmCheckInput();
				if(li_Frm.ShowDialog()==DialogResult.OK && this.sIsAutoRefresh =="1")
				{
					Retrieve(this.ucDate.dtStart,this.ucDate.dtEnd);
				}
				li_Frm.Dispose();
			}
			else
			{
				POS.frmCheckInputTwo li_Frm=new POS.frmCheckInputTwo();
				if(li_Frm.ShowDialog()==DialogResult.OK && this.sIsAutoRefresh =="1")
				{
					Retrieve(this.ucDate.dtStart,this.ucDate.dtEnd);
				}
				li_Frm.Dispose();
			}
		
		}

		protected override void EditBill()
		{
			base.EditBill();
			// Both guards ensure a focused data row exists before GetRowCellValue reads its bill
			// number.
			if(this.gvList.RowCount==0) return;
			if(this.gvList.FocusedRowHandle<0) return;
			strBillNum=this.gvList.GetRowCellValue(gvList.FocusedRowHandle,"F_BillNum").ToString();

			if(this.comboBoxEdit2.Text=="一维录入")
			{
				POS.frmCheckInput li_Frm=new POS.frmCheckInput();
				li_Frm.pbFlag=true;
				li_Frm.psBill=strBillNum;
				if(li_Frm.ShowDialog()==DialogResult.OK && this.sIsAutoRefresh =="1")
				{
					Retrieve(this.ucDate.dtStart,this.ucDate.dtEnd);
				}
				li_Frm.Dispose();
			}
			else
			{
				POS.frmCheckInputTwo li_Frm=new POS.frmCheckInputTwo();
				li_Frm.pbFlag=true;
				li_Frm.psBill=strBillNum;
				if(li_Frm.ShowDialog()==DialogResult.OK && this.sIsAutoRefresh =="1")
				{
					Retrieve(this.ucDate.dtStart,this.ucDate.dtEnd);
				}
				li_Frm.Dispose();
			}
		}

		protected override void DelBill()
		{
			base.DelBill();
			if( this.gvList.FocusedRowHandle<0 ) return;
			POS.Class.SysClass li_SysClass =new POS.Class.SysClass();
			// The delete right is checked for the current user before the confirmation prompt
			// appears.
			if(li_SysClass.GetRight(POS.Class.SysVar.sUID,"FCheckDataDel")==false)
			{
				POS.Class.BaseClass.YcMsg("你没有此功能权限！");
				return;
			}
			if(POS.Class.BaseClass.YcMsgBox2("真的要删除选定单据吗？")==DialogResult.No)return;
			String sNo=this.gvList.GetRowCellValue(gvList.FocusedRowHandle,"F_BillNum").ToString();
			// Doubling single quotes keeps the bill number inside the SQL string literal.
			String sSql="delete from t_CheckInput where F_BillNum = '"+sNo.Replace("'","''")+"'" ;
			POS.Class.Base li_Base=new POS.Class.Base();
			// A result of 0 is taken as success, and only then is the grid row removed and the
			// deletion logged with the button caption and bill number.
			if(li_Base.ExecuteSQL(sSql)==0)
			{
				this.gvList.DeleteRow(this.gvList.FocusedRowHandle);
				POS.Class.SysClass.WriteRecord(this.Text,this.btDel.Caption +sNo);
			}
		}


		protected override void Retrieve(DateTime ldtStart, DateTime ldtEnd)
		{
			base.Retrieve(ldtStart, ldtEnd);
			String sShopID = POS.Class.SysVar.sShopID == null ? null : POS.Class.SysVar.sShopID.Replace("'", "''");
			// F_Tag is characters 5–6 of the bill number, while the filter below compares
			// characters 1–4 with the shop id; for example, "0001CK..." gives shop "0001" and tag
			// "CK".
			String sSql ="select substring(a.F_BillNum,5,2) as F_Tag,a.F_BillNum,d.F_Total, a.F_BillDate,b.F_ShopName,c.F_StorageName,a.F_Remark " ;
			sSql +=" from t_CheckInput a " ;
			// Because this is an inner join on summed detail quantities, bills with no detail rows
			// are left out, and null quantities count as 0.
			sSql +=" inner join (select F_BillNum,sum(isnull(F_Qty,0)) as F_Total from t_CheckInputDetail group by F_BillNum) as d on a.F_BillNum=d.F_BillNum " ;
			sSql +=" inner join t_Shop b on a.F_ShopNum = b.F_ShopNum " ;
			sSql +=" inner join t_StorageName c on a.F_StorageNum = c.F_StorageNum " ;
			sSql +=" where left(a.F_BillNum,4) = '" + sShopID + "' and F_BillDate >= '" +ldtStart +"' and F_BillDate <= '" +ldtEnd +"' ";

			POS.Class.Base li_Base =new POS.Class.Base();
			DataSet li_DsBill =li_Base.GetDs(sSql);
			this.gcList.DataSource=li_DsBill.Tables[0].DefaultView;
			// LocateByValue returns -1 when strBillNum is not found, which leaves the focus
			// unchanged. Otherwise MoveFirst followed by MoveBy(liFindRow) refocuses the found
			// bill.
			int liFindRow=gvList.LocateByValue(0,this.gvList.Columns.ColumnByFieldName("F_BillNum"),this.strBillNum);
			if(liFindRow>=0)
			{
				this.gvList.MoveFirst();
				this.gvList.MoveBy(liFindRow);
			}		
		}

		private void frmCheckInputList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F1 opens the help form, passing it this form's Name.
			if (e.KeyCode == Keys.F1)
			{
				frmHelpMe li_Frm = new frmHelpMe();
				li_Frm.strName = this.Name;
				li_Frm.ShowDialog();
				li_Frm.Dispose();
			}
		}
	}
}
