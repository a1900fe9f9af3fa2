/*
 * Lets the user pick one of sixteen routes kept in route.txt and mark it as the current route. The
 * constructor makes sure the file has every record and loads the names into Route1, then builds
 * the controls. Resizing the fill panel draws a two-column grid into an off-screen bitmap, which
 * Paint copies to the screen. Sel_P follows clicks and arrow keys, and Now_P marks the current
 * route with a star. The buttons write the selection into the file's first record or open the name
 * and maintenance forms.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace RouteSel
{
	public class frmRouteSel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to "Menu1" when the form closes.
		/// </summary>
		public string ProgID;

		/// <summary>
		/// offImg is the back buffer, vg draws into it, and g keeps the Graphics of the last Paint.
		/// </summary>
		private Image offImg;
		private Graphics vg,g;

		int windowWidth,windowHeight;
		/// <summary>
		/// iWidth is a sixth of the panel width, and a grid column is three of these wide.
		/// </summary>
		int iFont=9,iWidth,iHeight;
		/// <summary>
		/// Tate is the rows per column, so 16 routes fill two columns of 8.
		/// </summary>
		int Yoko=6,Tate=8,Route_Max=16;
		/// <summary>
		/// Zero-based route indexes; -1 means none.
		/// </summary>
		int Now_P=-1,Sel_P=-1;

		string Path;
		com.Route[] Route1;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonMtn;
		private System.Windows.Forms.Button buttonMei;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
	
		public frmRouteSel()
		{
			// Route1 and its names must be read before the panel's Resize runs vg_Paint, which
			// draws every NAME.
			init();
			disp();

			InitializeComponent();
		}
	
		public void init()
		{
			// Path names the directory that holds route.txt.
			com.IniLib oIniLib=new com.IniLib();

			Path=oIniLib.GetPath();

			this.RouteExists();

			oIniLib.NowRouteRead(Path);
			// RouteNo counts from 1, so route 1 becomes index 0.
			Now_P=oIniLib.RouteNo-1;
			Sel_P=Now_P;
			oIniLib=null;

			// Every slot gets empty strings, so vg_Paint can draw slots past the end of a short
			// file.
			Route1 = new com.Route[Route_Max];
			for(int i=0;i < Route_Max ;i++){
				Route1[i]=new com.Route();
				Route1[i].CODE="";
				Route1[i].NAME="";
			}
		}

		public void disp()
		{   
			this.RouteRead();
		}
		public void RouteExists()
		{
			// Each record is 19 bytes: a 2-byte code, a 15-byte name, then CR LF. Record 0 holds
			// the current route, and route k (zero-based) starts at (k+1)*19.
			FileInfo oFileInfo = new FileInfo(Path +"/route.txt");
			if ( !(oFileInfo.Exists) ){
				RouteMake();
				return;
			} else {
				// A complete file is 17 records, or 323 bytes, which gives 17 and skips the
				// append.
				int iCnt =(int)(oFileInfo.Length/19);
				if ( iCnt<=Route_Max ) {
					// Writes the records coded iCnt through 16.
					RouteAppend(iCnt);
				}
			}
		}
		public void RouteRead()
		{
			try {
				byte[] data = new byte[19];
				int i=0;

				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Open,FileAccess.Read,FileShare.Read);
				// Skips record 0, so Route1[0] is read from the record at byte 19.
				fileSh.Seek(19,SeekOrigin.Begin);            					//データ位置を移動
				while (fileSh.Read(data,0,19)!=0) {
					Route1[i].CODE=Encoding.UTF8.GetString(data,0,2);			//ルートＩＤ
					Route1[i].NAME=Encoding.UTF8.GetString(data,2,15);			//ルート名称
					i++;
					if ( i>=Route_Max ) {
						break;
					}
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[RouteRead]");
			}
		}
		public void RouteWrite()
		{
			try{
				byte[] data = new byte[19];
				string sBuffer;

				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Open,FileAccess.ReadWrite,FileShare.None);
				if ( Sel_P>=0 && Sel_P<Route_Max ) {
					// The name field of route Sel_P, for example byte 21 for Sel_P 0.
					fileSh.Seek(2+((Sel_P+1)*19),SeekOrigin.Begin);				//データ位置を移動
					sBuffer=Route1[Sel_P].NAME;		
					data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));		//ルート名称
					// Exactly 15 bytes are written, so the 19-byte stride of later records is
					// kept.
					fileSh.Write(data,0,15);
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[RouteWrite]");
			}
		}
		public void RouteDelete()
		{
			try{
				byte[] data = new byte[19];
				string sBuffer;

				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Open,FileAccess.ReadWrite,FileShare.None);
				if ( Sel_P>=0 && Sel_P<Route_Max ) {
					fileSh.Seek(2+((Sel_P+1)*19),SeekOrigin.Begin);						//データ位置を移動
					// Replaces the name with a fixed placeholder; the code is left as it is.
					sBuffer="空き";
					data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));				//ルート名称
					fileSh.Write(data,0,15);
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[RouteDelete]");
			 }
		}
		public void RouteMake()
		{
			try {
				byte[] data = new byte[19];
				string sBuffer;
				int i;
				// Create truncates any old file, then writes record 0 and routes 01 to 16.
				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Create,FileAccess.Write ,FileShare.None);
				sBuffer="01";
				data=Encoding.UTF8.GetBytes(sBuffer);								//ルートＩＤ
				fileSh.Write(data,0,2);
				sBuffer="ルート";
				data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));				//ルート名称
				fileSh.Write(data,0,15);
				fileSh.WriteByte(13);												//改行
				fileSh.WriteByte(10);

				for ( i=0 ; i<Route_Max ; i++ ) {
					sBuffer=(i+1).ToString("00");
					data=Encoding.UTF8.GetBytes(sBuffer);							//ルートＩＤ
					fileSh.Write(data, 0, 2);		
					sBuffer="ルート";
					data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));			//ルート名称
					fileSh.Write(data,0,15);
					fileSh.WriteByte(13);											//改行
					fileSh.WriteByte(10);
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[RouteMake]");
			}
		}

		public void RouteAppend(int Kensu)
		{
			try{
				byte[] data = new byte[19];
				string sBuffer;
				int i;
				// Append writes after the existing bytes, so the new records follow the last
				// complete one.
				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Append,FileAccess.Write ,FileShare.None);
				// The current-route record only when the file is empty.
				if ( Kensu==0 ) {
				sBuffer="01";
				data=Encoding.UTF8.GetBytes(sBuffer);								//ルートＩＤ
				fileSh.Write(data,0,2);
				sBuffer="ルート";
				data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));				//ルート名称
				fileSh.Write(data,0,15);
				fileSh.WriteByte(13);												//改行
				fileSh.WriteByte(10);
				}

				// Kensu records (header included) hold routes 01 to Kensu-1.
				for ( i=Math.Max(Kensu-1,0) ; i<Route_Max ; i++ ) {
					sBuffer=(i+1).ToString("00");
					data=Encoding.UTF8.GetBytes(sBuffer);							//ルートＩＤ
					fileSh.Write(data, 0, 2);		
					sBuffer="ルート";
					data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));			//ルート名称
					fileSh.Write(data,0,15);
					fileSh.WriteByte(13);											//改行
					fileSh.WriteByte(10);
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[RouteAppend]");
			}
		}

		public void NowRouteSet()
		{
			try{
				byte[] data = new byte[19];
				string sBuffer;

				FileStream fileSh=new FileStream(Path+"/route.txt",FileMode.Open,FileAccess.ReadWrite,FileShare.None);
				if ( Sel_P>=0 && Sel_P<Route_Max ) {
					fileSh.Seek(0,SeekOrigin.Begin);						//データ位置を移動
					// Record 0 gets the selected route's code, for example "05" for Sel_P 4, plus
					// its name.
					sBuffer=(Sel_P+1).ToString("00");		
					data=Encoding.UTF8.GetBytes(sBuffer);				//ルートＩＤ
					fileSh.Write(data,0,2);
					sBuffer=Route1[Sel_P].NAME;		
					data=Encoding.UTF8.GetBytes(sBuffer.PadRight(15,' '));		//ルート名称
					fileSh.Write(data,0,15);
				}
				fileSh.Close();
			}catch(Exception e){
				System.Windows.Forms.MessageBox.Show(e.Message,"エラー[NowRouteSet]");
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disables the bottom buttons until the handler returns.
			plBottom.Enabled=false;
			this.Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled=false;
			if ( Sel_P != -1 ) {
				DialogResult result=MessageBox.Show("選択のルートを設定しても。\r\nよろしいですか？　　　　","確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				// Only a Yes saves and closes; on No the form stays open and the buttons are
				// enabled again.
				if ( result==DialogResult.Yes ) { 
					Now_P=Sel_P;		//現在地表示
					NowRouteSet();		//設定

					this.Close();
				}
			}
			plBottom.Enabled=true;
		}

		private void buttonMei_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled=false;
			if ( Sel_P != -1 ) {
				string sRet;

				// The name form gets the selected Route and hands one back, which replaces the
				// slot before Ret is checked.
				RouteMei.frmRouteMei oFrmRouteMei=new RouteMei.frmRouteMei();

				oFrmRouteMei.Route1=Route1[Sel_P];
				oFrmRouteMei.disp();
				oFrmRouteMei.ShowDialog();
				Route1[Sel_P]=oFrmRouteMei.Route1;
				sRet=oFrmRouteMei.Ret;			
				oFrmRouteMei.Dispose();

				// Only an "ok" result writes the name, makes the route current and redraws.
				if ( sRet.Equals("ok") ) {
					RouteWrite();		//ファイル書き込み
					Now_P=Sel_P;		//現在地表示
					NowRouteSet();		//設定
					vg_Paint();
					plFill.Refresh();		//名称更新
				}
			}
			plBottom.Enabled=true;
		}

		private void buttonMtn_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled=false;
			// The selection is saved as current before the maintenance form opens.
			if ( Sel_P != -1 ) {
				Now_P=Sel_P;			//現在地表示
				NowRouteSet();			//設定

				RouteMtn.frmRouteMtn oFrmRouteMtn=new RouteMtn.frmRouteMtn();
				oFrmRouteMtn.disp();
				oFrmRouteMtn.ShowDialog();
				oFrmRouteMtn.Dispose();
			}
			plBottom.Enabled=true;
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;

			// Only copies the back buffer, so any change must go through vg_Paint first.
			g.DrawImage(offImg,0,0);	
		}

		//ーーー仮想画面部ーーー
		private void vg_Paint ()
		{
			int i,j;
			Color Co = new Color();

			vg.Clear(Color.White);

			Font fnt = new Font("Tahoma",iFont,FontStyle.Bold);

			for ( int k = 0 ; k<Route_Max ; k++ ) {
				// Column and row of slot k. For k = 10: column 1, row 2, drawn at x = 3*iWidth, y
				// = 2*iHeight.
				i=k/Tate;
				j=k-(i*Tate);
				if (k==Sel_P) {
					Co =Color.FromArgb(128,255,192);
				} else {
					Co =Color.FromArgb(255,255,255);
				}

				vg.FillRectangle(new SolidBrush(Co),i*(iWidth*3),j*iHeight,iWidth*3,iHeight);	//塗りつぶし

				//現在地表示
				if (k==Now_P) {
					// The star sits half a unit in from the cell edge, and the name starts one
					// unit in.
					vg.DrawString("☆",fnt,new SolidBrush(Color.Black),i*(iWidth*3)+iWidth/2,j*iHeight);
				}

				vg.DrawString(Route1[k].NAME,fnt,new SolidBrush(Color.Black),i*(iWidth*3)+iWidth,j*iHeight);			//名称
			
				vg.DrawRectangle(new Pen(Color.Black),i*(iWidth*3),j*iHeight,iWidth*3,iHeight);				//枠線
			}
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;
			iWidth = windowWidth/Yoko;
			iHeight= windowHeight/Tate;

			// The old bitmap and its Graphics are disposed before new ones are made at the new
			// panel size.
			if (offImg != null) offImg.Dispose();
			offImg = new Bitmap(windowWidth, windowHeight);
			if (vg != null) vg.Dispose();
			vg = Graphics.FromImage(offImg);

			vg_Paint ();
		}

		private void frmRouteSel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (offImg!=null) offImg.Dispose();
			if (vg!=null) vg.Dispose();
			if (g!=null) g.Dispose();

			// Leaves the next program ID for whoever reads ProgID.
			ProgID="Menu1";
		}

		private void frmRouteSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Up  ) {
				// With no selection (-1), Up does nothing and Down selects slot 0.
				if ( Sel_P > 0 ) {
					Sel_P = Sel_P-1;
					vg_Paint();
					plFill.Refresh();		//再描画
				}
			}

			if ( e.KeyCode == System.Windows.Forms.Keys.Down ) {
				if ( Sel_P < Route_Max-1 ) {
					Sel_P = Sel_P+1;
					vg_Paint();
					plFill.Refresh();		//再描画
				}
			}

			if ( e.KeyCode == System.Windows.Forms.Keys.Return ) {
				buttonOk_Click(sender,e);
			}
		}

		private void frmRouteSel_Resize(object sender, System.EventArgs e)
		{
			// Integer division: a height of 400 or more gives 11, so 268 gives 3 and stays at 9.
			// The new size shows on the next vg_Paint.
			if ( this.Height/80 > 4 ) {
				iFont=11;
			} else {
				iFont=9;
			}
		}

		private void plFill_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int i,j;
	
			// Inverts the layout of vg_Paint. With a 240x228 panel, iWidth is 40 and iHeight is
			// 28, so a click at (130,60) gives column 1, row 2, slot 10.
			j = e.Y/iHeight;
			i = e.X/(iWidth*3);

			int k=i*Tate+j;
			
			if ( k<Route_Max ) {
				Sel_P=k;
				vg_Paint();
				plFill.Refresh();		//再描画
			}
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The menu items use the same handlers as the buttons: back runs Cancel, and the submenu
		/// runs maintenance and name editing.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonMtn = new System.Windows.Forms.Button();
			this.buttonMei = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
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
			// frmRouteSel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmRouteSel";
			this.Text = "ルート選択";
			this.Resize += new System.EventHandler(this.frmRouteSel_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRouteSel_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRouteSel_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
