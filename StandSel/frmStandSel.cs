/*
 * Shows a list of eight numbered stand entries kept in stand.txt under the path from IniLib, lets
 * the user pick one with the mouse or the arrow keys, and either makes it the current stand or
 * opens the name or maintenance dialog for it. The file holds a 19-byte header record naming the
 * current stand, then eight 19-byte records, each a 2-byte code, a 15-byte UTF-8 name and CR LF.
 * The constructor creates the file if needed and reads the entries into Stand1. Rows are drawn
 * into the offImg bitmap through vg, and each Paint copies that bitmap to the panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using com;
using StandMei;
using StandMtn;

namespace StandSel
{
	/// <summary>
	/// frmStandSel の概要の説明です。
	/// </summary>
	public class frmStandSel : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonMtn;
		private System.Windows.Forms.Button buttonMei;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// Set to "Menu1" when the form closes.
		/// </summary>
		public String ProgID;
		/// <summary>
		/// Off-screen bitmap for the rows; plFill_Resize recreates it at the panel's size.
		/// </summary>
		Image offImg;
		Graphics vg;
		Graphics g;
		int windowWidth;
		int windowHeight;
		int iWidth;
		int iHeight;
		private	int		iFont = 9;

		int Yoko = 6;	//定番名登録の横の数
		int Tate = 8;	//定番名登録の縦の数
		/// <summary>
		/// Number of entries read, drawn and selectable.
		/// </summary>
		int Stand_Max = 8;
		String Path;
		Stand[]		Stand1;
		/// <summary>
		/// Zero-based index of the current stand, which gets the star.
		/// </summary>
		int Now_P = -1;
		/// <summary>
		/// Zero-based index of the highlighted row, or -1 when none is highlighted.
		/// </summary>
		int Sel_P = -1;

		/// 動作
		/// <summary>
		/// クラスのコンストラクタ。
		/// </summary>
		public frmStandSel()
		{
			// init must run first: it sets Path and creates Stand1, which the resize and paint
			// handlers use.
			init();
			InitializeComponent();
			disp();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.buttonMtn = new System.Windows.Forms.Button();
			this.buttonMei = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "戻る";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.Text = "メニュー";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "保守";
			this.menuItem3.Click += new System.EventHandler(this.buttonMtn_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "名称";
			this.menuItem4.Click += new System.EventHandler(this.buttonMei_Click);
			// 
			// buttonMtn
			// 
			this.buttonMtn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonMtn.Location = new System.Drawing.Point(183, 3);
			this.buttonMtn.Name = "buttonMtn";
			this.buttonMtn.Size = new System.Drawing.Size(55, 32);
			this.buttonMtn.TabIndex = 3;
			this.buttonMtn.TabStop = false;
			this.buttonMtn.Text = "保守";
			this.buttonMtn.Click += new System.EventHandler(this.buttonMtn_Click);
			// 
			// buttonMei
			// 
			this.buttonMei.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonMei.Location = new System.Drawing.Point(123, 3);
			this.buttonMei.Name = "buttonMei";
			this.buttonMei.Size = new System.Drawing.Size(55, 32);
			this.buttonMei.TabIndex = 2;
			this.buttonMei.TabStop = false;
			this.buttonMei.Text = "名称";
			this.buttonMei.Click += new System.EventHandler(this.buttonMei_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(63, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "確定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonMtn);
			this.plBottom.Controls.Add(this.buttonMei);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(3, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "戻る";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plFill
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseDown);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			// 
			// frmStandSel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmStandSel";
			this.Text = "定番選択";
			this.Resize += new System.EventHandler(this.frmStandSel_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmStandSel_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStandSel_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public void init()
		{
			IniLib aiIni = new IniLib();
			Path = aiIni.GetPath();
			StandExists();
			aiIni.NowStandRead(Path);
			// StandNo is one-based, so stand 1 becomes row 0.
			Now_P = aiIni.StandNo - 1;
			Sel_P = Now_P;
			aiIni = null;

			Stand1			= new Stand[Stand_Max];
			for(int i = 0; i < Stand_Max; i++)
			{
				Stand1[i]	= new Stand();
			}
		}

		public void disp()
		{
			StandRead();
			// Layout may already have drawn the rows, before the names were read.
			if(vg != null) vg_Paint();
		}

		public void StandExists()
		{
	        System.IO.FileInfo binFile = 
    	        new System.IO.FileInfo(Path+ "/stand.txt");
        	if(!binFile.Exists)
			{
	            StandMake();
			}
		}

		//////////////////////////////////////
		// 定番ファイルを開いて読む
		// Stand1[]にセット
		//////////////////////////////////////
		public void StandRead()
		{
			try{
				byte[]	InByte	= new byte[19];
				int		i = 0;
				FileStream fs;
				fs	= new FileStream(Path+ "/stand.txt",FileMode.Open, FileAccess.Read,FileShare.Read);
				// Skips the 19-byte header, so record i is read into Stand1[i].
				fs.Seek(19,SeekOrigin.Begin);
				while(fs.Read(InByte,0,19) != 0)
				{
					Stand1[i].CODE	= System.Text.Encoding.UTF8.GetString(InByte,0,2);
					Stand1[i].NAME	= System.Text.Encoding.UTF8.GetString(InByte,2,15);
					// Stops after Stand_Max records, so lines past the eighth are ignored.
					i++;
					if(i >= Stand_Max)
					{
						break;
					}
				}
				fs.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,"エラー[StandRead]");
			}
			return;
		}

		//////////////////////////////////////
		// 定番ファイルの書き込む
		//////////////////////////////////////
		public void StandWrite()
		{
			try{
				Byte[]	OutByte	= new Byte[19];
				string str;
				FileStream fs;
				fs	= new FileStream(Path+ "/stand.txt",FileMode.Open, FileAccess.ReadWrite,FileShare.None);
				if(Sel_P >= 0 && Sel_P < Stand_Max)
				{
					// Skips the header and the 2-byte code of the record, so only the name
					// changes; for Sel_P 0 the offset is 2 + 1*19 = 21.
					fs.Seek((long)2+(Sel_P+1)*19,SeekOrigin.Begin);
					str	= Stand1[Sel_P].NAME.Trim();
					// PadRight counts characters, not bytes, and only the first 15 UTF-8 bytes are
					// written, so "定番" (6 bytes) plus 13 spaces is cut to 15 bytes; trimmed, the
					// name fits 15 bytes (frmStandMei checks that), so the cut never splits it.
					OutByte	= System.Text.Encoding.UTF8.GetBytes(str.PadRight(15,' '));
					fs.Write(OutByte,0,15);
				}
				fs.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,"エラー[StandWrite]");
			}
		}

		//////////////////////////////////////
		// 定番ファイルの削除（空きにする）
		//////////////////////////////////////
		public void StandDelete()
		{
			try{
				Byte[]	OutByte	= new Byte[19];
				string str;
				FileStream fs;
				fs	= new FileStream(Path+ "/stand.txt",FileMode.Open, FileAccess.ReadWrite,FileShare.None);
				if(Sel_P >= 0 && Sel_P < Stand_Max)
				{
					// Same offset as StandWrite; the name field becomes "空き" and the code stays.
					fs.Seek((long)2+(Sel_P+1)*19,SeekOrigin.Begin);
					str	= "空き";
					OutByte	= System.Text.Encoding.UTF8.GetBytes(str.PadRight(15,' '));
					fs.Write(OutByte,0,15);
				}
				fs.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,"エラー[StandDelete]");
			}
		}

		//////////////////////////////////////
		// 定番ファイルの作成（空き状態にする）
		//////////////////////////////////////
		public void StandMake()
		{
			try{
			Byte[]	OutByte	= new Byte[19];
			string str;
			int i;
			FileStream fs;
			// FileMode.Create replaces any existing file, so all names are reset.
			fs	= new FileStream(Path+ "/stand.txt",FileMode.Create, FileAccess.Write,FileShare.None);
			str = "01";
			OutByte	= System.Text.Encoding.UTF8.GetBytes(str);
			fs.Write(OutByte,0,2);
			str	= "定番";
			OutByte	= System.Text.Encoding.UTF8.GetBytes(str.PadRight(15,' '));
			fs.Write(OutByte,0,15);
			fs.WriteByte((byte)13);
			fs.WriteByte((byte)10);
			// Writes eight records coded "01" to "08", giving 9 * 19 = 171 bytes with the header.
			for(i = 0; i < Stand_Max; i++)
			{
				str = (i+1).ToString("00");
				OutByte	= System.Text.Encoding.UTF8.GetBytes(str);
				fs.Write(OutByte,0,2);
				str	= "定番";
				OutByte	= System.Text.Encoding.UTF8.GetBytes(str.PadRight(15,' '));
				fs.Write(OutByte,0,15);
				fs.WriteByte((byte)13);
				fs.WriteByte((byte)10);
			}
			fs.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,"エラー[StandMake]");
			}

		}

		//////////////////////////////////////
		// 現在定番ファイルの書き込む
		//////////////////////////////////////
		public void NowStandSet()
		{
			try{
				Byte[]	OutByte	= new Byte[19];
				string str;
				FileStream fs;
				fs	= new FileStream(Path+ "/stand.txt",FileMode.Open, FileAccess.ReadWrite,FileShare.None);
				if(Sel_P >= 0 && Sel_P < Stand_Max)
				{
					// Offset 0 is the header record: the one-based code and name of the chosen
					// stand.
					fs.Seek((long)0,SeekOrigin.Begin);
					str = (Sel_P+1).ToString("00");
					OutByte	= System.Text.Encoding.UTF8.GetBytes(str);
					fs.Write(OutByte,0,2);
					str	= Stand1[Sel_P].NAME.Trim();
					OutByte	= System.Text.Encoding.UTF8.GetBytes(str.PadRight(15,' '));
					fs.Write(OutByte,0,15);
				}
				fs.Close();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,"エラー[NowStandSet]");
			}
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			// Only copies the bitmap; the rows are drawn by vg_Paint.
			g.DrawImage(offImg,0,0);
		}

		private void vg_Paint()
		{
			Color col;
			col = new System.Drawing.Color();
			vg.Clear(Color.White);
			Font myFont = new Font("Tahoma",(float)iFont,FontStyle.Bold);

			for(int i = 0; i < Stand_Max; i++)
			{
				if(i == Sel_P)
				{
					// The highlighted row gets a light green fill and the others white.
					col = Color.FromArgb( 128, 255,192);
				}
				else
				{
					col = Color.FromArgb( 255, 255,255);
				}
				using(SolidBrush br = new SolidBrush(col)) vg.FillRectangle(br,0,i*iHeight,iWidth*Yoko,iHeight);
				if(i == Now_P)
				{
					// The star sits half a cell in, and the name starts one cell in, at x =
					// iWidth.
					using(SolidBrush br = new SolidBrush(Color.Black)) vg.DrawString("☆",myFont,
						br,iWidth/2,i*iHeight+iHeight/4);
				}
				using(SolidBrush br = new SolidBrush(Color.Black)) vg.DrawString(Stand1[i].NAME,myFont,
					br,iWidth,i*iHeight+iHeight/4);
				using(Pen pen = new Pen(Color.Black,1)) vg.DrawRectangle(pen,0,i*iHeight,iWidth*Yoko,iHeight);
			}
			myFont.Dispose();
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			DialogResult ret;
			// The buttons stay disabled while the prompt is open and are enabled again afterwards.
			plBottom.Enabled = false;
			if(Sel_P != -1)
			{
				// With no row highlighted, nothing is written.
				ret = MessageBox.Show("選択の定番を設定しても。\r\nよろしいですか？　　　　"
					,"確認",MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(ret == DialogResult.Yes)
				{
					Now_P = Sel_P;
					NowStandSet();
					Close();
				}
			}
			plBottom.Enabled = true;
		}

		private void buttonMei_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if(Sel_P != -1)
			{
				String ret = "";
				frmStandMei frm= new frmStandMei();
				// The dialog gets the entry and gives back its edited entry, which replaces the
				// array slot even when it is cancelled.
				frm.Stand1		= Stand1[Sel_P];
				frm.disp();
				frm.ShowDialog();
				Stand1[Sel_P]	= frm.Stand1;
				ret				= frm.Ret;
				frm.Dispose();
				// Only on "ok" is the name written to the file, and the entry also becomes the
				// current stand in the header.
				if(ret.Equals("ok"))
				{
					StandWrite();
					Now_P = Sel_P;
					NowStandSet();
					vg_Paint();
					plFill.Refresh();
				}
			}
			plBottom.Enabled = true;
		}

		private void buttonMtn_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if(Sel_P != -1)
			{
				frmStandMtn frm= new frmStandMtn();
				// The maintenance form takes a one-based stand number.
				frm.StandNo		= Sel_P+1;
				frm.disp();
				frm.ShowDialog();
				frm.Dispose();
			}
			plBottom.Enabled = true;
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;
			// With the designer size, the 240 by 228 panel gives 240 / 6 = 40 and 228 / 8 = 28, so
			// rows span the full width and are 28 pixels high.
			iWidth	= windowWidth/Yoko;
			iHeight	= windowHeight/Tate;
			if(offImg != null)
			{
				offImg.Dispose();
			}
			offImg = new Bitmap(windowWidth,windowHeight);
			if(vg != null)
			{
				vg.Dispose();
			}
			vg = Graphics.FromImage(offImg);
			// Redraws at once, so the next Paint copies a bitmap of the new size.
			vg_Paint();
		}

		private void frmStandSel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(offImg != null)
			{
				offImg.Dispose();
			}
			if(vg != null)
			{
				vg.Dispose();
			}
			if(g != null)
			{
				g.Dispose();
			}
			// Set on every close, whether through 戻る or 確定.
			ProgID =  "Menu1";
		}

		private void frmStandSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Up)
			{
				// Up does nothing on row 0 or with no row highlighted.
				if(Sel_P > 0)
				{
					Sel_P--;
					vg_Paint();
					plFill.Refresh();
				}
			}
			if( e.KeyCode == Keys.Down)
			{
				// Down from -1 highlights row 0 and stops at the last row.
				if(Sel_P < Stand_Max-1)
				{
					Sel_P++;
					vg_Paint();
					plFill.Refresh();
				}
			}
			if( e.KeyCode == Keys.Return)
			{
				buttonOk_Click(sender,e);
			}
		}

		private void frmStandSel_Resize(object sender, System.EventArgs e)
		{
			// Integer division, so a height of 399 gives 4 and font size 9, and 400 gives 5 and
			// font size 11. The new size is used at the next vg_Paint.
			if(Height/80 > 4)
			{
				iFont = 11;
			}
			else
			{
				iFont = 9;
			}
		}

		private void plFill_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Each row is iHeight high. With 28-pixel rows, Y = 100 gives row 3.
			int p = e.Y / iHeight;

			// Clicks below the last row give p = 8 and are ignored, for example Y = 226 in the
			// 228-pixel panel, since 226 / 28 = 8.
			if(p < Stand_Max)
			{
				Sel_P = p;
				vg_Paint();
				plFill.Refresh();
			}
		}
	}
}
