/*
 * Maintains the ordered list of client codes kept in a route file, showing five entries around the
 * selected one and letting the user add, insert, delete and move through them. init reads the data
 * folder and route number, then disp loads the route file into list_KCode and the saved selection
 * into Sel_P. RouteRead turns the selection into the five display slots by looking each code up as
 * a record number in client.txt, and plFill_Paint draws those slots. Edits change only list_KCode,
 * Route_Kensu and Sel_P in memory and set MtnFg; RouteWrite saves the whole list when the back or
 * list button is pressed with MtnFg set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;

using com;

namespace RouteMtn
{
	/// <summary>
	/// RouteMtn の概要の説明
	/// </summary>
	public class frmRouteMtn : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonIns;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Button buttonList;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.MenuItem menuItem1;

		/// <summary>
		/// Font size in points for the grid text; frmRouteMtn_Resize switches it between 9 and 11.
		/// </summary>
		int iFont = 9;
		/// <summary>
		/// The drawing grid is Yoko columns by Tate rows of cells; plFill_Resize derives the cell
		/// size from these.
		/// </summary>
		int Yoko = 6;
		int Tate = 8;
		/// <summary>
		/// Slot index of the selected entry among the List_Max display slots; slots before it show
		/// earlier route positions and slots after it later ones.
		/// </summary>
		int Now_Sel = 2;
		int List_Max = 5;
		/// <summary>
		/// Route codes in route order as 4-character strings: route position n (1-based) is at
		/// index n-1.
		/// </summary>
		ArrayList list_KCode = new ArrayList();

		private System.Drawing.Graphics g;
		private int windowWidth;
		private int windowHeight;
		private int iWidth;
		private int iHeight;

		string Path;
		/// <summary>
		/// Number of route entries; code indexes list_KCode up to this value, so every edit changes
		/// it together with the list.
		/// </summary>
		int Route_Kensu;
		/// <summary>
		/// Route position shown in slot 0, set by RouteRead as Sel_P minus Now_Sel; it is zero or
		/// negative near the start of the route.
		/// </summary>
		int Start_P;
		/// <summary>
		/// 1-based route position of the selected entry; 0 means the route is empty or no position
		/// was saved.
		/// </summary>
		int Sel_P;
		int RouteNo;
		Client[] Client1;
		/// <summary>
		/// Client record number held in each slot; 0 marks a blank slot and blocks selecting it by
		/// tap or key.
		/// </summary>
		int[] Pos;
		/// <summary>
		/// Compared with each client's LAST field to mark visits made today.
		/// </summary>
		string Today;

		//保守フラグ
		bool MtnFg;

		public frmRouteMtn()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// init must run before disp, which uses Path and RouteNo.
			init();
		}

		/// <summary>
		/// Reads the data folder and current route number through IniLib, then allocates one Client
		/// and one Pos entry per display slot.
		/// </summary>
		public void init()
		{
			//パス取得
			IniLib inilib = new IniLib();
			Path = inilib.GetPath();

			inilib.NowRouteRead(Path);
			RouteNo = inilib.RouteNo;

			inilib = null;

			Client1 = new Client[List_Max];
			Pos = new int[List_Max];
			for( int i = 0 ; i < List_Max ; i++ )
			{
				Client1[i] = new Client();
				Pos[i] = 0;
			}

			Today = MyLib.TodayGet();
		}

		/// <summary>
		/// If FileLib reports no entries, an empty route file is created first so RouteGet can open
		/// it; then the saved position and codes are read and the slots filled.
		/// </summary>
		public void disp()
		{
			//ファイルライブラリ
			FileLib filelib = new FileLib();

			//件数取得
			Route_Kensu = filelib.RouteCount( Path, RouteNo );

			//解放
			filelib = null;

			if( Route_Kensu == 0 )
			{
				//ルートファイルを作る
				RouteMake();	
			}

			//表示ポジション取得
			Sel_P = RouteGet();

			//ルートファイル読み込み
			RouteRead();

		}

		/// <summary>
		/// Reads route{RouteNo}.txt as 6-byte records: the first holds the saved position in its
		/// first four characters, each later one a 4-character client code. Returns the position
		/// and refills list_KCode; on an error it shows a message and returns 0. Route_Kensu is not
		/// set here.
		/// </summary>
		public int RouteGet()
		{
			int RouteRec = 0;
			list_KCode.Clear( );

			try
			{
				int len;
				string wData;
				byte[] buff = new byte[6];

				FileStream fs = new FileStream(
					Path +"/route" + RouteNo + ".txt", 
					FileMode.Open, 
					FileAccess.Read, 
					FileShare.Read); 

				fs.Seek( 0, SeekOrigin.Begin );
				len = fs.Read( buff, 0, 6 );
				if( len != 0 )
				{
					// A file made by RouteMake holds "0000", giving 0.
					RouteRec = Int32.Parse(System.Text.Encoding.UTF8.GetString(buff,0,4));

					// Skips the header record so only codes go into list_KCode.
					fs.Seek( 6, SeekOrigin.Begin );
					while( ( len = fs.Read( buff, 0, 6 ) ) != 0 )
					{
						wData = System.Text.Encoding.UTF8.GetString(buff,0,4);
						list_KCode.Add( wData );
					}
				}

				fs.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show(ex.Message,"エラー[RouteGet]");
			}

			return RouteRec;
		}

		/// <summary>
		/// Refills all List_Max slots for the window around Sel_P, reading each client's fields
		/// from client.txt. Slot k shows route position Start_P + k; positions below 1 or above
		/// Route_Kensu stay blank, with zero amounts and flag "0" so painting can still parse them.
		/// </summary>
		public void RouteRead()
		{
			try
			{
				int i,k;
				string KBan,Name,Tel,Jusyo1,Jusyo2,Last,ZenKai,Uriage,Nyukin,hFlg;
				int len;
				byte[] buff = new byte[MyLib.ClientLen+2];
				
				for( i = 0 ; i < List_Max ; i++ )
				{
					Pos[i] = 0;
					Client1[i].KBAN =  "";
					Client1[i].NAME =  "";
					Client1[i].TEL =  "";
					Client1[i].JUSYO1 =  "";
					Client1[i].JUSYO2 =  "";
					Client1[i].LAST =  "00000000";

					Client1[i].S_ZENKAI =  "00000000";
					Client1[i].S_URIAGE =  "00000000";
					Client1[i].S_NYUKIN =  "00000000";
					Client1[i].HFLG =  "0";
				}
				// An empty route leaves every slot blank without opening client.txt.
				if( Route_Kensu == 0 )
				{
					return;
				}
				FileStream fs = new FileStream(
					Path +"/client.txt", 
					FileMode.Open, 
					FileAccess.Read, 
					FileShare.Read); 

				// Example: Sel_P 1 gives Start_P -1, so slots 0 and 1 are blank and slot 2 shows
				// position 1; Sel_P 5 gives Start_P 3 and slots 0 to 4 show positions 3 to 7.
				Start_P = Sel_P - Now_Sel;

				int l = Start_P;
				k = 0;
				// Fills blank slots for positions 0 and below; k stops at the last slot.
				while( l <= 0 )
				{
					Pos[k] = 0;
					Client1[k].KBAN =  "";
					Client1[k].NAME =  "";
					Client1[k].TEL =  "";
					Client1[k].JUSYO1 =  "";
					Client1[k].JUSYO2 =  "";
					Client1[k].LAST =  "00000000";
					Client1[k].S_ZENKAI =  "00000000";
					Client1[k].S_URIAGE =  "00000000";
					Client1[k].S_NYUKIN =  "00000000";
					Client1[k].HFLG =  "0";
					k++;l++;
					if( k > List_Max - 1 ) break;
				}
	
				// Stops at the last route position or the last slot, whichever comes first; slots
				// not reached keep the blanks set at the top of the method.
				while( l <= Route_Kensu )
				{
					// The code is parsed as the 1-based record number in client.txt.
					i = Int32.Parse( list_KCode[ l - 1 ].ToString() );

                    KBan = "";
                    Name = "";
                    Tel = "";
                    Jusyo1 = "";
                    Jusyo2 = "";
                    Last = "00000000";
                    ZenKai = "00000000";
                    Uriage = "00000000";
                    Nyukin = "00000000";
                    hFlg = "0";

                    // A code of 0 leaves the entry blank, and Pos gets 0 so it cannot be selected.
                    if ( i > 0 )
                    {
                        // Records are fixed length, ClientLen+2 bytes each; record 3, for
                        // instance, starts at byte 2*(ClientLen+2).
                        fs.Seek((i - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin);
                        len = fs.Read(buff, 0, MyLib.ClientLen + 2);
                        if (len != 0)
                        {
                            // Each field is a fixed byte range of the record, decoded as UTF-8
                            // without trimming.
                            KBan = System.Text.Encoding.UTF8.GetString(buff, 0, 4);
                            Name = System.Text.Encoding.UTF8.GetString(buff, 4, 45);
                            Tel = System.Text.Encoding.UTF8.GetString(buff, 72, 20);
                            Jusyo1 = System.Text.Encoding.UTF8.GetString(buff, 99, 45);
                            Jusyo2 = System.Text.Encoding.UTF8.GetString(buff, 144, 45);
                            Last = System.Text.Encoding.UTF8.GetString(buff, 206, 8);
                            ZenKai = System.Text.Encoding.UTF8.GetString(buff, 234, 8);
                            Uriage = System.Text.Encoding.UTF8.GetString(buff, 242, 8);
                            Nyukin = System.Text.Encoding.UTF8.GetString(buff, 250, 8);
                            hFlg = System.Text.Encoding.UTF8.GetString(buff, 282, 1);
                        }
                    }

					Pos[k] = i;
					Client1[k].KBAN =  KBan;
					Client1[k].NAME =  Name;
					Client1[k].TEL =  Tel;
					Client1[k].JUSYO1 =  Jusyo1;
					Client1[k].JUSYO2 =  Jusyo2;
					Client1[k].LAST =  Last;

					Client1[k].S_ZENKAI =  ZenKai;
					Client1[k].S_URIAGE =  Uriage;
					Client1[k].S_NYUKIN =  Nyukin;
					Client1[k].HFLG =  hFlg;
	
					k++;l++;
					if( k > List_Max - 1 ) break;
				}
				fs.Close();			
			}
			catch( Exception ex )
			{
				MessageBox.Show(ex.Message,"エラー[RouteRead]");
			}
		}

		/// <summary>
		/// Returns the 1-based route position of the first entry whose code equals KBan exactly, or
		/// 0 when none matches or the route is empty.
		/// </summary>
		public int RouteSearch( string KBan )
		{
			int Ret = 0;
			if( Route_Kensu == 0 ) return Ret;

			for( int i = 1; i <= Route_Kensu ; i++ )
			{
				if( list_KCode[ i-1  ].ToString().Equals( KBan ) )
				{
					Ret = i;
					break;
				}
			}

			return Ret;
		}

		/// <summary>
		/// Creates or overwrites the route file with only a header of "0000" and CRLF: an empty
		/// route with no saved position.
		/// </summary>
		public void RouteMake()
		{
			try
			{
				byte[] buff = new byte[4];
				string wData;
				FileStream fs = new FileStream(
					Path +"/route" + RouteNo + ".txt", 
					FileMode.Create, FileAccess.Write, FileShare.None); 


				wData = "0000";
				buff = System.Text.Encoding.UTF8.GetBytes(wData);

				fs.Write(buff,0,4);
				fs.WriteByte((byte)13);
				fs.WriteByte((byte)10);

				fs.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show(ex.Message,"エラー[RouteMake]");
			}
		}

		/// <summary>
		/// Rewrites the whole route file from memory: the selected position as four digits, then
		/// each code's first four characters, each followed by CRLF, matching the 6-byte records
		/// RouteGet reads. Sel_P 0 is raised to 1 in memory and on disk.
		/// </summary>
		public void RouteWrite()
		{
			if( Sel_P == 0 ) Sel_P = 1;

			try
			{
				byte[] buff = new byte[4];
				string wData;

				FileStream fs = new FileStream(
					Path +"/route" + RouteNo + ".txt", 
					FileMode.Create, FileAccess.Write, FileShare.None); 


				wData = Sel_P.ToString("0000" );
				buff = System.Text.Encoding.UTF8.GetBytes(wData);

				fs.Write(buff,0,4);
				fs.WriteByte((byte)13);
				fs.WriteByte((byte)10);

				for( int i = 0 ; i < list_KCode.Count ; i++ )
				{
					wData = list_KCode[i].ToString().Substring(0,4);
					buff = System.Text.Encoding.UTF8.GetBytes(wData);
					fs.Write(buff,0,4);
					fs.WriteByte((byte)13);
					fs.WriteByte((byte)10);
				}

				fs.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show(ex.Message,"エラー[RouteWrite]");
			}
		}

		//戻るボタン
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// The top panel is not re-enabled here because the form closes.
			plTop.Enabled = false;
			if( MtnFg )
			{
				RouteWrite();
				MtnFg = false;
			}

			Close();
		}

		//一覧ボタン
		private void buttonList_Click(object sender, System.EventArgs e)
		{
			// Pending edits are saved before the list form opens, so the file matches list_KCode
			// while that form is shown.
			plTop.Enabled = false;
			if( MtnFg )
			{
				RouteWrite();
				MtnFg = false;
			}

			ClientList.frmClientList frmClientList1 = new ClientList.frmClientList();

			frmClientList1.RouteNo = RouteNo;
			frmClientList1.Sel_P = Sel_P;
			frmClientList1.disp();
			frmClientList1.ShowDialog();

			// The selection made in the list form comes back as Sel_P; list_KCode itself is not
			// reloaded.
			Sel_P = frmClientList1.Sel_P;
			frmClientList1.Dispose();

			RouteRead();
			plFill.Refresh();
			plTop.Enabled = true;
		}

		//追加ボタン
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			string Ret;
			plBottom.Enabled = false;

			//検索画面

			CSearch.frmCSearch frmCSearch1 = new CSearch.frmCSearch();
			// The search form starts from the selected slot's code, and its KBan is written back
			// into that slot whatever Ret is, so the refresh at the end draws it.
			frmCSearch1.KBan = Client1[Now_Sel].KBAN;
			frmCSearch1.ShowDialog();

			Client1[Now_Sel].KBAN = frmCSearch1.KBan;
			Ret = frmCSearch1.Ret;

			frmCSearch1.Dispose();

			if( Ret.Equals( "ok" ) )
			{
				// A code already in the route is not added twice; the user may jump to its
				// position instead.
				int rSeq = RouteSearch(Client1[Now_Sel].KBAN);

				if( rSeq > 0 )
				{
					DialogResult result = MessageBox.Show(
						"既にルートに登録されています。\r\nジャンプしますか？",
						"確認",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1);

					if( result == DialogResult.Yes )
					{
						Sel_P = rSeq;
						RouteRead();
					}
				}
				else
				{
					// Appends at the end and selects it: with 4 entries, the new one becomes
					// position 5 and Sel_P becomes 5.
					list_KCode.Add(Client1[Now_Sel].KBAN);
					Route_Kensu++;

					Sel_P = Route_Kensu;

					MtnFg = true;

					RouteRead();
				}
			}
			plFill.Refresh();
			plBottom.Enabled = true;

		}

		//挿入ボタン
		private void buttonIns_Click(object sender, System.EventArgs e)
		{
			string Ret;
			plBottom.Enabled = false;

			//検索画面

			CSearch.frmCSearch frmCSearch1 = new CSearch.frmCSearch();
			frmCSearch1.KBan = Client1[Now_Sel].KBAN;
			frmCSearch1.ShowDialog();

			Client1[Now_Sel].KBAN = frmCSearch1.KBan;
			Ret = frmCSearch1.Ret;

			frmCSearch1.Dispose();

			if( Ret.Equals( "ok" ) )
			{
				int rSeq = RouteSearch(Client1[Now_Sel].KBAN);

				if( rSeq > 0 )
				{
					DialogResult result = MessageBox.Show(
						"既にルートに登録されています。\r\nジャンプしますか？",
						"確認",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1);

					if( result == DialogResult.Yes )
					{
						Sel_P = rSeq;
						RouteRead();
					}
				}
				else
				{
					// Inserts before the selected entry, so the new code takes position Sel_P and
					// becomes selected: with A,B,C and Sel_P 2 the list becomes A,X,B,C and X is
					// selected. On an empty route it goes to index 0 and Sel_P becomes 1.
					list_KCode.Insert(Sel_P > 0 ? Sel_P-1 : 0,Client1[Now_Sel].KBAN);
					Route_Kensu++;
					if( Sel_P == 0 ) Sel_P = 1;

					MtnFg = true;

					RouteRead();
				}
			}
			plFill.Refresh();
			plBottom.Enabled = true;
		}

		//削除ボタン
		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if( Route_Kensu > 0 )
			{
				DialogResult result = MessageBox.Show(
					"この顧客をルートから削除します。\r\nよろしいですか？",
					"確認",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2);

				if( result == DialogResult.Yes )
				{
					// The next entry moves into the removed position and stays selected; removing
					// the last entry moves Sel_P back one, to 0 when the route becomes empty.
					list_KCode.RemoveAt(Sel_P-1);
					Route_Kensu--;

					if( Sel_P > Route_Kensu ) Sel_P = Route_Kensu;

					MtnFg = true;

					RouteRead();
					plFill.Refresh();
				}
			}
			plBottom.Enabled = true;
		}

		/// <summary>
		/// Draws slots before Now_Sel as one-row cells from the top, the selected slot as a block
		/// of Tate-(List_Max-1) rows, and slots after it as one-row cells at the bottom. With Tate
		/// 8, List_Max 5 and Now_Sel 2 that is rows 0-1, rows 2-5 and rows 6-7.
		/// </summary>
		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			string str;

			g = e.Graphics;

			g.Clear( Color.White );

			Font fnt = new Font("Tahoma",iFont,FontStyle.Bold);
			int wZan = 0;

			for( int i = 0 ; i < Now_Sel ; i++ )
			{
				g.FillRectangle( new SolidBrush( Color.White ) , 0, i * iHeight, iWidth * Yoko, iHeight);

				//顧客名等を表示
				str = Client1[i].NAME;
				g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,i*iHeight );

				str = Client1[i].KBAN;
				if( !str.Trim().Equals( "" ) )
				{
					g.DrawString("("+ str +")" , fnt, new SolidBrush( Color.Black ),10,i*iHeight+ iHeight/2 );
				}

				if( Client1[i].LAST.Equals( Today ) )
				{
					g.DrawString("訪問", fnt, new SolidBrush( Color.Black ),iWidth * 3,i*iHeight+ iHeight/2 );
				}

				if( Client1[i].HFLG.Equals( "1" ) )
				{
					g.DrawString("返却", fnt, new SolidBrush( Color.Black ),iWidth * 4,i*iHeight+ iHeight/2 );
				}
				// Shows the billing marker when S_ZENKAI exceeds S_NYUKIN; both fields must parse
				// as integers, which the blank-slot defaults do.
				wZan = Int32.Parse( Client1[i].S_ZENKAI.Trim() ) - Int32.Parse( Client1[i].S_NYUKIN.Trim() );
				if( wZan > 0 )
				{
					g.DrawString("請求", fnt, new SolidBrush( Color.Black ),iWidth * 5,i*iHeight+ iHeight/2 );
				}

				//セル
				g.DrawRectangle( new Pen( Color.Black ),0,i*iHeight,iWidth * Yoko,iHeight);
			}

			//選択行
			g.FillRectangle( new SolidBrush( Color.FromArgb( 128 , 255 , 192 )) , 0, Now_Sel * iHeight, iWidth * Yoko, iHeight * Tate - iHeight * ( List_Max - 1 ) );

			//顧客名等を表示
			str = Client1[Now_Sel].NAME;
			// Inside the selected block: name and code in its first row, the two address lines in
			// the second, the phone in the third, and the visit, return and billing markers in the
			// lower half of the fourth, on blue, yellow and red patches.
			g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,Now_Sel*iHeight );

			str = Client1[Now_Sel].KBAN;
			if( !str.Trim().Equals( "" ) )
			{
				g.DrawString("("+ str +")" , fnt, new SolidBrush( Color.Black ),10,Now_Sel*iHeight+ iHeight/2 );
			}

			str = Client1[Now_Sel].JUSYO1;
			g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,(Now_Sel+1)*iHeight );
			str = Client1[Now_Sel].JUSYO2;
			g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,(Now_Sel+1)*iHeight + iHeight/2 );

			str = "TEL:" + Client1[Now_Sel].TEL;
			g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,(Now_Sel+2)*iHeight);

			if( Client1[Now_Sel].LAST.Equals( Today ) )
			{
				g.FillRectangle(new SolidBrush(Color.Blue),iWidth * 3,(Now_Sel+3)*iHeight+ iHeight/2,(iHeight / 2 ) * 2,iHeight / 2 );
				g.DrawString("訪問", fnt, new SolidBrush( Color.Black ),iWidth * 3,(Now_Sel+3)*iHeight+ iHeight/2 );
			}
			if( Client1[Now_Sel].HFLG.Equals( "1" ) )
			{
				g.FillRectangle(new SolidBrush(Color.Yellow),iWidth * 4,(Now_Sel+3)*iHeight+ iHeight/2,(iHeight / 2 ) * 2,iHeight / 2 );
				g.DrawString("返却", fnt, new SolidBrush( Color.Black ),iWidth * 4,(Now_Sel+3)*iHeight+ iHeight/2  );
			}
			wZan = Int32.Parse( Client1[Now_Sel].S_ZENKAI.Trim() ) - Int32.Parse( Client1[Now_Sel].S_NYUKIN.Trim() );
			if( wZan > 0 )
			{
				g.FillRectangle(new SolidBrush(Color.Red),iWidth * 5,(Now_Sel+3)*iHeight+ iHeight/2,(iHeight / 2 ) * 2,iHeight / 2 );
				g.DrawString("請求", fnt, new SolidBrush( Color.Black ),iWidth * 5,(Now_Sel+3)*iHeight+ iHeight/2  );
			}
			g.DrawRectangle( new Pen( Color.Black ),0,Now_Sel*iHeight,iWidth * Yoko,iHeight * Tate - iHeight * ( List_Max - 1 ) );

			for( int i = Now_Sel + 1 ; i < List_Max ; i++ )
			{
				// Rows count back from the bottom: slot List_Max-1 is row Tate-1, and slot 3 is
				// row 6 with the defaults.
				g.FillRectangle( new SolidBrush( Color.White ), 0, iHeight * Tate + ( i - List_Max ) * iHeight, iWidth * Yoko,iHeight);

				//顧客名等を表示
				str = Client1[i].NAME;
				g.DrawString(str, fnt, new SolidBrush( Color.Black ),10,iHeight * Tate + ( i - List_Max ) * iHeight );

				str = Client1[i].KBAN;
				if( !str.Trim().Equals( "" ) )
				{
					g.DrawString("("+ str +")" , fnt, new SolidBrush( Color.Black ),10,iHeight * Tate + ( i - List_Max ) * iHeight + iHeight/2 );
				}

				if( Client1[i].LAST.Equals( Today ) )
				{
					g.DrawString("訪問", fnt, new SolidBrush( Color.Black ),iWidth * 3,iHeight * Tate + ( i - List_Max ) * iHeight + iHeight/2 );
				}

				if( Client1[i].HFLG.Equals( "1" ) )
				{
					g.DrawString("返却", fnt, new SolidBrush( Color.Black ),iWidth * 4,iHeight * Tate + ( i - List_Max ) * iHeight + iHeight/2 );
				}
				wZan = Int32.Parse( Client1[i].S_ZENKAI.Trim() ) - Int32.Parse( Client1[i].S_NYUKIN.Trim() );
				if( wZan > 0 )
				{
					g.DrawString("請求", fnt, new SolidBrush( Color.Black ),iWidth * 5,iHeight * Tate + ( i - List_Max ) * iHeight + iHeight/2 );
				}

				//セル
				g.DrawRectangle( new Pen( Color.Black ),0, iHeight * Tate + ( i - List_Max ) * iHeight ,iWidth * Yoko,iHeight);
			}

		}

		//クリック
		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x = e.X;
			int y = e.Y;
			int r;

			// Rows above the selected block map straight to slots 0 to Now_Sel-1.
			if( x < iWidth * Yoko  && y < iHeight * Now_Sel  )
			{
				r = y / iHeight ;
				if( Pos[r] > 0 )
				{
					// Start_P + r is the route position shown in slot r.
					Sel_P = Start_P + r;
					RouteRead();
					plFill.Refresh();
				}
			}

			// A tap inside the selected block moves Sel_P one step on, wrapping to 1 after the
			// last entry.
			if( x < iWidth * Yoko  && y > iHeight * Now_Sel && y < iHeight * Tate - iHeight * ( List_Max - Now_Sel - 1 ) )
			{
				//選択判定しない
				if( Sel_P < Route_Kensu )
					Sel_P ++;
				else
					Sel_P = 1;
				RouteRead();
				plFill.Refresh();
			}

			// Rows below the selected block, rows 6 and 7 with the defaults; a tap exactly on a
			// region border matches none of the three tests.
			if( x < iWidth * Yoko  && y > iHeight * Tate - iHeight * ( List_Max - Now_Sel - 1 ) && y < iHeight * Tate  )
			{
				// Example with iHeight 23: y = 150 gives (150 - 138) / 23 + 3 = 3, the first slot
				// below the block.
				r = ( y - ( iHeight * Tate - iHeight * ( List_Max - Now_Sel - 1 ) ) ) / iHeight + Now_Sel + 1;
				if( Pos[r] > 0 )
				{
					Sel_P = Start_P + r;
					RouteRead();
					plFill.Refresh();
				}
			}

		}

		//リサイズ
		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;		
			// Integer division: a 240 by 188 panel gives 40 by 23 pixel cells, leaving the bottom
			// 4 pixels outside the grid.
			iWidth = windowWidth / Yoko;
			iHeight = windowHeight / Tate;
		}

		//メインキー押下
		private void frmRouteMtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow keys jump to fixed slots: Up to the slot just above the selection, Down just
			// below, Left two above, Right two below, each only when that slot holds an entry.
			int i;
			//↑
			if( e.KeyCode == Keys.Up )
			{
				i = 1;
				if( Pos[i] > 0 )
				{
					Sel_P = Start_P + i;
					RouteRead();
					plFill.Refresh();
				}
			}
			//↓
			if( e.KeyCode == Keys.Down )
			{
				i = 3;
				if( Pos[i] > 0 )
				{
					Sel_P = Start_P + i;
					RouteRead();
					plFill.Refresh();
				}
			}
			//←
			if( e.KeyCode == Keys.Left )
			{
				i = 0;
				if( Pos[i] > 0 )
				{
					Sel_P = Start_P + i;
					RouteRead();
					plFill.Refresh();
				}
			}
			//→
			if( e.KeyCode == Keys.Right )
			{
				i = 4;
				if( Pos[i] > 0 )
				{
					Sel_P = Start_P + i;
					RouteRead();
					plFill.Refresh();
				}
			}
		}

		//リサイズ
		private void frmRouteMtn_Resize(object sender, System.EventArgs e)
		{
			// Form heights of 400 pixels and more give 11-point text, since 400/80 is 5; a height
			// of 399 gives 4 and 9-point text.
			if( this.Height / 80 > 4 )
			{
				iFont = 11;
			}
			else
			{
				iFont = 9;
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.buttonIns = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.plTop = new System.Windows.Forms.Panel();
			this.buttonList = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonDel = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plTop.SuspendLayout();
			this.plBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {
														this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "戻る";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// buttonIns
			// 
			this.buttonIns.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonIns.Location = new System.Drawing.Point(95, 3);
			this.buttonIns.Name = "buttonIns";
			this.buttonIns.Size = new System.Drawing.Size(55, 32);
			this.buttonIns.TabIndex = 1;
			this.buttonIns.TabStop = false;
			this.buttonIns.Text = "挿入";
			this.buttonIns.Click += new System.EventHandler(this.buttonIns_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonAdd.Location = new System.Drawing.Point(35, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(55, 32);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.TabStop = false;
			this.buttonAdd.Text = "追加";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// plTop
			// 
			this.plTop.Controls.Add(this.buttonList);
			this.plTop.Controls.Add(this.buttonCan);
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonList
			// 
			this.buttonList.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonList.Location = new System.Drawing.Point(182, 5);
			this.buttonList.Name = "buttonList";
			this.buttonList.Size = new System.Drawing.Size(55, 32);
			this.buttonList.TabIndex = 1;
			this.buttonList.TabStop = false;
			this.buttonList.Text = "一覧";
			this.buttonList.Click += new System.EventHandler(this.buttonList_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(3, 5);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "戻る";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonDel);
			this.plBottom.Controls.Add(this.buttonIns);
			this.plBottom.Controls.Add(this.buttonAdd);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonDel
			// 
			this.buttonDel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDel.Location = new System.Drawing.Point(155, 3);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(55, 32);
			this.buttonDel.TabIndex = 2;
			this.buttonDel.TabStop = false;
			this.buttonDel.Text = "削除";
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// plFill
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
			// 
			// frmRouteMtn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plTop);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmRouteMtn";
			this.Text = "ルート保守";
			this.Resize += new System.EventHandler(this.frmRouteMtn_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRouteMtn_KeyDown);
			this.plTop.ResumeLayout(false);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

	public class RouteMtn
	{
		public RouteMtn()
		{
		}
	}
}
