/*
 * Shows one route as a window of five customer slots centred on the current stop, and lets the
 * user move along it, search for or insert customers and open task forms for the selected one. The
 * route file keeps the saved position in its first 6-byte record and one customer number in each
 * later record; each number picks a fixed-length record in client.txt. A move sets Sel_P,
 * RouteRead refills Client1 and Pos, and plFill.Refresh lets plFill_Paint draw those slots.
 * RouteSave writes Sel_P back before the task forms open, and a msg file per customer decides the
 * message button label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using com;

namespace ClientSel
{
	public partial class frmClientSel : System.Windows.Forms.Form
	{
		#region コードが自動的に生成されます
		
		/// <summary>
		/// Font size for plFill_Paint; frmClientSel_Resize switches it between 9 and 11, and the
		/// new size only shows on the next paint.
		/// </summary>
		private int iFont = 9;

		/// <summary>
		/// Public so its value can be read once the form has closed; frmClientSel_Closing sets it.
		/// </summary>
		public string ProgID;
		/// <summary>
		/// Holds the Graphics of the current paint event, so it is only valid inside plFill_Paint.
		/// </summary>
		private Graphics g;
		private int windowWidth;
		private int windowHeight;
		private int iWidth;
		private int iHeight;
		public string Path;
		/// <summary>
		/// plFill is split into Yoko columns and Tate rows; plFill_Resize derives iWidth and
		/// iHeight from them, and the badges sit in columns 3 to 5.
		/// </summary>
		private int Yoko = 6;
		private int Tate = 8;
		/// <summary>
		/// Number of customer records in the route, counted in init and raised by RouteInsert;
		/// route positions run from 1 to this value.
		/// </summary>
		public int Route_Kensu;	
		/// <summary>
		/// Route position shown in slot 0, set by RouteRead as Sel_P - Now_Sel; near the start of
		/// the route it is zero or negative, for example -1 when Sel_P is 1.
		/// </summary>
		private int Start_P;
		/// <summary>
		/// Current route position, 1-based; it is 0 when the route is empty.
		/// </summary>
		private int Sel_P;
		private int RouteNo;
		/// <summary>
		/// Slot index of the selected customer; with Now_Sel 2 and List_Max 5 the window shows two
		/// stops before and two after it.
		/// </summary>
		private int Now_Sel = 2;
		private int List_Max = 5;
		/// <summary>
		/// Client1 and Pos are indexed by slot; Pos holds the client.txt record number for the
		/// slot, and 0 marks a slot beyond either end of the route.
		/// </summary>
		private Client[] Client1;
		private int[] Pos;
		/// <summary>
		/// Today as yyyyMMdd, compared with each customer's LAST field to show the visit badge.
		/// </summary>
		private string Today;

		/// <summary>
		/// init must run after InitializeComponent because it sets buttonMsg and notification1.
		/// </summary>
		public frmClientSel()
		{
			InitializeComponent();
		
			//InitializeComponent()呼び出しの後に初期化処理を追加します。
			init();
		}
	
        #endregion

		/// <summary>
		/// Loads settings, allocates the slots, reads the saved position and fills the first
		/// window; the order matters because RouteNow and RouteRead use Path, RouteNo and
		/// Route_Kensu set here.
		/// </summary>
		public void init()
		{
			//Local
			IniLib   cIni;
			int i;

			//IniFile
			cIni = new IniLib() ;

			Path = cIni.GetPath() ;

            cIni.NowRouteRead(Path);
            RouteNo = cIni.RouteNo;

			cIni.EnvRead(Path);

			// The message button only appears when the Dengon setting is 1; everywhere else only
			// its label changes.
			if (cIni.Dengon == 1){
				buttonMsg.Visible = true;
			}else{
				buttonMsg.Visible = false;
			}

			cIni = null;

			// The arrays are created once and reused; RouteRead only overwrites slot contents.
			Client1 = new Client[List_Max];
			Pos = new int[List_Max];
			for (i = 0; i < List_Max; i++){
				Client1[i] = new Client();
				Pos[i] = 0;
			}

			//初期処理
			FileLib wLib = new FileLib();
			// Route_Kensu must be set before RouteNow and RouteRead, which both return early when
			// it is 0.
			Route_Kensu = wLib.RouteCount(Path, RouteNo);
			wLib = null;

			Sel_P = RouteNow();

			RouteRead();

			// The label reads 伝言 only when a msg file exists for the selected customer; this check
			// follows every RouteRead in the form.
			if(MsgExists(Client1[Now_Sel].KBAN)){
				buttonMsg.Text = "伝言";
			}else{
				buttonMsg.Text = "";
			}

			notification1.Visible = false;

			// Only plFill_Paint reads Today, and painting comes after init, so setting it after
			// the first RouteRead is enough.
			Today = System.DateTime.Now.ToString("yyyyMMdd");		//現在日付・時刻

		}

		//-------------------------------------------------------------//
		//機能	：現在のルート位置を求める
		//-------------------------------------------------------------//
		//返値	：現在のルート位置
		public int RouteNow()
		{
			// Reads the saved position from the first line of the route file; an empty route, a
			// missing file or a line that is not a number gives 0, the last two after an error
			// message.
			int Now_P = 0;

			if (Route_Kensu == 0){
				return  Now_P;
			}

			try{

				//Local
				String Buff;	
				FileStream fl1;	
				StreamReader sr1;

				//ルートファイル
				fl1 = new FileStream(Path + "/route" + RouteNo + ".txt",
							FileMode.Open, FileAccess.Read, FileShare.Read) ;
				sr1 = new StreamReader(fl1); 
				//ファイルの先頭から
				fl1.Seek(0, SeekOrigin.Begin) ;
				Buff = sr1.ReadLine();
				if (Buff != null){
					Now_P = int.Parse(Buff);
				}

				sr1.Close();
			}catch( Exception ex ){
				//エラー
				System.Windows.Forms.MessageBox.Show( ex.Message, "エラー[RouteNow]" );
			}

			return  Now_P;

		}

		//-------------------------------------------------------------//
		//機能	：ルートファイルの読み込み
		//-------------------------------------------------------------//
		public void RouteRead()
		{
			// Declared outside the try so the catch can close whichever stream was opened.
			FileStream fl1 = null, fl2 = null;
			try{

				//Local
				int i;
				// Sized for one client record; the route reads reuse its first 6 bytes.
				byte[] Buff = new byte[MyLib.ClientLen + 2];
				String Buff4;	//バッファ
				int Buff1;		//バッファ
				String K, N, T, J1, J2, Kaiin, L, R, Z, S, Nyukin, H;
	
				// Clears every slot first, so slots past the end of the route, which the loop
				// below never reaches, stay empty.
				for(i = 0; i < List_Max; i++){
					Pos[i] = 0;
					Client1[i].KBAN = "";
					Client1[i].NAME  = "";
					Client1[i].TEL = "";
					Client1[i].JUSYO1 = "";
					Client1[i].JUSYO2 = "";
					Client1[i].KAIIN = "0";
					Client1[i].LAST = "00000000";
					Client1[i].R_POINT = "00000000";
					Client1[i].S_ZENKAI = "00000000";
					Client1[i].S_URIAGE = "00000000";
					Client1[i].S_NYUKIN = "00000000";
					Client1[i].HFLG = "0";
				}

				// An empty route leaves all slots blank.
				if (Route_Kensu == 0){
					return;
				}
	
				//ルートファイル
				fl1 = new FileStream(Path + "/route" + RouteNo + ".txt",
							FileMode.Open, FileAccess.Read, FileShare.Read) ;
				//顧客情報
				fl2 = new FileStream(Path + "/client.txt",
							FileMode.Open, FileAccess.Read, FileShare.Read) ;

				// Example: Sel_P 1 gives Start_P -1, so the loop below blanks slots 0 and 1 and
				// leaves Buff1 1 and i 2, putting route entry 1 in the selected slot.
				Start_P = Sel_P - Now_Sel;
				Buff1 = Start_P;

				i = 0;
				while (Buff1 <= 0){
					Pos[i] = 0;
					Client1[i].KBAN = "";
					Client1[i].NAME  = "";
					Client1[i].TEL = "";
					Client1[i].JUSYO1 = "";
					Client1[i].KAIIN = "0";
					Client1[i].LAST = "00000000";
					Client1[i].R_POINT = "00000000";
					Client1[i].S_ZENKAI = "00000000";
					Client1[i].S_URIAGE = "00000000";
					Client1[i].S_NYUKIN = "00000000";
					Client1[i].HFLG = "0";
					i++;
					Buff1++;
					if (i > List_Max - 1){
						break;
					}
				}

				// Record n starts at n*6 because record 0 is the position header.
				fl1.Seek(Buff1 * 6, SeekOrigin.Begin);
				// Each pass reads one route record, parses its first 4 characters as a client
				// record number and fills slot i; it stops after slot List_Max-1 or at end of
				// file.
				while(fl1.Read(Buff, 0, 6) != 0){
					Buff4 = System.Text.Encoding.UTF8.GetString(Buff, 0, 4);
					// From here Buff1 holds the client record number, not the route position; slot
					// i still stands for route position Start_P+i.
					Buff1 = int.Parse(Buff4.Substring(0, 4));
					K = "";
					N  = "";
					T  = "";
					J1 = "";
					J2 = "";
					Kaiin = "0";
					L  = "00000000";
					R  = "00000000";
					Z  = "00000000";
					S  = "00000000";
					Nyukin = "00000000";
					H  = "0";
					if (Buff1 > 0){
						// Client records are 1-based and ClientLen+2 bytes long, so record 3
						// starts at 2*(ClientLen+2).
						fl2.Seek((Buff1 - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin) ;
						if (fl2.Read(Buff, 0, MyLib.ClientLen + 2) != 0){
							// Fields are cut at fixed byte offsets and decoded as UTF-8 with their
							// padding kept; plFill_Paint trims the number and the amounts before
							// using them.
							K = System.Text.Encoding.UTF8.GetString(Buff, 0, 4);
							N  = System.Text.Encoding.UTF8.GetString(Buff, 4, 45);
							T  = System.Text.Encoding.UTF8.GetString(Buff, 72, 20);
							J1 = System.Text.Encoding.UTF8.GetString(Buff, 99, 45);
							J2 = System.Text.Encoding.UTF8.GetString(Buff, 144, 45);
							Kaiin = System.Text.Encoding.UTF8.GetString(Buff, 189, 1);
							L  = System.Text.Encoding.UTF8.GetString(Buff, 206, 8);
							R  = System.Text.Encoding.UTF8.GetString(Buff, 218, 8);
							Z  = System.Text.Encoding.UTF8.GetString(Buff, 234, 8);
							S  = System.Text.Encoding.UTF8.GetString(Buff, 242, 8);
							Nyukin = System.Text.Encoding.UTF8.GetString(Buff, 250, 8);
							H  = System.Text.Encoding.UTF8.GetString(Buff, 282, 1);
						}
					}
					// A record number of 0 leaves Pos 0 and the default fields, so taps on that
					// slot are ignored; a number past the end of client.txt keeps the number with
					// blank fields.
					Pos[i] = Buff1;
					Client1[i].KBAN = K;
					Client1[i].NAME  = N;
					Client1[i].TEL = T;
					Client1[i].JUSYO1 = J1;
					Client1[i].JUSYO2 = J2;
					Client1[i].KAIIN = Kaiin;
					Client1[i].LAST = L;
					Client1[i].R_POINT = R;
					Client1[i].S_ZENKAI = Z;
					Client1[i].S_URIAGE = S;
					Client1[i].S_NYUKIN = Nyukin;
					Client1[i].HFLG = H;
					i++;
					Buff1++;
					if (i > List_Max - 1){
						break;
					}
				}

				fl1.Close();
				fl2.Close();	
				
			}catch( Exception ex ){
				if (fl1 != null) fl1.Close();
				if (fl2 != null) fl2.Close();
				//エラー
				System.Windows.Forms.MessageBox.Show( ex.Message, "エラー[RouteRead]" );

			}
		}

		//-------------------------------------------------------------//
		//機能	：ルートファイルの検索
		//-------------------------------------------------------------//
		//返値	：ルート位置（見つからない場合は0）
		public int RouteSearch(String KBan)
		{
			// Returns the 1-based route position whose line equals KBan exactly, or 0 when it is
			// absent, the route is empty or reading fails.
			int Pos = 0;
			String Buff;	//バッファ
			int i;
			FileStream fl1;	
			StreamReader sr1;

			try{
				if (Route_Kensu == 0){
					return  Pos;
				}

				fl1 = new FileStream(Path + "/route" + RouteNo + ".txt",
							FileMode.Open, FileAccess.Read, FileShare.Read) ;
				sr1 = new StreamReader(fl1); 
				i = 1;
				// Starts at record 1 to skip the header; i counts lines from there, so it equals
				// the record index as long as each record is one line.
				fl1.Seek(i * 6, SeekOrigin.Begin);
				while ((Buff = sr1.ReadLine()) != null){
					if(Buff.Equals(KBan)){
						//見つかった
						Pos = i;
						break;
					}

					i++;
				}

				sr1.Close();
				fl1.Close();

			}catch( Exception ex ){
				//エラー
				System.Windows.Forms.MessageBox.Show( ex.Message, "エラー[RouteSearch]" );
			}

			return Pos;
		}
		//-------------------------------------------------------------//
		//機能	：ルートファイルの更新
		//-------------------------------------------------------------//
		public void RouteSave()
		{
			// Overwrites only the header record with Sel_P as four digits and a line end; for
			// example Sel_P 7 writes 0007. The customer records stay as they are.
			try{
				//Local
				String Buff;	
				FileStream fl1;	
				StreamWriter sr1;

				fl1 = new FileStream(Path + "/route" + RouteNo + ".txt",
						FileMode.Open, FileAccess.ReadWrite, FileShare.Read) ;
				sr1 = new StreamWriter(fl1 ); 
				
				fl1.Seek(0, SeekOrigin.Begin);
				Buff = Sel_P.ToString("0000");
				sr1.WriteLine(Buff);

				sr1.Close();
				fl1.Close();

			}catch( Exception ex ){
				//エラー
				System.Windows.Forms.MessageBox.Show( ex.Message, "エラー[RouteSave]" );
			}

		}
		//-------------------------------------------------------------//
		//機能	：ルートファイルの挿入
		//-------------------------------------------------------------//
		public void RouteInsert(String KBan)
		{
			// Inserts KBan at route position Sel_P and moves that entry and all later ones one
			// record on, so the new customer becomes the selected stop without changing Sel_P.
			int i;

			// An empty route has Sel_P 0; inserting there must use record 1, not the header.
			if (Sel_P == 0){
				Sel_P = 1;
			}

			try{
				//Local
				byte[] Buff = new byte[6];	
				FileStream fl1;	

				//ルートファイル
				fl1 = new FileStream(Path + "/route" + RouteNo + ".txt", FileMode.Open, FileAccess.ReadWrite, FileShare.Read) ;
				// Copies run from the last record backwards so no record is overwritten before it
				// is moved; with Route_Kensu 3 and Sel_P 2, record 3 goes to 4, then record 2 to
				// 3.
				for (i = Route_Kensu; i >= Sel_P; i--){
					fl1.Seek(i * 6, SeekOrigin.Begin);
					fl1.Read(Buff, 0, 6);
					fl1.Seek((i + 1) * 6, SeekOrigin.Begin);
					fl1.Write(Buff, 0, Buff.Length);
				}
				fl1.Seek(Sel_P * 6, SeekOrigin.Begin);
				// Only the bytes of KBan are written; the rest of the 6-byte record keeps the
				// bytes already at that place in the file.
				Buff = System.Text.Encoding.UTF8.GetBytes(KBan);
				fl1.Write(Buff, 0, Buff.Length);
				fl1.Close();

				// The count only rises after the writes succeed; on an exception it stays as it
				// was.
				Route_Kensu++;

			}catch( Exception ex ){
				//エラー
				System.Windows.Forms.MessageBox.Show( ex.Message, "エラー[RouteInsert]" );

			}
		}

		/// <summary>
		/// The existence of msg&lt;KBAN&gt;.txt under Path alone decides whether a customer has a
		/// message.
		/// </summary>
		public bool MsgExists(String KBAN)
		{
			System.IO.FileInfo fi;
			
			fi = new System.IO.FileInfo(Path + "/msg" + KBAN + ".txt");
		
			return fi.Exists;
		}

		/// <summary>
		/// Returns the whole message file as UTF-8 text, or an empty string if it can't be read.
		/// </summary>
		public String MsgRead(String KBAN)
		{
			System.IO.StreamReader fl;
			string s = "";

			try{
				fl = new StreamReader(Path + "/msg" + KBAN + ".txt", System.Text.Encoding.UTF8);
				s = fl.ReadToEnd();
				fl.Close();
			}catch{
			}

			return s;
		}

		/// <summary>
		/// Disabling plTop first stops further top-bar clicks while the form closes.
		/// </summary>
		private void buttonExit_Click(object sender, System.EventArgs e)
		{
			plTop.Enabled = false;
			Close();
		}

		/// <summary>
		/// Draws the Tate rows from the slots: one row for each earlier stop, a block for the
		/// selected customer, then the later stops in the bottom rows. With Tate 8 and List_Max 5
		/// the block is 8-4 = 4 rows high, so slots 3 and 4 land on rows 6 and 7.
		/// </summary>
		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;

			g.Clear(Color.White);
					
			Font f = new Font("Tahoma", iFont, FontStyle.Bold);
			Font f2 = new Font("Tahoma", iFont, FontStyle.Strikeout);

			String wStr;
			int Sai;

			// Each earlier slot shows the name in the upper half of its row, the number in the
			// lower half, and its badges in columns 3 to 5.
			for (int i = 0; i < Now_Sel; i++){
				g.FillRectangle(new SolidBrush(Color.White), 0, i * iHeight, iWidth * Yoko, iHeight);
				wStr = Client1[i].NAME;
				// Customers with KAIIN 9 are struck through; plBottom is disabled for them further
				// down.
				if(Client1[i].KAIIN == "9"){
					g.DrawString(wStr, f2, new SolidBrush(Color.Black),
							10, i * iHeight );  //x位置  y位置
				}else{
					g.DrawString(wStr, f, new SolidBrush(Color.Black),
							10, i * iHeight );  //x位置  y位置
				}
				wStr = Client1[i].KBAN;
				if (!wStr.Trim().Equals("")){
					g.DrawString("(" + wStr + ")", f, new SolidBrush(Color.Black),
							10, i * iHeight + iHeight / 2);  //x位置  y位置
				}
				if(Client1[i].LAST.Equals(Today)){
					g.DrawString("訪問", f, new SolidBrush(Color.Black),
							iWidth * 3, i * iHeight + iHeight / 2); 
				}
				if(Client1[i].HFLG.Equals("1")){
					g.DrawString("返却", f, new SolidBrush(Color.Black),
							iWidth * 4, i * iHeight + iHeight / 2); 
				}
				// The billing badge shows when the previous amount exceeds the amount received;
				// for example 1200 and 1000 give Sai 200.
				Sai = int.Parse(Client1[i].S_ZENKAI.Trim()) - int.Parse(Client1[i].S_NYUKIN.Trim());
				if (Sai > 0){
					g.DrawString("請求", f, new SolidBrush(Color.Black),
							iWidth * 5, i * iHeight + iHeight / 2); 
				}
				g.DrawRectangle(new Pen(Color.Black), 0, i * iHeight, iWidth * Yoko, iHeight);
			}

			// The selected block covers rows Now_Sel to Now_Sel+3: name and number, two address
			// lines, phone, then coloured badges in the lower half of its last row.
			g.FillRectangle(new SolidBrush(Color.FromArgb(128, 255, 192)), 0, Now_Sel * iHeight, iWidth * Yoko, iHeight * Tate - iHeight * (List_Max - 1));

			wStr = Client1[Now_Sel].NAME;
			if(Client1[Now_Sel].KAIIN == "9"){
				g.DrawString(wStr, f2, new SolidBrush(Color.Black),
						10, Now_Sel * iHeight );  //x位置  y位置
			}else{
				g.DrawString(wStr, f, new SolidBrush(Color.Black),
						10, Now_Sel * iHeight );  //x位置  y位置
			}
			wStr = Client1[Now_Sel].KBAN;
			if (!wStr.Trim().Equals("")){
				g.DrawString("(" + wStr + ")", f, new SolidBrush(Color.Black),
						10, Now_Sel * iHeight + iHeight / 2);  //x位置  y位置
			}
			wStr = Client1[Now_Sel].JUSYO1;
			g.DrawString(wStr, f, new SolidBrush(Color.Black),
					10, (Now_Sel + 1) * iHeight);  //x位置  y位置
			wStr = Client1[Now_Sel].JUSYO2;
			g.DrawString(wStr, f, new SolidBrush(Color.Black),
					10, (Now_Sel + 1) * iHeight + iHeight / 2);  //x位置  y位置
			wStr = "TEL:" + Client1[Now_Sel].TEL;
			g.DrawString(wStr, f, new SolidBrush(Color.Black),
					10, (Now_Sel + 2) * iHeight);  //x位置  y位置

			if(Client1[Now_Sel].LAST.Equals(Today)){
				g.FillRectangle(new SolidBrush(Color.Blue), iWidth * 3, (Now_Sel + 3) * iHeight + iHeight / 2, iHeight / 2 * 2, iHeight / 2);
				g.DrawString("訪問", f, new SolidBrush(Color.Black),
						iWidth * 3, (Now_Sel + 3) * iHeight + iHeight / 2); 
			}
			if(Client1[Now_Sel].HFLG.Equals("1")){
				g.FillRectangle(new SolidBrush(Color.Yellow), iWidth * 4, (Now_Sel + 3) * iHeight + iHeight / 2, iHeight / 2 * 2, iHeight / 2);
				g.DrawString("返却", f, new SolidBrush(Color.Black),
						iWidth * 4, (Now_Sel + 3) * iHeight + iHeight / 2); 
			}
			Sai = int.Parse(Client1[Now_Sel].S_ZENKAI.Trim()) - int.Parse(Client1[Now_Sel].S_NYUKIN.Trim());
			if (Sai > 0){
				g.FillRectangle(new SolidBrush(Color.Red), iWidth * 5, (Now_Sel + 3) * iHeight + iHeight / 2, iHeight / 2 * 2, iHeight / 2);
				g.DrawString("請求", f, new SolidBrush(Color.Black),
						iWidth * 5, (Now_Sel + 3) * iHeight + iHeight / 2); 
			}

			g.DrawRectangle(new Pen(Color.Black), 0, Now_Sel * iHeight, iWidth * Yoko, iHeight * Tate - iHeight * (List_Max - 1));

			// The task handlers repeat this KAIIN check, since the menu items and the Return key
			// reach them without going through plBottom.
			if (Client1[Now_Sel].KAIIN == "9"){
				plBottom.Enabled = false;
			}else{
				plBottom.Enabled = true;
			}

			for (int i = Now_Sel + 1; i < List_Max; i++){
				// The y position iHeight*Tate + (i - List_Max)*iHeight puts the last slot on the
				// bottom row and counts upward from there.
				g.FillRectangle(new SolidBrush(Color.White), 0, iHeight * Tate + (i - List_Max) * iHeight, iWidth * Yoko, iHeight);
				wStr = Client1[i].NAME;
				if(Client1[i].KAIIN == "9"){
					g.DrawString(wStr, f2, new SolidBrush(Color.Black),
							10, iHeight * Tate + (i - List_Max) * iHeight);  //x位置  y位置
				}else{
					g.DrawString(wStr, f, new SolidBrush(Color.Black),
							10, iHeight * Tate + (i - List_Max) * iHeight);  //x位置  y位置
				}
				wStr = Client1[i].KBAN;
				if (!wStr.Trim().Equals("")){
					g.DrawString("(" + wStr + ")", f, new SolidBrush(Color.Black),
							10, iHeight * Tate + (i - List_Max) * iHeight + iHeight / 2);  //x位置  y位置
				}
				if(Client1[i].LAST.Equals(Today)){
					g.DrawString("訪問", f, new SolidBrush(Color.Black),
							iWidth * 3, iHeight * Tate + (i - List_Max) * iHeight + iHeight / 2); 
				}
				if(Client1[i].HFLG.Equals("1")){
					g.DrawString("返却", f, new SolidBrush(Color.Black),
							iWidth * 4, iHeight * Tate + (i - List_Max) * iHeight + iHeight / 2); 
				}
				Sai = int.Parse(Client1[i].S_ZENKAI.Trim()) - int.Parse(Client1[i].S_NYUKIN.Trim());
				if (Sai > 0){
					g.DrawString("請求", f, new SolidBrush(Color.Black),
							iWidth * 5, iHeight * Tate + (i - List_Max) * iHeight + iHeight / 2); 
				}
				g.DrawRectangle(new Pen(Color.Black), 0, iHeight * Tate + (i - List_Max) * iHeight, iWidth * Yoko, iHeight);
			}

			
		}

		/// <summary>
		/// Splits a tap by height into the earlier-stop rows, the selected block and the later-stop
		/// rows; taps right of the Yoko columns do nothing.
		/// </summary>
		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			int X = e.X;
			int Y = e.Y;
			int Buff;

			// Earlier rows: row r selects position Start_P+r; a position before 1 wraps to the
			// last stop, and a tap on an empty slot is ignored.
			if (X < iWidth * Yoko && Y < iHeight * Now_Sel){
				Buff = Y / iHeight;
				if (Start_P + Buff < 1){
					Sel_P = Route_Kensu;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
					}
				}
			}

			// A tap on the selected block opens the sheet form; after an ok result it moves to the
			// next stop, wrapping from the last to 1, and saves that position.
			if (X < iWidth * Yoko && Y > iHeight * Now_Sel && Y < iHeight * Tate - iHeight * (List_Max - Now_Sel - 1)){
				if (Client1[Now_Sel].KBAN.Equals("")){
				}else{
					if (Client1[Now_Sel].KAIIN == "9"){
					}else{
						// The position is saved before the dialog so the file holds the current
						// stop while the other form runs.
						RouteSave();
						Resheet.frmResheet frmRe = new Resheet.frmResheet();
						frmRe.KBAN = Client1[Now_Sel].KBAN;
						frmRe.KNAME = Client1[Now_Sel].NAME;
						frmRe.Cl_P = Pos[Now_Sel];
						frmRe.InitSeldisp();
						// Ret0 from InitSeldisp decides whether the dialog is shown at all.
						if (frmRe.Ret0.Equals("ok")){
							frmRe.ShowDialog();
							String Buff3 = frmRe.Ret;
							frmRe.Dispose();
							if (Buff3.Equals("ok")){
								if (Sel_P < Route_Kensu){
									Sel_P += 1;
								}else{
									Sel_P = 1;
								}
								RouteSave();
								RouteRead();
								if(MsgExists(Client1[Now_Sel].KBAN)){
									buttonMsg.Text = "伝言";
								}else{
									buttonMsg.Text = "";
								}
								notification1.Visible = false;
								plFill.Refresh();
							}
						}
					}
				}
			}

			// Later rows: Buff turns the tap into slot 3 or 4; with iHeight 23 and Y 150,
			// (150-138)/23+3 = 3, the next stop. A position past Route_Kensu wraps to 1.
			if (X < iWidth * Yoko && Y > iHeight * Tate - iHeight * (List_Max - Now_Sel - 1) && Y < iHeight * Tate){
				Buff = (Y - (iHeight * Tate - iHeight * (List_Max - Now_Sel - 1))) / iHeight + Now_Sel + 1;
				if (Start_P + Buff > Route_Kensu){
					Sel_P = 1;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
	
					}
				}
			}
		}

		/// <summary>
		/// Hands RouteNo and Sel_P to the list form, takes back whatever Sel_P it holds after
		/// closing, then reloads the window around it.
		/// </summary>
		private void buttonList_Click(object sender, System.EventArgs e)
		{
			plTop.Enabled = false;
			ClientList.frmClientList frmC1 = new ClientList.frmClientList();
			frmC1.RouteNo = RouteNo;
			frmC1.Sel_P = Sel_P;
			frmC1.disp();
			frmC1.ShowDialog();
			Sel_P = frmC1.Sel_P;
			frmC1.Dispose();
			RouteRead();
			if(MsgExists(Client1[Now_Sel].KBAN)){
				buttonMsg.Text = "伝言";
			}else{
				buttonMsg.Text = "";
			}
			notification1.Visible = false;
			plFill.Refresh();
			plTop.Enabled = true;
		}

		/// <summary>
		/// Opens the sheet form like a tap on the selected block, but stays on the same stop after
		/// an ok result; empty slots and KAIIN 9 customers are ignored.
		/// </summary>
		private void buttonJob1_Click(object sender, System.EventArgs e)
		{
			if (Client1[Now_Sel].KBAN.Equals("")){
			}else{
				if (Client1[Now_Sel].KAIIN == "9"){
				}else{
					plBottom.Enabled = false;
					RouteSave();
					Resheet.frmResheet frmRe = new Resheet.frmResheet();
					frmRe.KBAN = Client1[Now_Sel].KBAN;
					frmRe.KNAME = Client1[Now_Sel].NAME;
					frmRe.Cl_P = Pos[Now_Sel];
					frmRe.InitSeldisp();
					if (frmRe.Ret0.Equals("ok")){
						frmRe.ShowDialog();
						String Buff3 = frmRe.Ret;
						frmRe.Dispose();
						if (Buff3.Equals("ok")){
							RouteSave();
							RouteRead();
							plFill.Refresh();
						}
					}
					plBottom.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Looks up the number chosen in the search form; if it is on the route it becomes
		/// selected, otherwise the user may insert it at the current position, where RouteInsert
		/// makes it the selected stop.
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			//検索

			plTop.Enabled = false;
			CSearch.frmCSearch frmSe = new CSearch.frmCSearch();
			frmSe.KBan = Client1[Now_Sel].KBAN;
			frmSe.ShowDialog();
			// The chosen number stays out of the slot: RouteRead reloads the slot from the file,
			// and answering No below leaves the customer selected before.
			String KBan = frmSe.KBan;
			frmSe.Dispose();

			int Buff = RouteSearch(KBan);
			if (Buff > 0){
				Sel_P = Buff;
				RouteRead();
				if(MsgExists(Client1[Now_Sel].KBAN)){
					buttonMsg.Text = "伝言";
				}else{
					buttonMsg.Text = "";
				}
				notification1.Visible = false;
			}else{
				DialogResult Buff2 = MessageBox.Show("ルートには登録されていません。\r\nルートに登録しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (Buff2 == DialogResult.Yes){
					RouteInsert(KBan);
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
				}
			}
			plFill.Refresh();
			plTop.Enabled = true;
		}

		/// <summary>
		/// Opens the return form with R_POINT parsed as an integer, so that 8-character field must
		/// hold digits.
		/// </summary>
		private void buttonJob3_Click(object sender, System.EventArgs e)
		{
			if (Client1[Now_Sel].KBAN.Equals("")){
			}else{
				if (Client1[Now_Sel].KAIIN == "9"){
				}else{
					plBottom.Enabled = false;
					RouteSave();
					//返却
					WashRet.frmWashRet frmW = new WashRet.frmWashRet();
					frmW.Point = int.Parse(Client1[Now_Sel].R_POINT);
					frmW.KBAN = Client1[Now_Sel].KBAN;
					frmW.KNAME = Client1[Now_Sel].NAME;
					frmW.disp();
					frmW.ShowDialog();
					frmW.Dispose();
					plBottom.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Opens the payment form with the client record number Pos[Now_Sel].
		/// </summary>
		private void buttonJob2_Click(object sender, System.EventArgs e)
		{
			if (Client1[Now_Sel].KBAN.Equals("")){
			}else{
				if (Client1[Now_Sel].KAIIN == "9"){
				}else{
					plBottom.Enabled = false;
					RouteSave();
					//入金
					Nyukin.frmNyukin frmN = new Nyukin.frmNyukin();
					frmN.KBAN = Client1[Now_Sel].KBAN;
					frmN.KNAME = Client1[Now_Sel].NAME;
					frmN.Cl_P = Pos[Now_Sel];
					frmN.ShowDialog();
					frmN.Dispose();
					plBottom.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Like the other three task handlers, ignores empty slots and KAIIN 9 customers and saves
		/// the position before opening its form.
		/// </summary>
		private void buttonJob4_Click(object sender, System.EventArgs e)
		{
			if (Client1[Now_Sel].KBAN.Equals("")){
			}else{
				if (Client1[Now_Sel].KAIIN == "9"){
				}else{
					plBottom.Enabled = false;
					RouteSave();
					//不在
					Fuzai.frmFuzai frmFu = new Fuzai.frmFuzai();
					frmFu.KBAN = Client1[Now_Sel].KBAN;
					frmFu.KNAME = Client1[Now_Sel].NAME;
					frmFu.ShowDialog();
					frmFu.Dispose();
					plBottom.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Cell sizes use integer division; plFill 240 by 188 gives iWidth 40 and iHeight 23, and
		/// buttonMsg.Top 2*23+11 = 57, beside the selected customer's number.
		/// </summary>
		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;

			iWidth = windowWidth / Yoko;
			iHeight = windowHeight / Tate;

			buttonMsg.Top = iHeight * Now_Sel + iHeight / 2;
		}

		/// <summary>
		/// Keys map to slots: Up to slot 1, Down to 3, Left to 0 and Right to 4, so Left and Right
		/// move two stops. Wrapping and empty-slot checks match plFill_MouseUp; Left from position
		/// 2 gives Start_P 0 and wraps to the last stop. KeyPreview lets the form see these keys
		/// first.
		/// </summary>
		private void frmClientSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int Buff;

			if (e.KeyCode == System.Windows.Forms.Keys.Up){
				Buff = 1;
				if (Start_P + Buff < 1){
					Sel_P = Route_Kensu;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
					}
				}
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Down){
				Buff = 3;
				if (Start_P + Buff > Route_Kensu){
					Sel_P = 1;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
					}
				}
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Left){
				Buff = 0;
				if (Start_P + Buff < 1){
					Sel_P = Route_Kensu;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
					}
				}
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Right){
				Buff = 4;
				if (Start_P + Buff > Route_Kensu){
					Sel_P = 1;
					RouteRead();
					if(MsgExists(Client1[Now_Sel].KBAN)){
						buttonMsg.Text = "伝言";
					}else{
						buttonMsg.Text = "";
					}
					notification1.Visible = false;
					plFill.Refresh();
				}else{
					if (Pos[Buff] > 0){
						Sel_P = Start_P + Buff;
						RouteRead();
						if(MsgExists(Client1[Now_Sel].KBAN)){
							buttonMsg.Text = "伝言";
						}else{
							buttonMsg.Text = "";
						}
						notification1.Visible = false;
						plFill.Refresh();
					}
				}
			}

			// Return runs the same path as the sheet button.
			if (e.KeyCode == System.Windows.Forms.Keys.Return){
				buttonJob1_Click(sender, e);
			}
		}

		/// <summary>
		/// Every close, whatever its cause, sets ProgID to GaikoMenu.
		/// </summary>
		private void frmClientSel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ProgID = "GaikoMenu";
		}

		private void buttonRePrint_Click(object sender, System.EventArgs e)
		{
			PrintLib wPrnL = new PrintLib();
			wPrnL.BlueToothOut(Path);
            wPrnL = null;
		}

		/// <summary>
		/// Integer division puts the switch at 400: Height 400 gives 5 and font 11, Height 399
		/// gives 4 and font 9.
		/// </summary>
		private void frmClientSel_Resize(object sender, System.EventArgs e)
		{
			if (Height / 80 > 4){
				iFont = 11;
			}else{
				iFont = 9;
			}
		}

		/// <summary>
		/// Builds HTML for the notification: two buttons named can and ok, whose names come back as
		/// the response in notification1_ResponseSubmitted, then at most four message lines in
		/// bold.
		/// </summary>
		private void buttonMsg_Click(object sender, System.EventArgs e)
		{
			String buff = MsgRead(Client1[Now_Sel].KBAN);

			try{
				notification1.Critical = false;

				StringReader sr = new StringReader(buff);
				string buff2;
				int cnt;
			
				StringBuilder sb = new StringBuilder();
				sb.Append("<html><body>");
				sb.Append("<div align='right'><input type=button name='can' value='　　隠す　　'>");
				sb.Append("　　<input type=button name='ok' value='　　保守　　'></div>");
				sb.Append("<font color=\"#0000FF\" size='5'>");
				cnt = 0;
				while ((buff2 = sr.ReadLine()) != null){
					sb.Append("<b>" + buff2 + "</b><br>");
					cnt++;
					if (cnt >= 4){
						break;
					}
				}
				sb.Append("</font>");
				sb.Append("</body></html>");

				notification1.Text = sb.ToString();
			}catch ( Exception ex ){
                MessageBox.Show(ex.Message);
			}

			// Shown even when building the text failed, in which case it keeps its earlier text.
			notification1.Visible = true;
		}

		/// <summary>
		/// ok opens the message maintenance form and then relabels the button, since messages may
		/// have been added or removed there; can only hides the notification.
		/// </summary>
		private void notification1_ResponseSubmitted(object sender, Microsoft.WindowsCE.Forms.ResponseSubmittedEventArgs e)
		{
			if (e.Response == "ok"){
				notification1.Visible = false;

				MsgMtn.frmMsgMtn frmMsg = new MsgMtn.frmMsgMtn();
				frmMsg.KBAN = Client1[Now_Sel].KBAN;
				frmMsg.KNAME = Client1[Now_Sel].NAME;
				frmMsg.ShowDialog();
				frmMsg.Dispose();
				if(MsgExists(Client1[Now_Sel].KBAN)){
					buttonMsg.Text = "伝言";
				}else{
					buttonMsg.Text = "";
				}
				
			}

			if (e.Response == "can"){
				notification1.Visible = false;
			}
		}
	}
}
