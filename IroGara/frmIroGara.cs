/*
 * Shows a paged picker for two lists, read from the fixed-length record files iro.txt and gara.txt
 * in the directory that com.IniLib returns. The constructor runs init, which fixes the page size,
 * the path and the page arrays. Load then runs disp, which turns the caller's 1-based IroNo and
 * GaraNo into 0-based selections and pages, gets both totals and reads the current pages. Each
 * list is drawn as a Yoko by Tate grid in its own panel. A click selects a cell, the arrow buttons
 * change page, and OK writes both selections back to IroNo and GaraNo before closing.
 */
namespace IroGara {
	using System;
	using System.IO;
	using System.Text;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// frmIroGara の概要の説明です。
	/// </summary>
	public class frmIroGara : System.Windows.Forms.Form {
		//****************************************************************************
		//共通
		//****************************************************************************
		private System.Drawing.Graphics gIro;
		/// <summary>
		/// These only hold the Graphics of the latest Paint event and are meaningful only inside
		/// the paint handlers.
		/// </summary>
		private System.Drawing.Graphics gGara;
		//表示用
		private int iFont = 9;				//色名称フォント
		private int windowWidth;
		private int windowHeight;
		private int iWidth1;
		private int iHeight1;
		private int iWidth2;
		private int iHeight2;
		private int Yoko1 = 3;		//色の表示可能横文字数
		private int Tate1 = 7;		//色の表示可能縦文字数
		private int Yoko2 = 3;		//柄の表示可能横文字数
		private int Tate2 = 7;		//柄の表示可能縦文字数
		private int mx = 2;			//表示位置補正値
		private int my = 2;			//表示位置補正値
		/// <summary>
		/// init overwrites this with Yoko1 * Tate1 (3 * 7 = 21) before any use, so one page is
		/// always exactly one grid.
		/// </summary>
		private int Disp_Max =  24;	//一画面分の件数
		//主処理用
		public int IroNo = 0;		//色No
		/// <summary>
		/// Callers set IroNo and GaraNo as 1-based numbers before the form loads and read them back
		/// after it closes; Cancel leaves them unchanged.
		/// </summary>
		public int GaraNo = 0;		//柄No
		private int Page1 = 1;		//表示色のページ番号
		private int Page2 = 1;		//表示柄のページ番号
		/// <summary>
		/// Sel1 and Sel2 are 0-based indexes across all pages, not within a page, and -1 means
		/// nothing is selected.
		/// </summary>
		private int Sel1 = -1;		//カーソル直下の色No
		private int Sel2 = -1;		//カーソル直下の柄No
		private int Old_Sel1 = -1;	//前回確認した時のカーソル直下の色No
		private int Old_Sel2 = -1;	//前回確認した時のカーソル直下の柄No
		//パス
		private string Path;
		//表示用
		private int Kensu1;		//色の総件数
		private int Kensu2;		//柄の総件数
		/// <summary>
		/// Iro and Gara hold only the names of the page currently shown, one entry per grid cell.
		/// </summary>
		private string[] Iro;	//色の目次
		private string[] Gara;	//柄の目次

		//****************************************************************************
		//Windows フォーム デザイナー
		//****************************************************************************
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonDw2;
		private System.Windows.Forms.Button buttonDw1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonUp2;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp1;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plGara;
		private System.Windows.Forms.Panel plIro;

		//****************************************************************************
		//iniの初期化
		//****************************************************************************
		public frmIroGara() {
			//
			// Windows フォーム デザイナのサポートに必要です。
			//
			InitializeComponent();
			init();
		}

		public void init() {
			Disp_Max = Yoko1 * Tate1;
			com.IniLib lib1 = new com.IniLib();
			Path = lib1.GetPath();
			lib1 = null;
			Iro  = new string[Disp_Max];
			Gara = new string[Disp_Max];
		}

		//****************************************************************************
		//データの読込
		//****************************************************************************
		public void disp() {
			//色 ---------------------------------------------
			Sel1 = IroNo - 1;
			// With IroNo 25 and Disp_Max 21, Sel1 is 24 and Page1 is 24 / 21 + 1 = 2. With IroNo
			// 0, Sel1 is -1, and C# division truncates toward zero, so Page1 is 1.
			Page1 = Sel1 / Disp_Max + 1;
			//柄 ---------------------------------------------
			Sel2 = GaraNo - 1;
			Page2 = Sel2 / Disp_Max + 1;
			//件数の取得 -------------------------------------
			com.FileLib lib2 = new com.FileLib();
			// The totals must be set before the pages are shown, because the down buttons and the
			// click handlers bound paging and selection by them.
			Kensu1 = lib2.IroCount(Path);
			Kensu2 = lib2.GaraCount(Path);
			lib2 = null;
			//データの取得 -----------------------------------
			IroRead(Page1);
			GaraRead(Page2);
			//ほかの変数の初期化 -----------------------------
			Old_Sel1 = Sel1;
			Old_Sel2 = Sel2;
		}

		//****************************************************************************
		//色の取得
		//****************************************************************************
		public void IroRead(int Page) {
			int i;
			for (i=0;i<Disp_Max;i++){
				// Clears the page first, so cells past the end of the file, or left unread after
				// an error, draw as blank.
				Iro[i] = "";
			}
			i = 0;
			try{
				FileStream fileobj = new FileStream(Path + "/iro.txt",FileMode.Open,FileAccess.Read,FileShare.Read);
				byte[] bytebuffer = new byte[com.MyLib.IroLen+2];
				// Records are IroLen + 2 bytes each. Page n starts (n - 1) * Disp_Max records into
				// the file.
				fileobj.Seek((Page - 1) * Disp_Max * (com.MyLib.IroLen+2), SeekOrigin.Begin);
				while (fileobj.Read(bytebuffer, 0, com.MyLib.IroLen+2) != 0){
					// The check runs after a read, so a full page ends on the read that would fill
					// entry Disp_Max.
					if (i >= Disp_Max){
						break;
					}
					// Only 15 bytes after a 2-byte prefix are decoded as the name.
					Iro[i] = Encoding.UTF8.GetString(bytebuffer, 2 , 15);
					i++;
				}
				fileobj.Close();
			}catch (Exception e) {
				// Errors only show a message, and the page keeps whatever names were read before
				// the failure.
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[IroRead]");
			}
		}

		//****************************************************************************
		//柄の取得
		//****************************************************************************
		public void GaraRead(int Page) {
			int i;
			for (i=0;i<Disp_Max;i++){
				Gara[i] = "";
			}
			i = 0;
			try{
				FileStream fileobj = new FileStream(Path + "/gara.txt",FileMode.Open,FileAccess.Read,FileShare.Read);
				byte[] bytebuffer = new byte[com.MyLib.GaraLen+2];
				// Same record layout and paging as IroRead, using GaraLen and gara.txt.
				fileobj.Seek((Page - 1) * Disp_Max * (com.MyLib.GaraLen+2), SeekOrigin.Begin);
				while (fileobj.Read(bytebuffer, 0, com.MyLib.GaraLen+2) != 0){
					if (i >= Disp_Max){
						break;
					}
					Gara[i] = Encoding.UTF8.GetString(bytebuffer, 2 , 15);
					i++;
				}
				fileobj.Close();
			}catch (Exception e) {
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[GaraRead]");
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e) {
			plBottom.Enabled = false;
			// Closing without touching IroNo and GaraNo returns the values the caller passed in.
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e) {
			plBottom.Enabled = false;
			// Converts the 0-based selections back to 1-based numbers, so an unselected list
			// returns 0.
			IroNo = Sel1 + 1;
			GaraNo = Sel2 + 1;
			Close();
		}

		private void buttonUp1_Click(object sender, System.EventArgs e) {
			// Keeps the buttons disabled while the page is reread and redrawn.
			plBottom.Enabled = false;
			if(Page1 > 1){
				Page1--;
				IroRead(Page1);
				plIro.Refresh();
			}
			plBottom.Enabled = true;
		}

		private void buttonDw1_Click(object sender, System.EventArgs e) {
			plBottom.Enabled = false;
			// The last page is Kensu1 / Disp_Max rounded up. 22 items give (22 + 20) / 21 = 2
			// pages, 21 items give 1 page, and 0 items give 0 pages, so the button does nothing.
			if(Page1 < (Kensu1 + Disp_Max - 1) / Disp_Max){
				Page1++;
				IroRead(Page1);
				plIro.Refresh();
			}
			plBottom.Enabled = true;
		}

		private void buttonUp2_Click(object sender, System.EventArgs e) {
			plBottom.Enabled = false;
			if(Page2 > 1){
				Page2--;
				GaraRead(Page2);
				plGara.Refresh();
			}
			plBottom.Enabled = true;
		}

		private void buttonDw2_Click(object sender, System.EventArgs e) {
			plBottom.Enabled = false;
			if(Page2 < (Kensu2 + Disp_Max - 1) / Disp_Max){
				Page2++;
				GaraRead(Page2);
				plGara.Refresh();
			}
			plBottom.Enabled = true;
		}

		private void plIro_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			gIro = e.Graphics;
			Color MyColor;
			gIro.Clear(Color.White);
			Font f = new Font("Tahoma",iFont,FontStyle.Bold);
			string str;
			int cnt = 0;
			for(int i=0;i<Tate1;i++){
				for(int j=0;j<Yoko1;j++){
					// Turns the in-page cell index into an absolute index, so the selection is
					// highlighted only on the page that contains it.
					if(cnt + (Page1 - 1) * Disp_Max == Sel1){
						MyColor = Color.FromArgb(128,255,192);
					}else{
						MyColor = Color.FromArgb(255,255,192);
					}
					//四角を表示
					using(SolidBrush br = new SolidBrush(MyColor)) gIro.FillRectangle(br,iWidth1*j,i*iHeight1,iWidth1,iHeight1);
					//色名を表示
					MyColor = Color.FromArgb(0,0,0);
					str = Iro[cnt];
					using(SolidBrush br = new SolidBrush(MyColor)) gIro.DrawString(str,f,br,mx+iWidth1*j,my+i*iHeight1);
					//枠を表示
					MyColor = Color.FromArgb(0,0,0);
					using(Pen pen = new Pen(MyColor)) gIro.DrawRectangle(pen,iWidth1*j,i*iHeight1,iWidth1,iHeight1);
					cnt++;
				}
			}
			// The font is built from iFont on every paint, so a font change from frmIroGara_Resize
			// appears on the next repaint.
			f.Dispose();
		}

		private void plGara_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			gGara = e.Graphics;
			Color MyColor;
			gGara.Clear(Color.White);
			Font f = new Font("Tahoma",iFont,FontStyle.Bold);
			string str;
			int cnt = 0;
			for(int i=0;i<Tate2;i++){
				for(int j=0;j<Yoko2;j++){
					// Unselected Gara cells are filled white, while Iro cells use a tinted fill.
					if(cnt + (Page2 - 1) * Disp_Max == Sel2){
						MyColor = Color.FromArgb(128,255,192);
					}else{
						MyColor = Color.FromArgb(255,255,255);
					}
					//四角を表示
					using(SolidBrush br = new SolidBrush(MyColor)) gGara.FillRectangle(br,iWidth2*j,i*iHeight2,iWidth2,iHeight2);
					//柄名を表示
					MyColor = Color.FromArgb(0,0,0);
					str = Gara[cnt];
					using(SolidBrush br = new SolidBrush(MyColor)) gGara.DrawString(str,f,br,mx+iWidth2*j,my+i*iHeight2);
					//枠を表示
					MyColor = Color.FromArgb(0,0,0);
					using(Pen pen = new Pen(MyColor)) gGara.DrawRectangle(pen,iWidth2*j,i*iHeight2,iWidth2,iHeight2);
					cnt++;
				}
			}
			f.Dispose();
		}

		private void plIro_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			int X,Y;
			X = e.X;
			Y = e.Y;
			// With 39 by 32 pixel cells, a click at (50, 70) gives column 1 and row 2, so cnt is 2
			// * 3 + 1 = 7. On page 2 this selects absolute index 28.
			int iy = Y / iHeight1;
			int ix = X / iWidth1;
			// Rejects clicks in the leftover pixels past the last whole column or row, which the
			// integer cell sizes leave at the right and bottom edges.
			if(ix >= Yoko1 || iy >= Tate1){
				return;
			}
			int cnt = iy * Yoko1 + ix;
			// Blank cells past the last record cannot be selected.
			if(cnt + (Page1 - 1) * Disp_Max < Kensu1){
				Sel1 = cnt + (Page1 - 1) * Disp_Max;
				plIro.Refresh();
			}
		}

		private void plGara_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			int X,Y;
			X = e.X;
			Y = e.Y;
			int iy = Y / iHeight2;
			int ix = X / iWidth2;
			if(ix >= Yoko2 || iy >= Tate2){
				return;
			}
			int cnt = iy * Yoko2 + ix;
			// Same hit test as plIro_MouseDown, applied to the Gara grid and its total.
			if(cnt + (Page2 - 1) * Disp_Max < Kensu2){
				Sel2 = cnt + (Page2 - 1) * Disp_Max;
				plGara.Refresh();
			}
		}

		private void frmIroGara_Load(object sender, System.EventArgs e) {
			disp();
		}

		private void plIro_Resize(object sender, System.EventArgs e) {
			windowWidth = plIro.Width;
			windowHeight = plIro.Height;
			// The cell sizes are truncated. A 118 by 228 panel gives 118 / 3 = 39 by 228 / 7 = 32
			// pixels, and the paint and mouse handlers both depend on these values.
			iWidth1 = windowWidth / Yoko1;
			iHeight1 = windowHeight / Tate1;
		}

		private void plGara_Resize(object sender, System.EventArgs e) {
			// windowWidth and windowHeight are shared with plIro_Resize and hold only the size
			// from whichever panel resized last.
			windowWidth = plGara.Width;
			windowHeight = plGara.Height;
			iWidth2 = windowWidth / Yoko2;
			iHeight2 = windowHeight / Tate2;
		}

		private void frmIroGara_Resize(object sender, System.EventArgs e) {
			//フォントサイズの切換
			// A form height of 400 or more gives 400 / 80 = 5 and the larger font; 399 gives 4.
			if(this.Height / 80 > 4){
				// Only iFont changes here, and the panels pick it up when they next paint.
				iFont = 11;
			}else{
				iFont = 9;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing ) {
			// Only the container's components are disposed here. Fonts and brushes made while
			// painting are disposed in the paint handlers.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonDw2 = new System.Windows.Forms.Button();
			this.buttonDw1 = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonUp2 = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonUp1 = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plGara = new System.Windows.Forms.Panel();
			this.plIro = new System.Windows.Forms.Panel();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "確定";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonDw2);
			this.plBottom.Controls.Add(this.buttonDw1);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonUp2);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Controls.Add(this.buttonUp1);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonDw2
			// 
			this.buttonDw2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDw2.Location = new System.Drawing.Point(213, 3);
			this.buttonDw2.Name = "buttonDw2";
			this.buttonDw2.Size = new System.Drawing.Size(26, 32);
			this.buttonDw2.TabIndex = 5;
			this.buttonDw2.TabStop = false;
			this.buttonDw2.Text = "▼";
			this.buttonDw2.Click += new System.EventHandler(this.buttonDw2_Click);
			// 
			// buttonDw1
			// 
			this.buttonDw1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDw1.Location = new System.Drawing.Point(33, 3);
			this.buttonDw1.Name = "buttonDw1";
			this.buttonDw1.Size = new System.Drawing.Size(26, 32);
			this.buttonDw1.TabIndex = 3;
			this.buttonDw1.TabStop = false;
			this.buttonDw1.Text = "▼";
			this.buttonDw1.Click += new System.EventHandler(this.buttonDw1_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(123, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "確定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonUp2
			// 
			this.buttonUp2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonUp2.Location = new System.Drawing.Point(183, 3);
			this.buttonUp2.Name = "buttonUp2";
			this.buttonUp2.Size = new System.Drawing.Size(26, 32);
			this.buttonUp2.TabIndex = 4;
			this.buttonUp2.TabStop = false;
			this.buttonUp2.Text = "▲";
			this.buttonUp2.Click += new System.EventHandler(this.buttonUp2_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(63, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// buttonUp1
			// 
			this.buttonUp1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonUp1.Location = new System.Drawing.Point(3, 3);
			this.buttonUp1.Name = "buttonUp1";
			this.buttonUp1.Size = new System.Drawing.Size(26, 32);
			this.buttonUp1.TabIndex = 2;
			this.buttonUp1.TabStop = false;
			this.buttonUp1.Text = "▲";
			this.buttonUp1.Click += new System.EventHandler(this.buttonUp1_Click);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.plGara);
			this.plFill.Controls.Add(this.plIro);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			// 
			// plGara
			// 
			this.plGara.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plGara.Location = new System.Drawing.Point(118, 0);
			this.plGara.Name = "plGara";
			this.plGara.Size = new System.Drawing.Size(122, 228);
			this.plGara.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plGara_MouseDown);
			this.plGara.Resize += new System.EventHandler(this.plGara_Resize);
			this.plGara.Paint += new System.Windows.Forms.PaintEventHandler(this.plGara_Paint);
			// 
			// plIro
			// 
			this.plIro.Dock = System.Windows.Forms.DockStyle.Left;
			this.plIro.Location = new System.Drawing.Point(0, 0);
			this.plIro.Name = "plIro";
			this.plIro.Size = new System.Drawing.Size(118, 228);
			this.plIro.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plIro_MouseDown);
			this.plIro.Resize += new System.EventHandler(this.plIro_Resize);
			this.plIro.Paint += new System.Windows.Forms.PaintEventHandler(this.plIro_Paint);
			// 
			// frmIroGara
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmIroGara";
			this.Text = "色柄選択";
			this.Resize += new System.EventHandler(this.frmIroGara_Resize);
			this.Load += new System.EventHandler(this.frmIroGara_Load);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
