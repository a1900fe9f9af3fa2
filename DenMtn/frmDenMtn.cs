#define CLIENT
#define DTAL
#define HEAD
#define MEISAI
#define XXCLIENT
#define XXKAMOK
#define XXSAITEM
#define SAITEM
#define XXSTADT
#define XXTABLE
#define XXLOGFL

using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;

namespace DenMtn
{
	/// <summary>
	/// DenMtn の概要の説明です。
	/// </summary>
	public class DenMtn
	{
		public DenMtn()
		{
		}
	}

	public class frmDenMtn : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonDw;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		public string ProgID = "";
		private int iFont = 9;
		int Yoko = 6;
		int Tate = 7;
		int mx = 2;
		int my = 2;
		int Sel_P = -1;
		int Old_P = -1;
		int Now_Page = 1;
		private Image offImg;
		private Graphics vg;
		private Graphics g;
		private int windowWidth;
		private int windowHeight;
		private int iWidth;
		private int iHeight;

		private string Path;
		private int NebikiFuka;
		private int  Head_Max;
		private int  Dtal_Max;
		private com.Head[] Head1;
		private string f;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing )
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容
		/// をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.buttonCan = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDw = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.plFill = new System.Windows.Forms.Panel();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            //
            // menuItem1
            //
            this.menuItem1.Text = "中止";
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            //
            // menuItem2
            //
            this.menuItem2.Text = "削除";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            //
            // buttonCan
            //
            this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonCan.Location = new System.Drawing.Point(62, 3);
            this.buttonCan.Name = "buttonCan";
            this.buttonCan.Size = new System.Drawing.Size(55, 32);
            this.buttonCan.TabIndex = 0;
            this.buttonCan.TabStop = false;
            this.buttonCan.Text = "中止";
            this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
            //
            // buttonUp
            //
            this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonUp.Location = new System.Drawing.Point(3, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(32, 32);
            this.buttonUp.TabIndex = 2;
            this.buttonUp.TabStop = false;
            this.buttonUp.Text = "▲";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            //
            // buttonDw
            //
            this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonDw.Location = new System.Drawing.Point(205, 3);
            this.buttonDw.Name = "buttonDw";
            this.buttonDw.Size = new System.Drawing.Size(32, 32);
            this.buttonDw.TabIndex = 3;
            this.buttonDw.TabStop = false;
            this.buttonDw.Text = "▼";
            this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
            //
            // buttonOk
            //
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "削除";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            //
            // plBottom
            //
            this.plBottom.Controls.Add(this.buttonDw);
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Controls.Add(this.buttonUp);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            //
            // plFill
            //
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 228);
            this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
            this.plFill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseDown);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            //
            // frmDenMtn
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmDenMtn";
            this.Text = "伝票削除";
            this.Load += new System.EventHandler(this.frmDenMtn_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDenMtn_Closing);
            this.Resize += new System.EventHandler(this.frmDenMtn_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDenMtn_KeyDown);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/* フォーム初期化 */
		public frmDenMtn()
		{
			InitializeComponent();
			init();
		}

		/* 初期化 */
		public void init()
		{

			com.IniLib il = new com.IniLib();
			Path = il.GetPath();
			il.EnvRead(Path);
			NebikiFuka = il.NebikiFuka;
			il = null;

			Head1 = new com.Head[Tate];
			for (int i=0 ; i<Tate ; i++) {
				Head1[i] = new com.Head();
			}
			com.FileLib fl = new com.FileLib();
			Head_Max = fl.HeadCount(Path);
			Dtal_Max = fl.DtalCount(Path);
			fl = null;

			HeadInit();
			if (Head_Max > 0) {
				Now_Page = (Head_Max + (Tate - 1)) / Tate;
				HeadRead(Now_Page);
			}
			Old_P = Sel_P;
		}

		/* 伝票ヘッダー初期化 */
		public void HeadInit()
		{
			for(int i = 0 ; i<Tate ; i++) {
				Head1[i].DENNO    = "0000000";
				Head1[i].UKEBI    = "00000000";
				Head1[i].UKEJI    = "000000";
				Head1[i].KBAN     = "0000";
				Head1[i].TENSU    = "0000";
				Head1[i].KINGAKU  = "0000000";
				Head1[i].SHOHIZEI = "00000";
				Head1[i].RITU     = "000";
				Head1[i].WARIBIKI = "0000000";
				Head1[i].NEBIKI   = "0000000";
				Head1[i].AZUKARI  = "0000000";
				Head1[i].NYUKIN   = "0000000";
				Head1[i].KNAME    = "";
			}
		}

		/* 伝票ヘッダー読込 */
		public void HeadRead(int Page)
		{
			try {

#if ( HEAD )
			/* 伝票読み込み */
			byte[] buf = new byte[ com.MyLib.ClientLen+2];
			byte[] hbuf = new byte[ com.MyLib.HeadLen+2];
			int i = 0;
			int Kban;
			System.IO.FileStream fs1 = new System.IO.FileStream(
						Path+"/head.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.Read,
						System.IO.FileShare.Read);
			System.IO.FileStream fs1c = new System.IO.FileStream(
						Path+"/client.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.Read,
						System.IO.FileShare.Read);
			fs1.Seek( ((Page-1)*Tate)*(com.MyLib.HeadLen+2), System.IO.SeekOrigin.Begin );
			while( fs1.Read( hbuf, 0, com.MyLib.HeadLen+2 ) != 0 ) {
				Head1[i].DENNO    = System.Text.Encoding.UTF8.GetString( hbuf, 0, 7 );
				Head1[i].UKEBI    = System.Text.Encoding.UTF8.GetString( hbuf, 7, 8 );
				Head1[i].UKEJI    = System.Text.Encoding.UTF8.GetString( hbuf,15, 6 );
				Head1[i].KBAN     = System.Text.Encoding.UTF8.GetString( hbuf,21, 4 );
				Head1[i].TENSU    = System.Text.Encoding.UTF8.GetString( hbuf,25, 4 );
				Head1[i].KINGAKU  = System.Text.Encoding.UTF8.GetString( hbuf,29, 7 );
				Head1[i].SHOHIZEI = System.Text.Encoding.UTF8.GetString( hbuf,36, 5 );
				Head1[i].RITU     = System.Text.Encoding.UTF8.GetString( hbuf,41, 3 );
				Head1[i].WARIBIKI = System.Text.Encoding.UTF8.GetString( hbuf,44, 7 );
				Head1[i].NEBIKI   = System.Text.Encoding.UTF8.GetString( hbuf,51, 7 );
				Head1[i].AZUKARI  = System.Text.Encoding.UTF8.GetString( hbuf,58, 7 );
				Head1[i].NYUKIN   = System.Text.Encoding.UTF8.GetString( hbuf,65, 7 );
				Kban = int.Parse(Head1[i].KBAN);
				if (Kban > 0) {
					fs1c.Seek( (Kban-1)*(com.MyLib.ClientLen+2), System.IO.SeekOrigin.Begin );
					if( fs1c.Read( buf, 0, com.MyLib.ClientLen+2 ) != 0 ) {
						Head1[i].KNAME = System.Text.Encoding.UTF8.GetString( buf, 4, 45 );
					}
				}
				i++;
				if (i >= Tate) {
					break;
				}
			}
			fs1.Close();
			fs1c.Close();
#endif
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[HeadRead]");
			}
		}

		/* 伝票明細読込 */
		public int DtalRead(string DenNo)
		{
			int Kingaku = 0;
			try {

#if ( DTAL )
			/* 伝票読み込み */
			byte[] buf = new byte[ com.MyLib.DtalLen+2];
			string dNo, Item, SJyu;
			int i = 0;
			System.IO.FileStream fs1 = new System.IO.FileStream(
						Path+"/dtal.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.Read,
						System.IO.FileShare.Read);
			for (i=0 ; i<Dtal_Max ; i++) {
				fs1.Seek( i*(com.MyLib.DtalLen+2), System.IO.SeekOrigin.Begin );
				fs1.Read( buf, 0, com.MyLib.DtalLen+2 );
				dNo = System.Text.Encoding.UTF8.GetString( buf, 0, 7 );
				Item = System.Text.Encoding.UTF8.GetString( buf,35, 1 );
				SJyu = System.Text.Encoding.UTF8.GetString( buf,36, 2 );
				if ((dNo.Equals(DenNo)) && (Item.Equals("8")) && (SJyu.Equals("70"))) {
					Kingaku = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 49, 7 ));
					break;
				}
			}
			fs1.Close();
#endif
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[DtalRead]");
			}
			return Kingaku;
		}

		/* 伝票ヘッダー削除 */
		public bool HeadDelete(string DenNo)
		{
			try {

#if ( HEAD )
			/* 伝票メモリ書き込み */
			byte[] buf  = new byte[ com.MyLib.HeadLen+2];
			byte[] buf0 = new byte[ com.MyLib.HeadLen+2];
			string hNo;
			int i = 0;
			System.IO.FileStream fs1 = new System.IO.FileStream(
						Path+"/head.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.ReadWrite,
						System.IO.FileShare.None);
			for (i=0 ; i<Head_Max ; i++) {
				fs1.Seek( i*(com.MyLib.HeadLen+2), System.IO.SeekOrigin.Begin );
				fs1.Read( buf, 0, com.MyLib.HeadLen+2 );
				hNo = System.Text.Encoding.UTF8.GetString( buf, 0, 7 );
				if (hNo.Equals(DenNo)) {
					fs1.Seek( i*(com.MyLib.HeadLen+2)+15, System.IO.SeekOrigin.Begin );
					buf0 = System.Text.Encoding.UTF8.GetBytes("******");
					fs1.Write( buf0,0, buf0.Length );
				}
			}
			fs1.Close();
#endif
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[HeadDelete]");
				return false;
			}
			return true;
		}

		/* 伝票明細削除 */
		public void DtalDelete(string DenNo)
		{
			try {

#if ( DTAL )
			/* 伝票メモリ書き込み */
			byte[] buf  = new byte[ com.MyLib.DtalLen+2];
			byte[] buf0 = new byte[ com.MyLib.DtalLen+2];
			string dNo;
			int i = 0;
			System.IO.FileStream fs1 = new System.IO.FileStream(
						Path+"/dtal.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.ReadWrite,
						System.IO.FileShare.None);
			for (i=0 ; i<Dtal_Max ; i++) {
				fs1.Seek( i*(com.MyLib.DtalLen+2), System.IO.SeekOrigin.Begin );
				fs1.Read( buf, 0, com.MyLib.DtalLen+2 );
				dNo = System.Text.Encoding.UTF8.GetString( buf, 0, 7 );
				if (dNo.Equals(DenNo)) {
					fs1.Seek( i*(com.MyLib.DtalLen+2)+17, System.IO.SeekOrigin.Begin );
					buf0 = System.Text.Encoding.UTF8.GetBytes("******");
					fs1.Write( buf0,0, buf0.Length );
				}
			}
			fs1.Close();
#endif
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[DtalDelete]");
			}
		}

		/* 得意先データ更新 */
		public void ClientUpdate(int i)
		{
			byte[] buf  = new byte[ com.MyLib.ClientLen+2];
			byte[] buf0 = new byte[ com.MyLib.ClientLen+2];
			System.Text.StringBuilder sb = new System.Text.StringBuilder("");
			int j, l;
			int Kingaku = 0;
			int Shouhizei = 0;
			int Nyukin = 0;
			int Tuki = 0;
			int Tuki_P = 0;

			/* 品名入金、入金データ? */
			l = int.Parse(Head1[i].KBAN);
			Kingaku = int.Parse(Head1[i].KINGAKU.Trim());
			Nyukin = int.Parse(Head1[i].NYUKIN.Trim());
			bool ItemNyukin;
			if (Kingaku == 0 && Nyukin != 0) {
				ItemNyukin = true;
			} else {
				ItemNyukin = false;
			}

			try {
				System.IO.FileStream fs1 = new System.IO.FileStream(
							Path+"/client.txt",
							System.IO.FileMode.Open,
							System.IO.FileAccess.ReadWrite,
							System.IO.FileShare.Read);
				try {
					fs1.Seek( (l-1)*(com.MyLib.ClientLen+2) , System.IO.SeekOrigin.Begin );
					fs1.Read( buf, 0, com.MyLib.ClientLen+2 );
					if (ItemNyukin) {
						/* 入金があれは */
						Nyukin  = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 250, 8 ).Trim());
						Nyukin -= int.Parse(Head1[i].NYUKIN);
						f = Nyukin < 0 ? "0000000" : "00000000";
						sb.Append( Nyukin.ToString(f) );
						fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+250, System.IO.SeekOrigin.Begin );
						buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
						fs1.Write( buf0,0, buf0.Length );

						/* 次回入金があれば */
						Nyukin  = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 274, 8 ).Trim());
						Nyukin -= int.Parse(Head1[i].NYUKIN);
						f = Nyukin < 0 ? "0000000" : "00000000";
						sb.Remove(0, sb.Length);
						sb.Append( Nyukin.ToString(f) );
						fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+274, System.IO.SeekOrigin.Begin );
						buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
						fs1.Write( buf0,0, buf0.Length );

						/* 月別入金があれば */
						Tuki_P = 226;
						Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, Tuki_P, 8 ).Trim());
						j = DtalRead(Head1[i].DENNO);
						Tuki = Tuki + j;
						f = Tuki < 0 ? "0000000" : "00000000";
						j = sb.Length;
						sb.Remove(0,j);
						sb.Append( Tuki.ToString(f) );
						fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+Tuki_P, System.IO.SeekOrigin.Begin );
						buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
						fs1.Write( buf0,0, buf0.Length );
					} else {
						/* 月別請求 */
						Tuki_P = 242;
						Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, Tuki_P, 8 ).Trim());
						Nyukin = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 250, 8 ).Trim());
						Tuki = Tuki - int.Parse(Head1[i].KINGAKU) - int.Parse(Head1[i].SHOHIZEI) + int.Parse(Head1[i].WARIBIKI) + int.Parse(Head1[i].NEBIKI);
						Nyukin -= int.Parse(Head1[i].NYUKIN);
						f = Tuki < 0 ? "0000000" : "00000000";
						j = sb.Length;
						sb.Remove(0,j);
						sb.Append( Tuki.ToString(f) );
						f = Nyukin < 0 ? "0000000" : "00000000";
						sb.Append( Nyukin.ToString(f) );
						fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+Tuki_P, System.IO.SeekOrigin.Begin );
						buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
						fs1.Write( buf0,0, buf0.Length );
						/* 次回請求 */
						Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 266, 8 ).Trim());
						Nyukin = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 274, 8 ).Trim());
						Tuki = Tuki - int.Parse(Head1[i].KINGAKU) - int.Parse(Head1[i].SHOHIZEI) + int.Parse(Head1[i].WARIBIKI) + int.Parse(Head1[i].NEBIKI);
						Nyukin -= int.Parse(Head1[i].NYUKIN);
						f = Tuki < 0 ? "0000000" : "00000000";
						j = sb.Length;
						sb.Remove(0,j);
						sb.Append( Tuki.ToString(f) );
						f = Nyukin < 0 ? "0000000" : "00000000";
						sb.Append( Nyukin.ToString(f) );
						fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+266, System.IO.SeekOrigin.Begin );
						buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
						fs1.Write( buf0,0, buf0.Length );
					}
				} catch (Exception e) {
					MessageBox.Show(e.Message,"エラー[ClientUpdate]");
				} finally {
					fs1.Close();
				}
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[ClientUpdate]");
			}
		}
		public void xxClientUpdate(int i)
		{
			byte[] buf  = new byte[ com.MyLib.ClientLen+2];
			byte[] buf0 = new byte[ com.MyLib.ClientLen+2];
			System.Text.StringBuilder sb = new System.Text.StringBuilder("");
			int j, l;
			int Kingaku = 0;
			int Shouhizei = 0;
			int Nyukin = 0;
			int Tuki = 0;
			int Tuki_P = 0;

			/* 品名入金、入金データ? */
			l = int.Parse(Head1[i].KBAN);
			Kingaku = int.Parse(Head1[i].KINGAKU.Trim());
			Nyukin = int.Parse(Head1[i].NYUKIN.Trim());
			bool ItemNyukin;
			if (Kingaku == 0 && Nyukin != 0) {
				ItemNyukin = true;
			} else {
				ItemNyukin = false;
			}

			try {

#if ( CLIENT )
			/* 得意先メモリ書き込み */
			System.IO.FileStream fs1 = new System.IO.FileStream(
						Path+"/client.txt",
						System.IO.FileMode.Open,
						System.IO.FileAccess.ReadWrite,
						System.IO.FileShare.None);
			fs1.Seek( (l-1)*(com.MyLib.ClientLen+2) , System.IO.SeekOrigin.Begin );
			fs1.Read( buf, 0, com.MyLib.ClientLen+2 );
			if (ItemNyukin) {
				/* 入金があれは */
				Nyukin  = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 250, 8 ).Trim());
				Nyukin -= int.Parse(Head1[i].NYUKIN);
				f = Nyukin < 0 ? "0000000" : "00000000";
				sb.Append( Nyukin.ToString(f) );
				fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+250, System.IO.SeekOrigin.Begin );
				buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
				fs1.Write( buf0,0, buf0.Length );

				/* 次回入金があれば */
				Nyukin  = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 274, 8 ).Trim());
				Nyukin -= int.Parse(Head1[i].NYUKIN);
				f = Nyukin < 0 ? "0000000" : "00000000";
				sb.Remove(0, sb.Length);
				sb.Append( Nyukin.ToString(f) );
				fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+274, System.IO.SeekOrigin.Begin );
				buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
				fs1.Write( buf0,0, buf0.Length );

				/* 月別入金があれば */
				Tuki_P = 226;
				Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, Tuki_P, 8 ).Trim());
				j = DtalRead(Head1[i].DENNO);
				Tuki = Tuki + j;
				f = Tuki < 0 ? "0000000" : "00000000";
				j = sb.Length;
				sb.Remove(0,j);
				sb.Append( Tuki.ToString(f) );
				fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+Tuki_P, System.IO.SeekOrigin.Begin );
				buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
				fs1.Write( buf0,0, buf0.Length );
			} else {
				/* 月別請求 */
				Tuki_P = 242;
				Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, Tuki_P, 8 ).Trim());
				Nyukin = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 250, 8 ).Trim());
				Tuki = Tuki - int.Parse(Head1[i].KINGAKU) - int.Parse(Head1[i].SHOHIZEI) + int.Parse(Head1[i].WARIBIKI) + int.Parse(Head1[i].NEBIKI);
				Nyukin -= int.Parse(Head1[i].NYUKIN);
				f = Tuki < 0 ? "0000000" : "00000000";
				j = sb.Length;
				sb.Remove(0,j);
				sb.Append( Tuki.ToString(f) );
				f = Nyukin < 0 ? "0000000" : "00000000";
				sb.Append( Nyukin.ToString(f) );
				fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+Tuki_P, System.IO.SeekOrigin.Begin );
				buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
				fs1.Write( buf0,0, buf0.Length );
				/* 次回請求 */
				Tuki = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 266, 8 ).Trim());
				Nyukin = int.Parse(System.Text.Encoding.UTF8.GetString( buf, 274, 8 ).Trim());
				Tuki = Tuki - int.Parse(Head1[i].KINGAKU) - int.Parse(Head1[i].SHOHIZEI) + int.Parse(Head1[i].WARIBIKI) + int.Parse(Head1[i].NEBIKI);
				Nyukin -= int.Parse(Head1[i].NYUKIN);
				f = Tuki < 0 ? "0000000" : "00000000";
				j = sb.Length;
				sb.Remove(0,j);
				sb.Append( Tuki.ToString(f) );
				f = Nyukin < 0 ? "0000000" : "00000000";
				sb.Append( Nyukin.ToString(f) );
				fs1.Seek( (l-1)*(com.MyLib.ClientLen+2)+266, System.IO.SeekOrigin.Begin );
				buf0 = System.Text.Encoding.UTF8.GetBytes( sb.ToString() );
				fs1.Write( buf0,0, buf0.Length );
			}
			fs1.Close();
#endif
			} catch (Exception e) {
				MessageBox.Show(e.Message,"エラー[ClientUpdate]");
			}
		}

		/* リストビュー初期描画 */
		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			g.DrawImage(offImg,0,0);
		}
		private void vg_Paint()
		{
			vg.Clear(Color.White);
			Color c = new Color();
			System.Drawing.Font f = new Font("Tahoma",iFont,FontStyle.Bold);
			System.Drawing.Font fd = new Font("Tahoma",iFont,FontStyle.Strikeout);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			int iTensu = 0;
			int Dno = 0;
			int Kingaku = 0;
			int Nyukin = 0;

			for (int i=0; i<Tate ; i++) {
				if ((i + (Now_Page-1) * Tate) < Head_Max) {
					if ((i + (Now_Page-1) * Tate) == Sel_P) {
						c = Color.FromArgb(128,255,192);
					} else {
						if (Head1[i].UKEJI.Equals("******")) {
							c = Color.FromArgb(255,192,192);
						} else {
							c = Color.FromArgb(255,255,255);
						}
					}
					vg.FillRectangle(new SolidBrush(c),0,iHeight*i,iWidth*Yoko,iHeight);
					Kingaku = int.Parse(Head1[i].KINGAKU.Trim());
					Nyukin = int.Parse(Head1[i].NYUKIN.Trim());
					if (Kingaku == 0 && Nyukin != 0) {
						/* 入金のみ */
						vg.DrawString("入金",
									f,
									new SolidBrush(Color.Black),
									mx, my+ i * iHeight + iHeight/4);
					} else {
						/* 点数あり */
						iTensu = int.Parse(Head1[i].TENSU.Trim());
						if (iTensu != 0) {
							vg.DrawString(iTensu.ToString("####")+"点",
										f,
										new SolidBrush(Color.Black),
										mx, my+ i * iHeight + iHeight/4);
						}
					}
					vg.DrawString(Head1[i].KNAME,
								f,
								new SolidBrush(Color.Black),
								iWidth, my+ i * iHeight);
					vg.DrawString("("+Head1[i].KBAN+")",
								f,
								new SolidBrush(Color.Black),
								iWidth, my+ i * iHeight + iHeight/2);
					Dno = int.Parse(Head1[i].DENNO.Trim());
					if (Head1[i].UKEJI.Equals("******")) {
						vg.DrawString("No."+Dno.ToString("#######"),
									fd,
									new SolidBrush(Color.Black),
									iWidth*Yoko, my+ i * iHeight + iHeight/2, sf);
					} else {
						vg.DrawString("No."+Dno.ToString("#######"),
									f,
									new SolidBrush(Color.Black),
									iWidth*Yoko, my+ i * iHeight + iHeight/2, sf);
					}
					/* 罫線 */
					vg.DrawRectangle(
									new Pen(Color.Black),
									0, iHeight*i, iWidth*Yoko, iHeight);
				}
			}
		}

		/* キャンセルボタンクリック */
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			this.Close();
		}

		/* 確定ボタンクリック */
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if ((Sel_P >= 0) && (Sel_P < Head_Max)) {
				DialogResult dialogResult = MessageBox.Show(
						"選択の伝票を削除しても。\r\nよろしいですか？　　　　",
						"確認",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1 );
				if (dialogResult == DialogResult.Yes) {
					int i;
					i = Sel_P - ((Now_Page-1) * Tate);
					if (HeadDelete(Head1[i].DENNO)) {
						DtalDelete(Head1[i].DENNO);
						ClientUpdate(i);
					}
					Sel_P = -1;
					HeadInit();
					if (Head_Max > 0) {
						HeadRead(Now_Page);
					}
				}
				vg_Paint();
				plFill.Refresh();
			}
			plBottom.Enabled = true ;
		}

		/* <<ボタンボタンクリック */
		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if (Now_Page > 1) {
				Now_Page--;
				Sel_P = -1;
				HeadInit();
				HeadRead(Now_Page);
				vg_Paint();
				plFill.Refresh();
			}
			plBottom.Enabled = true ;
		}

		/* >>ボタンボタンクリック */
		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if (Now_Page < (Head_Max + (Tate - 1)) / Tate) {
				Now_Page++;
				Sel_P = -1;
				HeadInit();
				HeadRead(Now_Page);
				vg_Paint();
				plFill.Refresh();
			}
			plBottom.Enabled = true ;
		}

		/* サイズ変更時 */
		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth	= plFill.Width;
			windowHeight = plFill.Height;
			/* 升目のサイズ */
			iWidth		= windowWidth / Yoko;
			iHeight		= windowHeight / Tate;

			if (offImg != null) {
				offImg.Dispose();
			}
			offImg = new Bitmap(windowWidth, windowHeight);
			if (vg != null) {
				vg.Dispose();
			}
			vg = Graphics.FromImage(offImg);
			vg_Paint();
		}

		/* ウィンドーズキーダウン */
		private void frmDenMtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Left :
					buttonUp_Click(sender,e);
					break;
				case Keys.Right :
					buttonDw_Click(sender,e);
					break;
				default :
					break;
			}
		}

		/* クローズ */
		private void frmDenMtn_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (offImg != null) {
				offImg.Dispose();
			}
			if (vg != null) {
				vg.Dispose();
			}
			if (g != null) {
				g.Dispose();
			}
			ProgID = "Menu3";
		}
		private void frmDenMtn_Resize(object sender, System.EventArgs e)
		{
			if (this.Height/80 > 4) {
				iFont = 11;
			}else{
				iFont = 9;
			}
		}

		private void plFill_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int iPoint;
			iPoint = e.Y / iHeight;
			if (iPoint < Tate && (iPoint + (Now_Page-1) * Tate) < Head_Max) {
				Sel_P = iPoint + (Now_Page-1) * Tate;
				if ((Sel_P == Old_P) || (Head1[iPoint].UKEJI.Equals("******"))) {
					Sel_P = -1;
					Old_P = -1;
				}
				vg_Paint();
				plFill.Refresh();
			}
		}

		private void frmDenMtn_Load(object sender, System.EventArgs e)
		{
			/* 値引不可 */
			if (NebikiFuka == 1) {
				buttonOk.Visible = false;
				menuItem2.Enabled = false;
			}else{
				buttonOk.Visible = true;
			}
		}
	}
}
