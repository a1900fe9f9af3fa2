/*
 * Lets the user pick one item in two steps: first a category from a paged grid in the left panel,
 * then an item from a paged grid in the right panel. The constructor runs init, which reads the
 * data path and settings through com.IniLib and counts the categories, and then disp, which loads
 * the first category page. Category records are read from bunrui.txt at fixed-length offsets. A
 * chosen category's record holds a list of four-digit item record numbers, and WashRead uses them
 * to seek into wash.txt for names and unit prices. Mouse clicks, the bottom buttons and the arrow
 * keys change Sel1, Sel2 and the page counters, reload the arrays and repaint. Picking an item
 * puts its record number in SBan and closes the form, and cancelling sets SBan to 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace BunruiSel
{
	/// <summary>
	/// BunruiSel の概要の説明です。
	/// </summary>
	public class BunruiSel
	{
		public BunruiSel()
		{
		}
	}
	
	public class frmBunruiSel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the Graphics of the most recent paint event, so it is only usable inside a Paint
		/// handler.
		/// </summary>
		Graphics g;
		/// <summary>
		/// Both resize handlers use these as scratch values before they compute the cell sizes.
		/// </summary>
		int windowWidth;
		int windowHeight;
        	
		/// <summary>
		/// The caller reads this after the form closes: 0 after cancel, otherwise a record number
		/// taken from Wrec.
		/// </summary>
		public int SBan;		//選択された品目番号
		string Path;			//データのパス
		int Ryoritu;			//料率
		int iWidth1;			//分類の横幅
		int iHeight1;			//分類の高さ
		int iWidth2;			//メニューの横幅
		int iHeight2;			//メニューの高さ
		int iFont = 9;			//フォントの大きさ
		string Mode = "B";		//現在のモード "B"…分類　"W"…メニュー
		int Tate1 = 6;			//分類の縦方向の数
		int Yoko1 = 1;			//分類の横方向の数
		int Disp_Max1;			//分類の画面に表示される数
		int Tate2 = 6;			//メニューの縦方向の数
		int Yoko2 = 1;			//メニューの横方向の数
		int Disp_Max2;			//メニューの画面に表示される数
		int Kensu1;			//分類の全件数
		int Kensu2;			//メニューの全件数
		int mx = 2;			//テキストの左マージン
		int my = 2;			//テキストの上マージン
		int Page1 = 1;			//分類の頁数
		int Page2 = 1;			//メニューの頁数
		/// <summary>
		/// Sel1 and Sel2 are absolute indexes across all pages, not cell positions on the current
		/// page; -1 means nothing is selected.
		/// </summary>
		int Sel1 = -1;			//分類の選択番号
		int Sel2 = -1;			//メニューの選択番号
		int StandNo;			//定番番号
		/// <summary>
		/// Wrec, Wash and Tanka are indexed by cell on the current item page, so each holds
		/// Disp_Max2 entries.
		/// </summary>
		int[] Wrec;	//メニューのレコード番号
		string[] Bunrui; //分類
		string[] Wash;   //メニュー
		int[] Tanka;        //単価


		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;      // 中止
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonDw2;
		private System.Windows.Forms.Button buttonDw1;
		private System.Windows.Forms.Button buttonUp2;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp1;
		private System.Windows.Forms.Panel plWash;
		private System.Windows.Forms.Panel plBunrui;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plTop;

		public frmBunruiSel()
		{
			// Windows フォーム デザイナ サポートに必要です。
		
			InitializeComponent();

			// init must come first, because it sets Path and allocates the arrays that disp fills.
			init();
			disp();
		}
/*****
分類、メニューの初期化
*****/		
		public void init(){
			// With 6 rows and 1 column, each page shows 6 cells.
			Disp_Max1 = Tate1 * Yoko1;	//分類の表示テーブル数
			Disp_Max2 = Tate2 * Yoko2;	//メニューの表示テーブル数
		
			//  IniLib クラスのインスタンスを作成
			com.IniLib ini = new com.IniLib();

			//データのパスを取得
			Path = ini.GetPath();

			//stand.txtを読む
			ini.NowStandRead(Path);
			StandNo = ini.StandNo ;

			//env.iniを読む
			ini.EnvRead(Path);
			Ryoritu = ini.Ryoritu;
			
			ini = null;
			
			Bunrui = new string[Disp_Max1];
			Wash = new string[Disp_Max2];
			Tanka = new int[Disp_Max2];
			Wrec = new int[Disp_Max2];
			
			com.FileLib flib = new com.FileLib();
			// Kensu1 bounds category paging, clicks and the Down key.
			Kensu1 = flib.BunruiCount(Path);		//分類の総数を求める
			flib = null;
			
		}

/*****
画面を描く
*****/	
		public void disp(){
			BunruiRead(Page1);	//分類のデータを読む
			WashRead(Sel1,Page2);	//メニューのデータを読む
		}

/*****
分類データを読み込む　Page…読み込む頁数
*****/
		public void BunruiRead (int Page) {
			int i=0;
			int len = com.MyLib.BunruiLen + 2;	//１レコードのバイト数
			byte[] b = new byte[len];

			//配列を初期化
			for (i=0;i<Disp_Max1;i++){
				Bunrui[i] = "";
			}			

			i=0;

			try{
				FileStream fs = new FileStream(Path + "/bunrui.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				// Page is 1-based, so Page 2 with 6 cells per page skips the first 6 records.
				fs.Seek((Page-1) * Disp_Max1 * len,SeekOrigin.Begin);	//読む位置を設定
				
				//ファイル終了まで読む
				while (true) {
					// A return of 0 marks end of file, so a short last page leaves its remaining
					// cells as empty strings.
					if (fs.Read(b, 0, len) == 0){
						break;
					}else{
						if (i >= Disp_Max1){
							break;
						}
						Bunrui[i++] = Encoding.UTF8.GetString(b, 2, 24);
					}
				}
				
				fs.Close();
			}catch (Exception ex) {
				// On failure the cells keep the empty strings set above.
				MessageBox.Show(ex.Message, "エラー[BunruiRead]");
			}			
			
		}

/*****
メニューデータを読み込む
分類番号 bu_p … メニューの分類番号　　Page…読み込む頁数
*****/	
		public void WashRead (int bu_p,int Page) {		
			int len = com.MyLib.BunruiLen + 2;	//分類１レコードのバイト数
			int len2 = com.MyLib.WashLen + 2;	//メニュー１レコードのバイト数
			byte[] b = new byte[len];
			string bunrui = "";
			int num,i;

			//配列を初期化
			for (i=0;i<Disp_Max2;i++){
				Wash[i] = "";
				Tanka[i] = 0;
			}
			
			if (bu_p == -1){
				return;		//分類が選ばれていない時は処理しない
			}			

			try{			//分類テーブルを探す
				FileStream fs = new FileStream(Path + "/bunrui.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				// bu_p is the absolute, zero-based category index, so the seek lands on record
				// bu_p.
				fs.Seek(bu_p * len,SeekOrigin.Begin);
				if (fs.Read(b, 0, len) != 0){
					bunrui = Encoding.UTF8.GetString(b, 26, 400);	//品目のレコード番号の並びをbunruiへ転送
				}

				fs.Close();
			}catch (Exception ex) {
				MessageBox.Show(ex.Message, "エラー[WashRead]");
			}
			
			//レコード数をカウント
			Kensu2 = 0;
			for (i=0; i<100 && i * 4 < bunrui.Length; i++){
				// The list holds up to 100 four-digit item record numbers (100 * 4 = 400
				// characters). The first 0 ends it, and an unread list counts none.
				num = int.Parse(bunrui.Substring(i * 4, 4));
				if (num == 0){
					break;
				}
				Kensu2++;
			}

			// An empty item count or a blank list leaves all cells blank and Kensu2 at 0.
			if (Kensu2 == 0 || bunrui.Trim().Equals("")){		//0件の時は処理しない
				return;
			}
			
			try{				//メニューファイルを探す
				FileStream fs2 = new FileStream(Path + "/wash.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				for (i=0;i<Disp_Max2;i++){
					// num is the position in the category's list; for example Page 2 with 6 cells
					// gives num 6 at i=0, which reads characters 24 to 27.
					num = (Page-1) * Disp_Max2 + i;
					if (num >= Kensu2){
						break;
					}
					int lRec = int.Parse(bunrui.Substring(num * 4, 4));
					// Wrec is not cleared along with Wash and Tanka, so cells past the list keep
					// earlier numbers; callers compare against Kensu2 before using them.
					Wrec[i] = lRec;
					// Record numbers in the list are 1-based, so record 1 starts at offset 0.
					fs2.Seek((lRec-1) * len2,SeekOrigin.Begin);
					if (fs2.Read(b, 0, len2) != 0){
						Wash[i] = Encoding.UTF8.GetString(b, 5, 24);  //HINMEIをwashへ転送
						Tanka[i] = int.Parse(Encoding.UTF8.GetString(b, 35, 7));     //TANKA1をtankaへ転送
					}
				}
				
				fs2.Close();
			}catch (Exception ex) {
				MessageBox.Show(ex.Message, "エラー[WashRead]");
			}
		}
		
/*****
メニューを描く
*****/
		private void plWash_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			
			string s1,s2;
			int len,i,j,k;
			Color c = default(Color);

			g.Clear(Color.White);

			//フォント設定
			Font f = new Font("Tahoma", iFont, FontStyle.Bold);

			//文字列の書式を設定
			StringFormat format = new StringFormat();
			// Far alignment makes the price end at the x position it is drawn at.
			format.Alignment = StringAlignment.Far;

			k = 0;
			for (i = 0; i < Tate2; i++){
				for (j = 0; j < Yoko2; j++){
					// Converts cell k to an absolute index to compare with Sel2; the highlight
					// shows only while Mode is "W".
					if ((k + (Page2-1)*Disp_Max2) == Sel2 && Mode=="W"){//選択されたメニューの表示
						c = Color.FromArgb(128, 255, 192);
					}else{//選択されていないメニューの表示
						c = Color.FromArgb(255, 255, 255);
					}
					g.FillRectangle(new SolidBrush(c), iWidth2 * j, i * iHeight2, iWidth2, iHeight2);
								
					c = Color.FromArgb(0, 0, 0);
					s1 = Wash[k].Trim();
					len = s1.Length;
					// Names longer than 8 characters are cut to their first 8.
					if (len > 8){
						s2 = s1.Substring(0,8);

					}else{
						s2 = s1;
					}
					g.DrawString(s2,f,new SolidBrush(c),mx+iWidth2 * j,my+i * iHeight2);
					
					//tankaの表示
					if (Tanka[k] != 0){
						// The price is drawn right-aligned at three quarters of the cell width in
						// the lower half; a price of 0 (which blank cells have) is not drawn, and
						// 1500 prints as "1,500".
						g.DrawString(Tanka[k].ToString("#,###,###"), f, new SolidBrush(Color.Black), iWidth2 * j + iWidth2 * 3 / 4, my + i * iHeight2 + iHeight2 / 2,format);
					}

					c = Color.FromArgb(0, 0, 0);
					g.DrawRectangle(new Pen(c),iWidth2 * j, i * iHeight2, iWidth2, iHeight2);
					k++;				

				}
			}
	
		}

/*****
分類を描く
*****/	
		private void plBunrui_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;

			string s1,s2,s3;
			int len,i,j,k;
			Color c = default(Color);

			g.Clear(Color.White);

			//フォント設定
			Font f = new Font("Tahoma", iFont, FontStyle.Bold);
			
			k = 0;
			for (i = 0; i < Tate1; i++){
				for (j = 0; j < Yoko1; j++){
					if ((k + (Page1-1)*Disp_Max1) == Sel1 && Mode=="B"){	//選択された分類の表示
						c = Color.FromArgb(128, 255, 192);
					}else{
						c = Color.FromArgb(255, 255, 192);  //選択されていない分類の表示
					}
					g.FillRectangle(new SolidBrush(c), iWidth1 * j, i * iHeight1, iWidth1, iHeight1);
					c = Color.FromArgb(0, 0, 0);
					s1 = Bunrui[k].Trim();
					len = s1.Length;
					// Long names go on two lines: a 6-character name is drawn as 4 characters,
					// then 2 on the half-height line.
					if (len > 4){
						s2 = s1.Substring(0,4);
						s3 = s1.Substring(4);
					}else{
						s2 = s1;
						s3 = "";
					}
					g.DrawString(s2,f,new SolidBrush(c),mx+iWidth1 * j,my+i * iHeight1);
					g.DrawString(s3,f,new SolidBrush(c),mx+iWidth1 * j,my+i * iHeight1 + iHeight1 / 2);
					c = Color.FromArgb(0, 0, 0);
					g.DrawRectangle(new Pen(c),iWidth1 * j, i * iHeight1, iWidth1, iHeight1);
					k++;
				}
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the buttons stops further clicks while the form closes.
			plBottom.Enabled = false;
			SBan = 0;
			Close();	//終了する
		}

/*****
分類の前頁へボタン
*****/	
		private void buttonUp1_Click(object sender, System.EventArgs e)
		{
			// The buttons stay disabled while the page reloads and repaints.
			plBottom.Enabled = false;
			if (Page1 > 1) {
				Page1--;
				BunruiRead(Page1);
				plBunrui.Refresh();
			}
			plBottom.Enabled = true;
		}

/*****
分類の次頁へボタン
*****/	
		private void buttonDw1_Click(object sender, System.EventArgs e)
		{			
			plBottom.Enabled = false;
			// Rounds up to the page count, so 13 categories with 6 per page give (13+5)/6 = 3
			// pages.
			if (Page1 < (Kensu1 + (Disp_Max1 -1)) / Disp_Max1) {
				Page1++;
				BunruiRead(Page1);
				plBunrui.Refresh();
			}
			plBottom.Enabled = true;
		}

/*****
メニューの前頁へボタン
*****/	
		private void buttonUp2_Click(object sender, System.EventArgs e)
		{			
			plBottom.Enabled = false;
			if (Page2 > 1) {
				Page2--;
				// Items are reloaded for the currently selected category.
				WashRead(Sel1, Page2);
				plWash.Refresh();
			}
			plBottom.Enabled = true;
		}
/*****
メニューの次頁へボタン
*****/	
		private void buttonDw2_Click(object sender, System.EventArgs e)
		{			
			plBottom.Enabled = false;
			// Same ceiling division as the category pages, using the item count of the current
			// category.
			if (Page2 < (Kensu2 + (Disp_Max2 - 1)) / Disp_Max2) {
				Page2++;
				WashRead(Sel1, Page2);
				plWash.Refresh();
			}
			plBottom.Enabled = true;
		}

/*****
分類クリック時の処理
*****/	
		private void plBunrui_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x,y;
			int row,col,num;
			
			x = e.X;
			y = e.Y;
			// Integer division maps pixels to a cell; for example a 188-pixel panel gives a cell
			// height of 31, so y=70 falls in row 2.
			row = y / iHeight1;
			col = x / iWidth1;
			num = row * Yoko1 + col;
			
			// Clicks below the last full row or on cells past the last category are ignored.
			if (row < Tate1 && ((num + (Page1-1)*Disp_Max1) < Kensu1)) {
				Sel1 = num + (Page1-1)*Disp_Max1;
				// A new category resets the item selection and goes back to the first item page.
				Sel2 = -1;
				Page2 = 1;
				WashRead(Sel1, Page2);
				
				Mode = "B";
				plBunrui.Refresh();
				plWash.Refresh();
			}
			
		}
		
/*****
メニューがクリック・・・MouseDown→指定されたメニューを反転表示（Wrec[num] の確定は MouseUp）
*****/		
		private void plWash_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x,y;
			int row,col,num;

			x = e.X;
			y = e.Y;
			row = y / iHeight2;
			col = x / iWidth2;
			num = row * Yoko2 + col;

			// Rejects clicks on cells outside the grid or past the end of the category's item
			// list.
			if (num >= 0 && num < Disp_Max2 && ((num + (Page2-1)*Disp_Max2) < Kensu2)) {
				Sel2 = num + (Page2-1)*Disp_Max2;
				// Only cells with a nonzero record number highlight; the choice is committed on
				// MouseUp.
				if (Wrec[num] > 0) {
					Mode = "W";
					plWash.Refresh();
				}
			}				
		}
		
		/// <summary>
		/// Recomputes the cell from the release point, so releasing over another valid cell selects
		/// that cell instead.
		/// </summary>
		private void plWash_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x,y;
			int row,col,num;
			x = e.X;
			y = e.Y;
			row = y / iHeight2;
			col = x / iWidth2;
			num = row * Yoko2 + col;
			if (num >= 0 && num < Disp_Max2 && ((num + (Page2-1)*Disp_Max2) < Kensu2)) {
				Sel2 = num + (Page2-1)*Disp_Max2;
				if (Wrec[num] > 0) {
					plWash.Refresh();
					SBan = Wrec[num];
					Close();
				}
			}
		}


/*****
分類のサイズ変更
*****/		
		private void plBunrui_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plBunrui.Width;
			windowHeight = plBunrui.Height;
			// Integer division can leave a strip of pixels at the right or bottom that belongs to
			// no cell; clicks there fail the range checks.
			iWidth1 = windowWidth / Yoko1;
			iHeight1 = windowHeight / Tate1;
		}
		
/*****
メニューのサイズ変更
*****/
		private void plWash_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plWash.Width;
			windowHeight = plWash.Height;
			iWidth2 = windowWidth / Yoko2;
			iHeight2 = windowHeight / Tate2;
		}
		
/*****
キー押した時
*****/		
		private void frmBunruiSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int selpos;
			//上矢印キー
			if (e.KeyCode == Keys.Up) {
				switch (Mode) {
					case "B":					 //分類
						if (Sel1 > 0) {
							Sel1 = Sel1 - 1;
							// The page is recomputed from the absolute index, so moving from 6 up
							// to 5 with 6 per page goes back to page 1.
							Page1 = Sel1 / Disp_Max1 + 1;
							BunruiRead(Page1);
							plBunrui.Refresh();
						}
						break;
					case "W":					 //メニュー
						if (Sel2 > 0) {
							Sel2 = Sel2 - 1;
							Page2 = Sel2 / Disp_Max2 + 1;
							WashRead(Sel1, Page2);
							plWash.Refresh();
						}
						break;
					default:
						break;
				}
			}
			
			//下矢印キー
			if (e.KeyCode == Keys.Down) {
				switch (Mode) {
					case "B":					 //分類
						// Kensu1 - 1 is the last category index.
						if (Sel1 < Kensu1 - 1) {
							Sel1 = Sel1 + 1;
							Page1 = Sel1 / Disp_Max1 + 1;
							BunruiRead(Page1);
							plBunrui.Refresh();
						}
						break;
					case "W":					 //メニュー
						if (Sel2 < Kensu2 - 1) {
							Sel2 = Sel2 + 1;
							Page2 = Sel2 / Disp_Max2 + 1;
							WashRead(Sel1, Page2);
							plWash.Refresh();
						}
						break;
					default:
						break;
				}
			}

			//左矢印キー
			if (e.KeyCode == Keys.Left && Mode == "W") {
				Mode = "B";
				plBunrui.Refresh();
			}		

			//右矢印キー
			if (e.KeyCode == Keys.Right && Mode == "B") {
				Mode = "W";
				plBunrui.Refresh();
				// Sel2 goes to the first item of the page shown only if the category has items.
				// Otherwise it stays -1 and Enter does nothing.
				if (Kensu2 > 0) {
					Sel2 = (Page2-1) * Disp_Max2;
				}
				plWash.Refresh();
			}

			//エンターキー		
			if (e.KeyCode == Keys.Enter) {
				switch (Mode) {
					case "W":					 //メニュー
						if (Sel2 >= 0 && Sel2 < Kensu2) {
							// Converts the absolute index to a cell on the current page; for
							// example Sel2=8 on page 2 with 6 per page gives cell 2.
							selpos = Sel2 - (Page2-1) * Disp_Max2;
							if (Wrec[selpos] > 0) {
								plWash.Refresh();
								SBan = Wrec[selpos];
								Close();
							}
						}
						break;
					default:
						break;
				}
			}
		}
/*****
キーを離した時
*****/	
		private void frmBunruiSel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs after every key release. In "B" mode it reloads the items for Sel1, so
			// arrow-key moves refresh the item panel. Right has already switched Mode to "W" in
			// KeyDown, so its item selection survives the release, while Left resets it here.
			switch (Mode) {
				case "B":					 //分類
					if (Sel1 >= 0 && Sel1 < Kensu1) {
						Sel2 = -1;
						Page2 = 1;				
						WashRead(Sel1, Page2);
						plWash.Refresh();
					}
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on explicit disposal, then lets the base form
			// clean up.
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonDw2 = new System.Windows.Forms.Button();
			this.buttonDw1 = new System.Windows.Forms.Button();
			this.buttonUp2 = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonUp1 = new System.Windows.Forms.Button();
			this.plWash = new System.Windows.Forms.Panel();
			this.plBunrui = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.plTop = new System.Windows.Forms.Panel();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.buttonDw2,
																				   this.buttonDw1,
																				   this.buttonUp2,
																				   this.buttonCan,
																				   this.buttonUp1});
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
			this.buttonCan.Location = new System.Drawing.Point(94, 3);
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
			// plWash
			// 
			this.plWash.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plWash.Location = new System.Drawing.Point(58, 0);
			this.plWash.Name = "plWash";
			this.plWash.Size = new System.Drawing.Size(182, 188);
			this.plWash.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plWash_MouseDown);
			this.plWash.Resize += new System.EventHandler(this.plWash_Resize);
			this.plWash.Paint += new System.Windows.Forms.PaintEventHandler(this.plWash_Paint);
			this.plWash.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plWash_MouseUp);
			// 
			// plBunrui
			// 
			this.plBunrui.Dock = System.Windows.Forms.DockStyle.Left;
			this.plBunrui.Location = new System.Drawing.Point(0, 0);
			this.plBunrui.Name = "plBunrui";
			this.plBunrui.Size = new System.Drawing.Size(58, 188);
			this.plBunrui.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plBunrui_MouseDown);
			this.plBunrui.Resize += new System.EventHandler(this.plBunrui_Resize);
			this.plBunrui.Paint += new System.Windows.Forms.PaintEventHandler(this.plBunrui_Paint);
			// 
			// plFill
			// 
			this.plFill.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.plWash,
																				 this.plBunrui});
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			// 
			// plTop
			// 
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// frmBunruiSel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmBunruiSel";
			this.Text = "分類選択";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmBunruiSel_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBunruiSel_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
