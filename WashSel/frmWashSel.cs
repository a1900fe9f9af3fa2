/*
 * Lets the user pick a garment item for a customer from paged grids and appends it as a line to
 * the caller's Dtal1 array. init, run from the constructor, loads the first page of categories
 * from bunrui.txt. Load then fills the item grid from the stand list, and the buttons and category
 * taps switch the item source, which Bflg records so that paging and arrow keys call the matching
 * reader. Every reader refills the one-page arrays Wash, Tanka and Wrec from fixed-length records
 * in wash.txt, and customer prices from tanka.txt override list prices. A pick runs WashGet to
 * build Dtal2, prices class 5 and 6 lines against the latest class 1 line, copies Dtal2 into
 * Dtal1[dmax], advances TagSt and opens frmSetting through SettingSub; the caller sets Cl_P,
 * Dtal1, dmax, TagSt and KNAME before Load and reads dmax and TagSt back after closing.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Setting;

namespace WashSel
{
	public class frmWashSel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Graphics of the panel being painted; each Paint handler sets it from its event args, so
		/// it is valid only inside that handler.
		/// </summary>
		private System.Drawing.Graphics g;
		/// <summary>
		/// Both resize handlers write these, so they hold the size of whichever panel resized last.
		/// </summary>
		private int windowWidth;				// 描画エリア幅
		private int windowHeight;				// 描画エリア高さ
		/// <summary>
		/// Title for the form; Load copies it to Text.
		/// </summary>
		public string KNAME = "";
		/// <summary>
		/// Customer number, 1-based: it picks the 46-byte record in itumo.txt and the 1000-slot row
		/// in tanka.txt, and SettingSub writes it as the four-digit KBAN. At 0, TankaGet returns 0
		/// and list prices stay.
		/// </summary>
		public int Cl_P = 0;
		/// <summary>
		/// Count of lines used in Dtal1; each pick writes Dtal1[dmax] and increments it, a delete
		/// in frmSetting decrements it, and Cancel sets it to 0 before closing.
		/// </summary>
		public int dmax = 0;
		/// <summary>
		/// Next tag number, read from the caller and written back; picks and SettingSub recompute
		/// it from TagNo, wrapping values above 9999 by subtracting 9999.
		/// </summary>
		public int TagSt = 0;
		/// <summary>
		/// Caller's line array; it must hold an element at index dmax for every pick, since fields
		/// are assigned into Dtal1[dmax] directly.
		/// </summary>
		public com.Dtal[] Dtal1;

		/// <summary>
		/// Data folder from IniLib; every data file is opened as Path + "/" + name.
		/// </summary>
		private string Path = "";
		/// <summary>
		/// Rounding mode for RyorituCalc: 1 and 2 select the two rounding steps, and any other
		/// value leaves amounts as computed.
		/// </summary>
		private int Ryoritu = 0;

		/// <summary>
		/// "B" while keys act on the category grid, "W" for the item grid; each Paint handler
		/// highlights its selected cell only when its grid has focus.
		/// </summary>
		private string Mode;					// モード
		/// <summary>
		/// Cell size of the category grid, set by plBunrui_Resize; painting and hit testing both
		/// use it.
		/// </summary>
		private int iWidth1;					// 一単位の幅
		private int iHeight1;					// 一単位の高さ
		/// <summary>
		/// Cell size of the item grid, set by plWash_Resize.
		/// </summary>
		private int iWidth2;					// 一単位の幅
		private int iHeight2;					// 一単位の高さ

		private int iFont=9;		// フォントサイズ
		
		// 表・裏で共通項の設定
		private int mx=2, my=2;					// 文字開始の調整位置

		// 分類用の変数
		private int Tate1=6,Yoko1=1;
		/// <summary>
		/// Tate1 by Yoko1 cells, 6 by 1, so a page holds 6 categories.
		/// </summary>
		private int Disp_Max1 = 0;				// 表示件数
		private int Page1 = 1;					// 頁設定
		/// <summary>
		/// Selected category as an absolute index across pages, -1 for none; WashRead uses it as
		/// the 0-based record number in bunrui.txt.
		/// </summary>
		private int Sel1 = -1;
		/// <summary>
		/// Set once in init from FileLib.BunruiCount; it bounds category paging and selection.
		/// </summary>
		private int Kensu1 = 0;				// 該当件数

		// 品目用の変数
		private int Tate2=6,Yoko2=1;
		/// <summary>
		/// Tate2 by Yoko2 cells, 6 by 1; EveryRead pages by Tate2, which equals Disp_Max2 only
		/// while Yoko2 is 1.
		/// </summary>
		private int Disp_Max2 = 0;				// 表示件数
		private int Page2 = 1;					// 頁設定
		/// <summary>
		/// Selected item as an absolute index into the current list, -1 for none; its cell is Sel2
		/// - (Page2 - 1) * Disp_Max2.
		/// </summary>
		private int Sel2 = -1;
		/// <summary>
		/// Length of the current item list, set by whichever reader ran last; paging and hit tests
		/// are bounded by it.
		/// </summary>
		private int Kensu2 = 0;				// 該当件数

		/// <summary>
		/// Tag number for the line being picked; it is copied from TagSt before WashGet and is the
		/// base when TagSt is recomputed.
		/// </summary>
		private int TagNo=0;
		/// <summary>
		/// Selects stand{StandNo}.txt; init reads it from the current stand setting.
		/// </summary>
		private int StandNo = 1;
		/// <summary>
		/// Price field of the last WashGet record, which for class 5 and 6 lines is an amount or a
		/// percentage. Stays 0 if reading fails before it is parsed.
		/// </summary>
		private int Tanpin = 0;

		/// <summary>
		/// Working line: WashGet fills it, the pick handlers adjust its price, frmSetting edits it,
		/// and its fields are copied into Dtal1.
		/// </summary>
		com.Dtal Dtal2 = new com.Dtal();

		/// <summary>
		/// One page of the item grid, indexed by cell: Wrec holds 1-based wash.txt record numbers,
		/// Wash the 24-character names and Tanka the prices shown.
		/// </summary>
		private int[] Wrec;
		/// <summary>
		/// Names of one page of categories, indexed by cell.
		/// </summary>
		private string[] Bunrui;
		private string[] Wash;
		private int[] Tanka;

		/// <summary>
		/// Item list source: "w" a category, "e" itumo.txt, "s" the stand file, "t" search results.
		/// Paging and arrow keys pick the reader by it.
		/// </summary>
		private string Bflg;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonItumo;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Button buttonUp1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp2;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonStand;
		private System.Windows.Forms.Button buttonDw2;
		private System.Windows.Forms.Button buttonDw1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plDtal;
		private System.Windows.Forms.Panel plWash;
		private System.Windows.Forms.Panel plBunrui;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmWashSel()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// init loads only categories, which need no customer; the item grid, whose prices use
			// Cl_P, is filled in Load after the caller has set it.
			init();
		}
		/// <summary>
		/// Order matters: page sizes must be set before the page arrays are sized, and Path must
		/// come from IniLib before any file is opened.
		/// </summary>
		public void init()
		{

			// Set Maximum of Disp 
			Disp_Max1 = Tate1 * Yoko1;
			Disp_Max2 = Tate2 * Yoko2;


			com.IniLib cIni = new com.IniLib();
			Path = cIni.GetPath();
			cIni.NowStandRead(Path);
			StandNo = cIni.StandNo;
			cIni.EnvRead(Path);
			Ryoritu = cIni.Ryoritu;
			cIni = null;

			// Each array holds one page, indexed by cell rather than by list position.
			Bunrui = new string[Disp_Max1];
			Wash = new string[Disp_Max2];
			Tanka = new int[Disp_Max2];
			Wrec = new int[Disp_Max2];

			com.FileLib cFile = new com.FileLib();
			Kensu1 = cFile.BunruiCount(Path);
			cFile = null;


			BunruiRead(Page1);
		}
		/// <summary>
		/// Starts on the stand list with focus on the item grid; Page2 is still 1 when Load calls
		/// this.
		/// </summary>
		public void disp()
		{
			Bflg = "s";
			Mode = "W";
			StandRead(Page2);
		}
		/// <summary>
		/// Lists the up to 10 items saved for customer Cl_P in itumo.txt and puts only those
		/// falling on Page into cells. Files are opened before the try, so a missing file throws to
		/// the caller, while read or parse errors are swallowed and leave the cells as reset.
		/// </summary>
		public void EveryRead(int Page)
		{
			int i;

			Kensu2 = 0;
			for (i = 0; i < Disp_Max2; i++)
			{
				Wash[i] = "";
				Tanka[i] = 0;
			}


			int wCount;
			int lRec=0;

			System.IO.FileStream FSv = new System.IO.FileStream(Path + "/itumo.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				// An itumo record is 46 bytes with 10 four-digit item numbers from byte 4, so slot
				// i covers bytes 4+4i to 7+4i; slot 2 is bytes 12 to 15.
				byte[] fRec = new byte[46];
				byte[] fWash = new byte[com.MyLib.WashLen+2];

				// Customer 3 starts at byte 92.
				FSv.Seek((Cl_P - 1) * 46 , System.IO.SeekOrigin.Begin);
				FSv.Read(fRec, 0, 46);

				for (i = 0; i < 10; i++)
				{
					string sWrec = System.Text.Encoding.UTF8.GetString(fRec, i * 4 + 4, 4);
					// A slot of "0000" or blanks is empty and is not counted.
					if (!(sWrec.Equals("0000")) && (!sWrec.Trim().Equals("" )))
					{
						lRec = int.Parse(sWrec);
						// wash.txt records are WashLen+2 bytes and numbered from 1, so item 5
						// starts at 4 * (WashLen + 2).
						FSw.Seek((lRec - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
						if (FSw.Read(fWash, 0, com.MyLib.WashLen + 2) != 0)
						{
							// A cell is chosen by how many valid entries came before this one,
							// so blank slots leave no gap. Entries outside the current page only
							// add to Kensu2.
							wCount = Kensu2 - (Page - 1) * Tate2;
							if (wCount >= 0 && wCount < Tate2)
							{
								Wrec[wCount] = lRec;
								// The name is bytes 5 to 28 and the list price bytes 35 to 41 of a
								// wash record; every reader here uses the same offsets.
								Wash[wCount] = System.Text.Encoding.UTF8.GetString(fWash, 5, 24);
								Tanka[wCount] = int.Parse(System.Text.Encoding.UTF8.GetString(fWash, 35, 7));
								// A nonzero customer price from tanka.txt replaces the list price.
								int tanka = TankaGet(Cl_P,lRec);
								if (tanka != 0)
								{
									Tanka[wCount]=tanka;
								}
							}
						}
						// Counted even when the record lies past the end of wash.txt; that cell
						// then stays blank.
						Kensu2 += 1;
					}
				}
			}
			catch
			{
			}
			finally 
			{
				FSv.Close();
				FSw.Close();
			}

		}
		/// <summary>
		/// Fills the grid from itumo.txt by slot position: slot i goes to cell i, so empty slots
		/// leave blank cells and there is no paging. Wrec is set to 0 for a record past the end of
		/// wash.txt, and any exception is swallowed.
		/// </summary>
		public void xxEveryRead()
		{
			int i;

			Kensu2 = 0;
			for (i = 0; i < Disp_Max2; i++)
			{
				Wash[i] = "";
				Tanka[i] = 0;
			}
			try
			{
				int lRec;
				byte[] fRec = new byte[46];
				byte[] fWash = new byte[com.MyLib.WashLen+2];
				System.IO.FileStream FSv = new System.IO.FileStream(Path + "/itumo.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				FSv.Seek((Cl_P - 1) * 46 , System.IO.SeekOrigin.Begin);
				FSv.Read(fRec, 0, 46);
				for (i = 0; i < 10; i++)
				{
					string sWrec = System.Text.Encoding.UTF8.GetString(fRec, i * 4 + 4, 4);
					if (!sWrec.Equals("0000") && (!sWrec.Trim().Equals("" )))
					{
						lRec = int.Parse(sWrec);
						FSw.Seek((lRec - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
						if (FSw.Read(fWash, 0, com.MyLib.WashLen + 2) != 0)
						{
							Wrec[i] = lRec;
							Wash[i] = System.Text.Encoding.UTF8.GetString(fWash, 5, 24);
							Tanka[i] = int.Parse(System.Text.Encoding.UTF8.GetString(fWash, 35, 7));
							int tanka = TankaGet(Cl_P,lRec);
							if (tanka != 0)
							{
								Tanka[i]=tanka;
							}
						}
						else
						{
							Wrec[i]=0;	//レコード存在なし
						}
						Kensu2 += 1;
					}
				}
				FSv.Close();
				FSw.Close();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Lists the items of stand{StandNo}.txt, whose lines are 6 bytes with the item number in
		/// the first 4, and fills the cells of Page. A 60-byte file gives Kensu2 = 10, shown on
		/// pages of 6 and 4.
		/// </summary>
		public void StandRead(int Page)
		{
			int i;

			// get max rec
			FileInfo Fin = new FileInfo(Path + "/stand"+ StandNo + ".txt") ;
	        if (Fin.Exists)
			{
				Kensu2 = (int)(Fin.Length / 6);
			}
			else
			{
				Kensu2 = 0;
			}

			for (i = 0; i < Disp_Max2; i++)
			{
				Wash[i] = "";
				Tanka[i] = 0;
			}

			// An empty or missing stand file returns here before any file is opened, leaving a
			// blank grid.
			if (Kensu2 == 0)
			{
				return;
			}
			System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			System.IO.FileStream FSs = new System.IO.FileStream(Path + "/stand" + StandNo + ".txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				// The buffer serves both the 6-byte line and the wash record; the line's number is
				// parsed before the second read overwrites it.
				byte[] fRec = new byte[com.MyLib.WashLen + 2];
				int lRec;

				i = 0;

				// Page 2 starts at byte 36.
				FSs.Seek((Page - 1) * Disp_Max2 * 6 , System.IO.SeekOrigin.Begin);
				while (FSs.Read(fRec, 0, 6) != 0 )
				{
					// Stops after one page; the check follows the read, so one line past the page
					// is read and discarded.
					if (i >= Disp_Max2) break;

					string sRec = System.Text.Encoding.UTF8.GetString(fRec, 0, 4);
					lRec = int.Parse(sRec.Substring(0,4));
					FSw.Seek((lRec - 1) * (com.MyLib.WashLen + 2) , System.IO.SeekOrigin.Begin);
					if (FSw.Read(fRec, 0, com.MyLib.WashLen + 2) != 0 )
					{
						Wrec[i] = lRec;
						Wash[i] = System.Text.Encoding.UTF8.GetString(fRec, 5, 24);
						Tanka[i] = int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 35, 7));
						int tanka = TankaGet(Cl_P,lRec);
						if (tanka != 0)
						{
							Tanka[i]=tanka;
						}
					}
					else
					{
						// 0 marks a cell with no record, and the tap and Enter handlers ignore
						// cells whose Wrec is not positive.
						Wrec[i]=0;	//レコード存在なし
					}
					i++;
				}

			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[StandRead]" ) ;
			}
			finally 
			{
				FSw.Close();
				FSs.Close();
			}
		}
		/// <summary>
		/// Fills one page of category names from bunrui.txt, whose records are BunruiLen+2 bytes
		/// with the name at bytes 2 to 25; page 2 starts at record 6. Cells past the end of the
		/// file keep the empty string.
		/// </summary>
		public void BunruiRead(int Page)
		{
			int i;

			for (i = 0; i < Disp_Max1; i++)
			{
				Bunrui[i] = "";
			}
			i = 0;

			System.IO.FileStream FSb = new System.IO.FileStream(Path + "/bunrui.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				byte[] fRec = new byte[com.MyLib.BunruiLen + 2];

				FSb.Seek((Page - 1) * Disp_Max1 * (com.MyLib.BunruiLen + 2), System.IO.SeekOrigin.Begin);
				while (FSb.Read(fRec, 0, com.MyLib.BunruiLen + 2) != 0 )
				{
					if (i >= Disp_Max1) break;

					Bunrui[i] = System.Text.Encoding.UTF8.GetString(fRec, 2, 24);
					i++;
				}

			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[BunruiRead]" ) ;
			}
			finally 
			{
				FSb.Close();
			}
		}
		/// <summary>
		/// Lists the items of category record bu_p, which is 0-based unlike wash numbers. Bytes 26
		/// onward of that record hold up to 100 four-digit item numbers; Kensu2 counts them up to
		/// the first 0000, and the cells of Page are then filled from wash.txt.
		/// </summary>
		public void WashRead(int bu_p, int Page)
		{
			String wBuf;

			byte[] fRec = new byte[com.MyLib.BunruiLen + 2];
			wBuf = "";
			System.IO.FileStream FSb = new System.IO.FileStream(Path + "/bunrui.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				FSb.Seek(bu_p * (com.MyLib.BunruiLen + 2), System.IO.SeekOrigin.Begin);
				if (FSb.Read(fRec, 0, com.MyLib.BunruiLen + 2) != 0 )
				{
					// 400 bytes hold 100 numbers of 4 digits.
					wBuf = System.Text.Encoding.UTF8.GetString(fRec, 26, 400);
				}

			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[WashRead]" ) ;
			}
			finally 
			{
				FSb.Close();
			}

			int i;
			for (i = 0; i < Disp_Max2; i++)
			{
				Wash[i] = "";
				Tanka[i] = 0;
			}

			int tmp;
			Kensu2 = 0;
			for (i = 0; i < 100; i++)
			{
				// A 0 ends the list, so numbers are stored without gaps: "0012", "0034", "0000"
				// gives Kensu2 = 2.
				tmp = int.Parse(wBuf.Substring(i * 4, 4));
				if (tmp == 0) break;
				Kensu2 += 1;
			}
			if (Kensu2 == 0 || wBuf.Trim().Equals("" ))
			{
				return;
			}
			System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				int lRec;
				for (i = 0; i < Disp_Max2; i++)
				{
					// Position in the whole list: page 2, cell 0 is entry 6, read from characters
					// 24 to 27 of wBuf.
					tmp = (Page - 1) * Disp_Max2 + i;
					if (tmp >= Kensu2) break;
					lRec = int.Parse(wBuf.Substring(tmp * 4, 4));
					// Wrec is set before the wash read, so an entry past the end of wash.txt keeps
					// its number but shows no name.
					Wrec[i]=lRec;
					FSw.Seek((lRec - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
					if (FSw.Read(fRec, 0, com.MyLib.WashLen + 2) != 0 )
					{
						Wash[i] = System.Text.Encoding.UTF8.GetString(fRec, 5, 24);
						Tanka[i] = int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 35, 7));
						int tanka = TankaGet(Cl_P,lRec);
						if (tanka != 0)
						{
							Tanka[i]=tanka;
						}
					}
				}
			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[WashRead]" ) ;
			}
			finally 
			{
				FSw.Close();
			}

		}
		/// <summary>
		/// Builds Dtal2 from 1-based wash.txt record wa_p as a new line of quantity 1 priced at the
		/// list price, and sets Tanpin to that price. Errors are shown in a message box and leave
		/// Dtal2 partly filled.
		/// </summary>
		public void WashGet(int wa_p)
		{
			Tanpin = 0;
			System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{

				byte[] fRec = new byte[com.MyLib.BunruiLen + 2];

				FSw.Seek((wa_p - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
				FSw.Read(fRec, 0, com.MyLib.WashLen + 2 );

				// Byte 4 is the class. Class 1 always takes tag TagNo; class 2 takes it only when
				// bytes 29 to 30, also copied to SIYO, are nonzero; other classes get 0000.
				if (System.Text.Encoding.UTF8.GetString(fRec, 4, 1).Equals("1"))
				{
					Dtal2.TAG = TagNo.ToString("0000");
				}
				else
				{
					if (System.Text.Encoding.UTF8.GetString(fRec, 4, 1).Equals("2"))
					{
							if (int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 29, 2)) != 0)
							{
								Dtal2.TAG = TagNo.ToString("0000");
							}
							else
							{
								Dtal2.TAG = "0000";
							}
						}
						else
						{
							Dtal2.TAG = "0000";
						}
					}

					Dtal2.SBAN = System.Text.Encoding.UTF8.GetString(fRec, 0, 4);
					Dtal2.BUNRUI = System.Text.Encoding.UTF8.GetString(fRec, 4, 1);
					Dtal2.BUNSEKI = System.Text.Encoding.UTF8.GetString(fRec, 31, 2);
					Dtal2.ARAI = System.Text.Encoding.UTF8.GetString(fRec, 33, 1);
					Dtal2.ZKBN = System.Text.Encoding.UTF8.GetString(fRec, 34, 1);
					Dtal2.IRO = "00";
					Dtal2.GARA = "00";
					Dtal2.SNAME = System.Text.Encoding.UTF8.GetString(fRec, 5, 24);
					// With quantity 1 the amount equals the unit price.
					Dtal2.SURYO = "00001";
					Dtal2.TANKA = System.Text.Encoding.UTF8.GetString(fRec, 35, 7);
					Dtal2.KINGAKU = System.Text.Encoding.UTF8.GetString(fRec, 35, 7);
					// SIYO feeds the tag count: a line uses SURYO times SIYO tags.
					Dtal2.SIYO = System.Text.Encoding.UTF8.GetString(fRec, 29, 2);
					Dtal2.TKBN = "1";
					Dtal2.KIZU = " ";
					Dtal2.SIMI = " ";
					Dtal2.BTN = " ";
					Dtal2.KYU = " ";
					Dtal2.YOTEIBI = "00000000";
					Dtal2.YOTEIJI = "000000";

					// Parsed last, so Tanpin stays 0 if an earlier step throws.
					Tanpin = int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 35, 7));

			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[WashGet]" ) ;
			}
			finally 
			{
				FSw.Close();
			}

			return  ;
		}
		/// <summary>
		/// Looks up the price of item iSBan for customer iKBan in tanka.txt, a table of 1000
		/// two-byte slots per customer. Customer 2, item 5 gives slot 1004 at byte 2008. Either
		/// argument 0 returns 0 without opening the file.
		/// </summary>
		public int TankaGet(int iKBan,int iSBan)
		{
			if (iKBan == 0 || iSBan == 0)
			{
				return 0;
			}
			int iTanka = 0;
			int lRec,wlb,whb;

			System.IO.FileStream FSt = new System.IO.FileStream(Path + "/tanka.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				// Each customer row has 1000 slots, so item numbers map into their own row only
				// for 1 to 1000.
				lRec = (iKBan - 1) * 1000 + (iSBan - 1 );
				FSt.Seek(lRec * 2 , System.IO.SeekOrigin.Begin);
				wlb=FSt.ReadByte();
				whb=FSt.ReadByte();
				// ReadByte gives -1 at end of file, which counts as 0 here.
				if(wlb<0)wlb=0;
				if(whb<0)whb=0;
				// The low byte comes first, so bytes 0xE8, 0x03 give 3*256 + 232 = 1000, and a
				// price can be at most 65535. A result of 0 (also a slot past the end of the file)
				// means there is no customer price, and callers then keep the list price.
				iTanka = whb*256+wlb;
			}
			catch{}
			finally {FSt.Close();}
			return iTanka;
		}
		/// <summary>
		/// Writes to wtemp.txt the four-digit number (plus CR LF) of every item whose 24-character name
		/// contains Moji. An empty Moji matches every item, since IndexOf of an empty string
		/// returns 0.
		/// </summary>
		public void WTempMake(string Moji)
		{
			// Without wash.txt any old wtemp.txt is deleted, so WTempRead finds no file and shows
			// an empty list.
			System.IO.FileInfo wfwash= new System.IO.FileInfo(Path +"/wash.txt");
			if(!wfwash.Exists)
			{
				wfwash= new System.IO.FileInfo(Path +"/wtemp.txt");
				wfwash.Delete();
				return;
			}

			// Passing false starts the file afresh for this search.
			System.IO.StreamWriter wft = new System.IO.StreamWriter(Path +"/wtemp.txt",false);
			System.IO.FileStream FSw = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			try 
			{
				byte[] fRec = new byte[com.MyLib.WashLen + 2];

				FSw.Seek(0 , System.IO.SeekOrigin.Begin);
				while (FSw.Read(fRec, 0, com.MyLib.WashLen + 2) != 0)
				{
					string wStr = System.Text.Encoding.UTF8.GetString(fRec, 5, 24);
					if (wStr.IndexOf(Moji) != -1)
					{
						// Each line is 4 digits plus CR LF, 6 bytes, matching the line size
						// WTempRead divides by.
						wft.Write(System.Text.Encoding.UTF8.GetString(fRec, 0, 4) + "\r\n");
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show ( Ex.Message,"エラー[WTempMake]" ) ;
			}
			finally 
			{
				wft.Close();
				FSw.Close();
			}
		}
		/// <summary>
		/// Shows page Page of the search results in wtemp.txt, using the same 6-byte line format
		/// and steps as StandRead.
		/// </summary>
		public void WTempRead(int Page)
		{
			int i;

			// get max rec
			FileInfo Fin = new FileInfo(Path + "/wtemp.txt" ) ;
			if (Fin.Exists)
			{
				Kensu2 = (int)(Fin.Length / 6 );
			}
			else
			{
				Kensu2 = 0;
			}

			for (i = 0; i < Disp_Max2; i++)
			{
				Wash[i] = "";
				Tanka[i] = 0;
			}

			if (Kensu2 == 0)
			{
				return;
			}
			System.IO.FileStream Fs = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			System.IO.FileStream Fw = new System.IO.FileStream(Path + "/wtemp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

			try 
			{
				byte[] fRec = new byte[com.MyLib.WashLen + 2];
				int lRec;

				i = 0;

				Fw.Seek((Page - 1) * Disp_Max2 * 6 , System.IO.SeekOrigin.Begin);
				while (Fw.Read(fRec, 0, 6) != 0 )
				{
					if (i >= Disp_Max2) break;
					lRec = int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 0, 4));
					Fs.Seek((lRec - 1) * (com.MyLib.WashLen + 2) , System.IO.SeekOrigin.Begin);
					if (Fs.Read(fRec, 0, com.MyLib.WashLen + 2) != 0 )
					{
						Wrec[i] = lRec;
						Wash[i] = System.Text.Encoding.UTF8.GetString(fRec, 5, 24);
						Tanka[i] = int.Parse(System.Text.Encoding.UTF8.GetString(fRec, 35, 7));
						int tanka = TankaGet(Cl_P,lRec);
						if (tanka != 0)
						{
							Tanka[i]=tanka;
						}
					}
					else
					{
						Wrec[i]=0;	//レコード存在なし
					}
					i++;
				}

			}
			catch ( Exception Ex )
			{
				MessageBox.Show ( Ex.Message,"エラー[WTempRead]" ) ;
			}
			finally 
			{
				Fs.Close();
				Fw.Close();
			}

		}
		/// <summary>
		/// Opens frmSetting on Dtal2 for the customer and acts on its Ret. "ok" copies the edited
		/// line over the last line Dtal1[dmax - 1] and recomputes TagSt from TagNo. "del" removes
		/// that line; "del" and "can" reload Dtal2 from the new last line, or blank it if none is
		/// left, and put TagSt back to TagNo. Any other Ret changes nothing, and the "ok" path
		/// needs dmax of at least 1.
		/// </summary>
		public void SettingSub()
		{
			frmSetting Set = new frmSetting();

			Dtal2.KBAN = Cl_P.ToString("0000");
			Set.Dtal1 = Dtal2;
			Set.UpdateFlg = false;
			Set.ShowDialog();
			if (Set.Ret == "ok")
			{
				Dtal2 = Set.Dtal1;
				Dtal1[dmax - 1].TAG = Dtal2.TAG;
				Dtal1[dmax - 1].SBAN = Dtal2.SBAN;
				Dtal1[dmax - 1].BUNRUI = Dtal2.BUNRUI;
				Dtal1[dmax - 1].BUNSEKI = Dtal2.BUNSEKI;
				Dtal1[dmax - 1].ARAI = Dtal2.ARAI;
				Dtal1[dmax - 1].ZKBN = Dtal2.ZKBN;
				Dtal1[dmax - 1].IRO = Dtal2.IRO;
				Dtal1[dmax - 1].GARA = Dtal2.GARA;
				Dtal1[dmax - 1].SNAME = Dtal2.SNAME;
				Dtal1[dmax - 1].SURYO = Dtal2.SURYO;
				Dtal1[dmax - 1].TANKA = Dtal2.TANKA;
				Dtal1[dmax - 1].KINGAKU = Dtal2.KINGAKU;
				Dtal1[dmax - 1].SIYO = Dtal2.SIYO;
				Dtal1[dmax - 1].TKBN = Dtal2.TKBN;
				Dtal1[dmax - 1].KIZU = Dtal2.KIZU;
				Dtal1[dmax - 1].SIMI = Dtal2.SIMI;
				Dtal1[dmax - 1].BTN = Dtal2.BTN;
				Dtal1[dmax - 1].KYU = Dtal2.KYU;
				Dtal1[dmax - 1].YOTEIBI = Dtal2.YOTEIBI;
				Dtal1[dmax - 1].YOTEIJI = Dtal2.YOTEIJI;
				this.plDtal.Refresh();
				TagSt = TagNo;

				// Tags used: none at quantity 0, one for a class 1 line with SIYO 0, otherwise
				// SURYO * SIYO; quantity 2 with SIYO 3 from TagNo 100 gives TagSt 106.
				if (int.Parse(Dtal2.SURYO) > 0)
				{
					if (Dtal2.BUNRUI.Equals("1") && int.Parse(Dtal2.SIYO) == 0)
					{
						TagSt = TagNo + 1;
					}
					else
					{
						TagSt = TagNo + int.Parse(Dtal2.SURYO) * int.Parse(Dtal2.SIYO);
					}
				}
				// Wraps into 1 to 9999: 10004 becomes 5.
				if (TagSt > 9999)
				{
					TagSt = TagSt - 9999;
				}
			
			}
			else if (Set.Ret == "del" || Set.Ret == "can")
			{
				if (Set.Ret == "del")
				{
					// Removes the last line by count only; its Dtal1 element keeps its values
					// until the next pick overwrites it.
					dmax--;
				}
				if (dmax - 1 >= 0)
				{
					Dtal2.TAG = Dtal1[dmax - 1].TAG;
					Dtal2.SBAN = Dtal1[dmax - 1].SBAN;
					Dtal2.BUNRUI = Dtal1[dmax - 1].BUNRUI;
					Dtal2.BUNSEKI = Dtal1[dmax - 1].BUNSEKI;
					Dtal2.ARAI = Dtal1[dmax - 1].ARAI;
					Dtal2.ZKBN = Dtal1[dmax - 1].ZKBN;
					Dtal2.IRO = Dtal1[dmax - 1].IRO;
					Dtal2.GARA = Dtal1[dmax - 1].GARA;
					Dtal2.SNAME = Dtal1[dmax - 1].SNAME;
					Dtal2.SURYO = Dtal1[dmax - 1].SURYO;
					Dtal2.TANKA = Dtal1[dmax - 1].TANKA;
					Dtal2.KINGAKU = Dtal1[dmax - 1].KINGAKU;
					Dtal2.SIYO = Dtal1[dmax - 1].SIYO;
					Dtal2.TKBN = Dtal1[dmax - 1].TKBN;
					Dtal2.KIZU = Dtal1[dmax - 1].KIZU;
					Dtal2.SIMI = Dtal1[dmax - 1].SIMI;
					Dtal2.BTN = Dtal1[dmax - 1].BTN;
					Dtal2.KYU = Dtal1[dmax - 1].KYU;
					Dtal2.YOTEIBI = Dtal1[dmax - 1].YOTEIBI;
					Dtal2.YOTEIJI = Dtal1[dmax - 1].YOTEIJI;
				}
				else
				{
					Dtal2.TAG = "0000";
					Dtal2.SBAN = "0000";
					Dtal2.BUNRUI = "0";
					Dtal2.BUNSEKI = "00";
					Dtal2.ARAI = "0";
					Dtal2.ZKBN = "0";
					Dtal2.IRO = "00";
					Dtal2.GARA = "00";
					Dtal2.SNAME = "";
					Dtal2.EDA = "00";
					Dtal2.SURYO = "00000";
					Dtal2.KINGAKU = "0000000";
					Dtal2.SIYO = "00";
					Dtal2.TKBN = "0";
					Dtal2.KIZU = "0";
					Dtal2.SIMI = "0";
					Dtal2.BTN = "0";
					Dtal2.KYU = "0";
					Dtal2.YOTEIBI = "00000000";
					Dtal2.YOTEIJI = "000000";
				}
				this.plDtal.Refresh();
				TagSt = TagNo;
				if (TagSt > 9999)
				{
					TagSt = TagSt - 9999;
				}
			}
			Set.Dispose();
		}
		/// <summary>
		/// Rounds an amount by Ryoritu. Mode 1 keeps the tens and makes the ones digit 0 when it is
		/// 0 to 4 and 5 when it is 5 to 9, toward zero for negatives: 1238 gives 1235, 1234 gives
		/// 1230, -1237 gives -1235. Mode 2 rounds half away from zero to tens: 1235 gives 1240,
		/// -1234 gives -1230. Other modes return the input.
		/// </summary>
		public int RyorituCalc(int Waribiki)
		{
			int Kingaku ;  //金額
			if (Ryoritu == 1)  //5円刻み
			{
				int wk1;
				wk1 = Waribiki % 10;
				int wk0 = Waribiki - wk1;
				// Adding 5 with the sign of the value makes integer division, which truncates
				// toward zero, act the same way on negative amounts.
				wk1 = wk1 < 0 ? wk1 - 5 : wk1 + 5;
				wk1 = wk1 / 10 * 5;
				Kingaku = wk0 + wk1;
			}
			else if (Ryoritu == 2)  //10円刻み
			{
				Kingaku = Waribiki < 0 ? Waribiki - 5 : Waribiki + 5;
				Kingaku = Kingaku / 10 * 10;
			}
			else
			{
				Kingaku = Waribiki;
			}
			return Kingaku;
		}
		/// <summary>
		/// Shows the working line while an item is selected: the first 4 characters of the name
		/// joined with the colour and pattern names, and below it the tag count followed by 点.
		/// </summary>
		private void plDtal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			com.FileLib cFile = new com.FileLib();
			g = e.Graphics;
			Color col = new Color();
			g.Clear(Color.White);
			Font fnt = new Font("Tahoma", iFont, FontStyle.Bold);

			if (Sel2 >= 0)
			{
				col = Color.FromArgb(0, 0, 0);
				string sBuf = Dtal2.SNAME.Trim();
				string sIro = cFile.IroGet(Path, int.Parse(Dtal2.IRO));
				string sGara = cFile.GaraGet(Path, int.Parse(Dtal2.GARA));
				if (!sIro.Trim().Equals(""))
				{
					sBuf = sBuf + "・" + sIro;
				}
				if (!sGara.Trim().Equals(""))
				{
					sBuf = sBuf + "・" + sGara;
				}
				int mojisu = sBuf.Length;
				string sOt;
				if (mojisu > 4)
				{
					sOt = sBuf.Substring(0, 4);
				}
				else
				{
					sOt = sBuf;
				}
				g.DrawString(sOt, fnt, new SolidBrush(col), 2, 2);
				int Tota = 0;
				// Same tag count rule as SettingSub.
				if (int.Parse(Dtal2.SURYO) > 0)
				{
					if (Dtal2.BUNRUI.Equals("1") && int.Parse(Dtal2.SIYO) == 0)
					{
						Tota = 1;
					}
					else
					{
						Tota = int.Parse(Dtal2.SURYO) * int.Parse(Dtal2.SIYO);
					}
				}


				if (Tota != 0)
				{
					mojisu = Tota.ToString ("######").Length;
					// Right-aligns the count in 5 characters: 12 gives three spaces then 12.
					sBuf = ("      " + Tota.ToString ("######")).Substring(mojisu + 1);
					g.DrawString(sBuf + "点", fnt, new SolidBrush(col), 2, 2 + plDtal.Height / 2);
				}
			}
		}

		/// <summary>
		/// 分類の描画
		/// </summary>
		private void plBunrui_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
	
			// カレントのGraphicsを取得して描画色を設定
			g = e.Graphics;
			Color col = new Color();

			g.Clear(Color.White);
			Font fnt = new Font("Tahoma", iFont, FontStyle.Bold);

			int mojisu;
			int tate = 0;
			string StrBuf,sPrint1,sPrint2;

			for (int i = 0; i < Tate1; i++ )
			{
				for (int j = 0; j < Yoko1; j++)
				{

					// 外枠の描画
					if (tate + (Page1 - 1) * Disp_Max1 == Sel1 && Mode == "B")
					// 選択されると色を反転する
					{
						// The highlight matches the absolute index Sel1, so it shows only on
						// Sel1's page and only while the category grid has focus.
						col = Color.FromArgb(128, 255, 192);
					}
					else
					{
						//　選択されていない場合
						col = Color.FromArgb(255, 255, 192);
					}
					g.FillRectangle(new SolidBrush(col), iWidth1 * j, i * iHeight1, iWidth1, iHeight1);

					col = Color.FromArgb(0,0, 0);

					StrBuf = Bunrui[tate];
					mojisu = StrBuf.Length;
					// Names longer than 4 characters wrap to a second row at half the cell height;
					// the rest is drawn uncut.
					if (mojisu > 4 )
					{
						sPrint1 = StrBuf.Substring(0,4);
						sPrint2 = StrBuf.Substring(4);
					}
					else
					{
						sPrint1 = StrBuf;
						sPrint2 = "";
					}

					g.DrawString(sPrint1, fnt, new SolidBrush(col), mx + iWidth1 * j, my + i * iHeight1);
					g.DrawString(sPrint2, fnt, new SolidBrush(col), mx + iWidth1 * j, my + i * iHeight1 + iHeight1 / 2);

					col = Color.FromArgb(0,0, 0);
					g.DrawRectangle(new Pen(col), iWidth1 * j, i * iHeight1, iWidth1, iHeight1);
					tate ++;
				}
			}
		}
		/// <summary>
		/// Draws one page of items: names cut to 8 characters in the top half of the cell, and
		/// nonzero prices right-aligned at three quarters of the cell width in the bottom half,
		/// with grouping so 1200 shows as 1,200. The selected cell is highlighted only while the
		/// item grid has focus.
		/// </summary>
		private void plWash_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// カレントのGraphicsを取得して描画色を設定
			g = e.Graphics;
			Color col = new Color(); 
			
			g.Clear(Color.White);
			Font fnt = new Font("Tahoma", iFont , FontStyle.Bold);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			string StrBuf , sPrint1; 
			int mojisu;

			int tate = 0;
			for (int i = 0; i < Tate2; i++ )
			{
				for (int j = 0; j < Yoko2; j++)
				{
				
					// 外枠の描画
					if (tate + (Page2 - 1) * Disp_Max2 == Sel2 && Mode == "W")
						// 選択されると色を反転する
					{
						col = Color.FromArgb(128, 255, 192);
					}
					else
					{
						//　選択されていない場合
						col = Color.FromArgb(255, 255, 255);
					}
					g.FillRectangle(new SolidBrush(col), iWidth2 * j, i * iHeight2, iWidth2, iHeight2);

					col = Color.FromArgb(0,0, 0);

					StrBuf = Wash[tate];
					mojisu = StrBuf.Length;
					if (mojisu > 8 )
					{
						sPrint1 = StrBuf.Substring(0,8);
					}
					else
					{
						sPrint1 = StrBuf;
					}

					g.DrawString(sPrint1, fnt, new SolidBrush(col), mx + iWidth2 * j, my + i * iHeight2);

					if (Tanka[tate] != 0)
					{
						g.DrawString(Tanka[tate].ToString("#,###,###"), fnt, new SolidBrush(Color.Black), iWidth2 * j + iWidth2 * 3 / 4, my + i * iHeight2 + iHeight2 / 2, sf);
					}

					col = Color.FromArgb(0,0, 0);
					g.DrawRectangle(new Pen(col), iWidth2 * j, i * iHeight2, iWidth2, iHeight2);
					tate ++;
				}

			}
		}
		/// <summary>
		/// Setting dmax to 0 tells the caller that no lines are kept, including lines it passed in.
		/// The bottom panel is disabled so no further taps run while closing.
		/// </summary>
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			this.dmax = 0;
			Close();
		}

		/// <summary>
		/// Closes keeping dmax and TagSt for the caller.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Close();
		}
		/// <summary>
		/// Moves the category grid back a page, wrapping from page 1 to the last page, ceil(Kensu1
		/// / Disp_Max1); 13 categories give 3 pages. Sel1 keeps its absolute index.
		/// </summary>
		private void buttonUp1_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			
			int pmax = (Kensu1 + (Disp_Max1 - 1)) / Disp_Max1;
			if (Page1 > 1)
			{
				Page1--;
				BunruiRead(Page1);
				this.plBunrui.Refresh();
			}
			else
			{
				pmax = (Kensu1 + (Disp_Max1 - 1)) / Disp_Max1;
				Page1 = pmax;
				BunruiRead(Page1);
				this.plBunrui.Refresh();
			}
			plBottom.Enabled = true;
		}
		/// <summary>
		/// Moves the category grid forward a page, wrapping from the last page to page 1.
		/// </summary>
		private void buttonDw1_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			
			int pmax = (Kensu1 + (Disp_Max1 - 1)) / Disp_Max1;
			if (Page1 < pmax)
			{
				Page1 ++;
				BunruiRead(Page1);
				this.plBunrui.Refresh();
			}
			else
			{
				Page1=1;
				BunruiRead(Page1);
				this.plBunrui.Refresh();
			}
			plBottom.Enabled = true;
		}
		/// <summary>
		/// Pages the item list back, wrapping to the last page, and reloads through the reader Bflg
		/// names so the same source stays shown.
		/// </summary>
		private void buttonUp2_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			int pmax = (Kensu2 + (Disp_Max2 - 1)) / Disp_Max2;
			if (Page2 > 1)
			{
				Page2--;
				if (Bflg.Equals("w"))
				{
					WashRead(Sel1, Page2);
				}
				else if (Bflg.Equals("e"))
				{
					EveryRead(Page2);
				}
				else if (Bflg.Equals("s"))
				{
					StandRead(Page2);
				}
				else if (Bflg.Equals("t"))
				{
						WTempRead(Page2);
					}
				this.plWash.Refresh();
			}
			else
			{
				Page2 = pmax;
				if (Bflg.Equals("w"))
				{
					WashRead(Sel1, Page2);
				}
				else if (Bflg.Equals("e"))
				{
					EveryRead(Page2);
				}
				else if (Bflg.Equals("s"))
				{
					StandRead(Page2);
				}
				else if (Bflg.Equals("t"))
				{
					WTempRead(Page2);
				}
				this.plWash.Refresh();
			}

			plBottom.Enabled =true;
		}
		/// <summary>
		/// Pages the item list forward, wrapping from the last page to page 1.
		/// </summary>
		private void buttonDw2_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			int pmax = (Kensu2 + (Disp_Max2 - 1)) / Disp_Max2;
			if (Page2 < pmax)
			{
				Page2++;
				if (Bflg.Equals("w"))
				{
					WashRead(Sel1, Page2);
				}
				else if (Bflg.Equals("e"))
				{
					EveryRead(Page2);
				}
				else if (Bflg.Equals("s"))
				{
					StandRead(Page2);
				}
				else if (Bflg.Equals("t"))
				{
					WTempRead(Page2);
				}
				this.plWash.Refresh();
			}
			else
			{
				Page2 = 1;
				if (Bflg.Equals("w"))
				{
					WashRead(Sel1, Page2);
				}
				else if (Bflg.Equals("e"))
				{
					EveryRead(Page2);
				}
				else if (Bflg.Equals("s"))
				{
					StandRead(Page2);
				}
				else if (Bflg.Equals("t"))
				{
					WTempRead(Page2);
				}
				this.plWash.Refresh();
			}

			plBottom.Enabled =true;
		}

		/// <summary>
		/// Shows the customer's saved items from page 1 and clears both selections, so no cell is
		/// highlighted.
		/// </summary>
		private void buttonItumo_Click(object sender, System.EventArgs e)
		{
			this.plTop.Enabled = false;
			Bflg = "e";
			Mode = "W";
			Page2 = 1;
			EveryRead(Page2);
			Sel1 = -1;
			Sel2 = -1;
			this.plBunrui.Refresh();
			this.plWash.Refresh();
			this.plTop.Enabled = true;
		}

		/// <summary>
		/// Shows the stand list from page 1 and clears both selections.
		/// </summary>
		private void buttonStand_Click(object sender, System.EventArgs e)
		{
			this.plTop.Enabled = false;
			Bflg = "s";
			Mode = "W";
			Page2 = 1;
			StandRead(Page2);
			Sel1 = -1;
			Sel2 = -1;
			this.plBunrui.Refresh();
			this.plWash.Refresh();
			this.plTop.Enabled = true;
		}

		/// <summary>
		/// Maps the tap to a cell, row y / iHeight1 and column x / iWidth1, and selects it when it
		/// holds a category: with 31-pixel rows, y = 70 is row 2, which on page 2 is category 8.
		/// Its items then load from page 1 and focus moves to the category grid.
		/// </summary>
		private void plBunrui_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x = e.X;
			int y = e.Y; 

			int tate=y/iHeight1;
			int yoko=x/iWidth1;
		
			int ichi = tate * Yoko1 + yoko;

			if (tate < Tate1 && ichi + (Page1 - 1) * Disp_Max1 < Kensu1)
			{
				Sel1 = ichi + (Page1 - 1) * Disp_Max1;
				Sel2 = -1;
				Page2 = 1;
				Bflg = "w";
				WashRead(Sel1 , Page2);
				Mode = "B";
				this.plBunrui.Refresh();
				this.plWash.Refresh();
			}
		}
		/// <summary>
		/// Only highlights the tapped item; the pick happens on MouseUp. Focus moves to the item
		/// grid only when the cell has a record.
		/// </summary>
		private void plWash_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x = e.X;
			int y = e.Y; 

			int tate=y/iHeight2;
			int yoko=x/iWidth2;
		
			int ichi = tate * Yoko2 + yoko;

			if (ichi >= 0 && ichi < Disp_Max2 && ichi + (Page2 - 1) * Disp_Max2 < Kensu2)
			{
				Sel2 = ichi + (Page2 - 1) * Disp_Max2;
				if (Wrec[ichi] > 0)
				{
					Mode = "W";
					this.plWash.Refresh();
				}
			}
		}
		/// <summary>
		/// Picks the tapped item: WashGet builds Dtal2, the class 5 and 6 codes below set its
		/// price, and the line is appended to Dtal1, TagSt advanced and frmSetting opened. The
		/// Enter key in frmWashSel_KeyDown repeats these steps, so a change here must be made there
		/// too.
		/// </summary>
		private void plWash_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x,y,tate,yoko,ichi;

			x = e.X;
			y = e.Y; 

			tate = y / iHeight2;
			yoko = x / iWidth2;
		
			ichi = tate * Yoko2 + yoko;

			if (ichi >= 0 && ichi < Disp_Max2 && ichi + (Page2 - 1) * Disp_Max2 < Kensu2)
			{
				Sel2 = ichi + (Page2 - 1) * Disp_Max2;
				if (Wrec[ichi] > 0)
				{
					this.plWash.Refresh();

					TagNo = TagSt;
					WashGet(Wrec[ichi]);
					
					int Tnk,Wari,i,j,iSur;
					string keta;
					int tanka;
					if (Dtal2.BUNRUI.Equals("6") && Dtal2.BUNSEKI.Equals("85"))		// 割引
					{
						// For percentage items, the price WashGet read is the rate itself, so a
						// Tanpin of 10 means 10%.
						// With no earlier line, the amounts stay as WashGet read them.
						if (dmax - 1 >= 0)
						{
							iSur = 0;
							Wari = 0;
							for (i = dmax - 1; i >= 0; i--)
							{
								if (Dtal1[i].BUNRUI.Equals("1"))
								{
									Wari = int.Parse(Dtal1[i].KINGAKU);
									iSur = int.Parse(Dtal1[i].SURYO);
									break;
								}
							}
							// Percentage of the latest class 1 line's amount, multiplied before
							// dividing so the rate is kept: 1250 at 15% gives 187, negated to -187
							// before rounding.
							Tnk = Wari * Tanpin / 100 * -1;
							Tnk = RyorituCalc(Tnk);
							// A negative value with six zeros formats as a sign and six digits,
							// the same width as seven positive digits: -120 gives -000120.
							keta = Tnk < 0 ? "000000" : "0000000";
							Dtal2.SNAME = Dtal2.SNAME.Trim() + " "+ Tanpin + "%";
							if (iSur == 0)
							{
								Dtal2.TANKA = Tnk.ToString(keta); 
							}
							else
							{
								// Unit price is the amount per piece, truncated: -125 over 2
								// pieces gives -62.
								Dtal2.TANKA = (Tnk / iSur).ToString(keta); 
							}
							Dtal2.KINGAKU = Tnk.ToString(keta);
						}
					}
					else if (Dtal2.BUNRUI.Equals("6") && Dtal2.BUNSEKI.Equals("86"))		// 割増
					{
						if (dmax - 1 >= 0)
						{
							iSur = 0;
							Wari = 0;
							for (j = dmax - 1; j >= 0; j--)
							{
								if (Dtal1[j].BUNRUI.Equals("1"))
								{
									Wari = int.Parse(Dtal1[j].KINGAKU);
									iSur = int.Parse(Dtal1[j].SURYO);
									break;
								}
							}
							Tnk = Wari * Tanpin / 100 ;
							Tnk = RyorituCalc(Tnk);
							keta = Tnk < 0 ? "000000" : "0000000";
							Dtal2.SNAME = Dtal2.SNAME.Trim() + " "+ Tanpin + "%";
							if (iSur == 0)
							{
								Dtal2.TANKA = Tnk.ToString(keta); 
							}
							else
							{
								Dtal2.TANKA = (Tnk / iSur).ToString(keta); 
							}
							Dtal2.KINGAKU = Tnk.ToString(keta);
						}
					}
					else if (Dtal2.BUNRUI.Equals("5") && Dtal2.BUNSEKI.Equals("83"))		// 割引
					{
						if (dmax - 1 >= 0)
						{
							// For class 5 the price read is a fixed amount, negated for a
							// discount.
							Wari = Tanpin * -1;
							keta = Wari < 0 ? "000000" : "0000000";
							Dtal2.TANKA = Wari.ToString(keta); 
							Dtal2.KINGAKU = Wari.ToString(keta);
						}
					}
					else if (Dtal2.BUNRUI.Equals("5") && Dtal2.BUNSEKI.Equals("84"))	// 割増
					{
						if (dmax - 1 >= 0)
						{
							Wari = Tanpin;
							keta = Wari < 0 ? "000000" : "0000000";
							Dtal2.TANKA = Wari.ToString(keta); 
							Dtal2.KINGAKU = Wari.ToString(keta);
						}
					}
					else
					{
						// Other items: a positive customer price that differs from the list price
						// replaces both price and amount, and TKBN 5 marks the line.
						tanka = TankaGet(Cl_P,Wrec[ichi]);
						if (tanka > 0 && tanka != int.Parse( Dtal2.TANKA.Trim()) )
						{
							keta = "0000000" ;
							Dtal2.TANKA = tanka.ToString(keta); 
							Dtal2.KINGAKU = tanka.ToString(keta);
							Dtal2.TKBN = "5";
						}
					}

					Dtal1[dmax].TAG = Dtal2.TAG;
					Dtal1[dmax].SBAN = Dtal2.SBAN;
					Dtal1[dmax].BUNRUI = Dtal2.BUNRUI;
					Dtal1[dmax].BUNSEKI = Dtal2.BUNSEKI;
					Dtal1[dmax].ARAI = Dtal2.ARAI;
					Dtal1[dmax].ZKBN = Dtal2.ZKBN;
					Dtal1[dmax].IRO = Dtal2.IRO;
					Dtal1[dmax].GARA = Dtal2.GARA;
					Dtal1[dmax].SNAME = Dtal2.SNAME;
					Dtal1[dmax].SURYO = Dtal2.SURYO;
					Dtal1[dmax].TANKA = Dtal2.TANKA;
					Dtal1[dmax].KINGAKU = Dtal2.KINGAKU;
					Dtal1[dmax].SIYO = Dtal2.SIYO;
					Dtal1[dmax].TKBN = Dtal2.TKBN;
					Dtal1[dmax].KIZU = Dtal2.KIZU;
					Dtal1[dmax].SIMI = Dtal2.SIMI;
					Dtal1[dmax].BTN = Dtal2.BTN;
					Dtal1[dmax].KYU = Dtal2.KYU;
					Dtal1[dmax].YOTEIBI = Dtal2.YOTEIBI;
					Dtal1[dmax].YOTEIJI = Dtal2.YOTEIJI;
					// Incremented before SettingSub, so its Dtal1[dmax - 1] is the line just
					// added.
					dmax++;
					this.plDtal.Refresh();
					// Computed here so the tags stay reserved when frmSetting returns something
					// other than ok, del or can; SettingSub recomputes TagSt for those three.
					TagSt = TagNo;

					if (int.Parse(Dtal2.SURYO) > 0)
					{
						if (Dtal2.BUNRUI.Equals("1") && int.Parse(Dtal2.SIYO) == 0)
						{
							TagSt = TagNo + 1;
						}
						else
						{
							TagSt = TagNo + int.Parse(Dtal2.SURYO) * int.Parse(Dtal2.SIYO);
						}
					}
					if (TagSt > 9999)
					{
						TagSt = TagSt - 9999;
					}
			
					SettingSub();
				}
			}
		}
		/// <summary>
		/// Integer division leaves spare pixels at the bottom outside every cell;
		/// plBunrui_MouseDown rejects taps there through its row check.
		/// </summary>
		private void plBunrui_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plBunrui.Width;
			windowHeight = plBunrui.Height;

			iWidth1 = windowWidth / Yoko1;
			iHeight1 = windowHeight / Tate1;

		}

		/// <summary>
		/// Same for the item grid; its tap handlers reject the spare strip through the cell index
		/// bound.
		/// </summary>
		private void plWash_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plWash.Width;
			windowHeight = plWash.Height;
			iWidth2 = windowWidth / Yoko2;
			iHeight2 = windowHeight / Tate2;
		}

		/// <summary>
		/// Asks for search text and, on ok, rebuilds wtemp.txt for the trimmed text and shows page
		/// 1 of the matches. Cancelling leaves the list as it was; Mode and Sel2 are not reset.
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			string KBN="";
			string Moji="";

			MojiInput.frmMojiInput Moji1 = new MojiInput.frmMojiInput(); 


			Moji1.Text = "預り品検索";
			Moji1.Moji = Moji;
			Moji1.disp();

			Moji1.ShowDialog();
			Moji     = Moji1.Moji;
			KBN = Moji1.Ret;
			Moji1.Dispose();

			if (KBN.Equals("ok"))
			{
				Bflg = "t";
				Page2 = 1;
				WTempMake(Moji.Trim());
				WTempRead(Page2);
				this.plWash.Refresh();
			}
		}

		private void plDtal_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Dtal2 holds a line once one is picked here; a caller's lines (dmax > 0 on opening)
			// leave it empty, and the tap then does nothing, as with no line at all.
			if (dmax > 0 && Dtal2.SBAN != null)
			{
				SettingSub();
			}
		}

		/// <summary>
		/// Up and Down move the selection in the focused grid by one entry across page boundaries,
		/// recomputing the page as index / page size + 1 (Sel2 6 is page 2) and reloading it. Left
		/// and Right move focus between the grids, and Enter in the item grid picks the selected
		/// item as plWash_MouseUp does.
		/// </summary>
		private void frmWashSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int i;
			int j,jSu;
			int tanka;

			if (e.KeyCode == Keys.Up)
			{
				switch (Mode)
				{
					case "B":
						// Moving in the category grid reloads only categories; frmWashSel_KeyUp
						// then loads the items of the new category.
						if (Sel1 > 0)
						{
							Sel1 = Sel1 - 1;
							Page1 = Sel1 / Disp_Max1 + 1;
							BunruiRead(Page1);
							this.plBunrui.Refresh();
						}
						break;
					case "W":
						if (Sel2 > 0)
						{
							Sel2 = Sel2 - 1;
							Page2 = Sel2 / Disp_Max2 + 1;
							if (Bflg.Equals("w"))
							{
								WashRead(Sel1, Page2);
							}
							else if (Bflg.Equals("e"))
								{
									EveryRead(Page2);
								}
							else if (Bflg.Equals("s"))
							{
								StandRead(Page2);
							}
							else if (Bflg.Equals("t"))
							{
								WTempRead(Page2);
							}
							this.plWash.Refresh();
						}
						break;
				}
			}
			if (e.KeyCode == Keys.Down)
			{
				switch (Mode)
				{
					case "B":
						if (Sel1 < Kensu1 - 1)
						{
							Sel1 = Sel1 + 1;
							Page1 = Sel1 / Disp_Max1 + 1;
							BunruiRead(Page1);
							this.plBunrui.Refresh();
						}
						break;
					case "W":
						if (Sel2 < Kensu2 - 1)
						{
							Sel2 = Sel2 + 1;
							Page2 = Sel2 / Disp_Max2 + 1;
							if (Bflg.Equals("w"))
							{
								WashRead(Sel1, Page2);
							}
							else if (Bflg.Equals("e"))
							{
								EveryRead(Page2);
							}
							else if (Bflg.Equals("s"))
							{
								StandRead(Page2);
							}
							else if (Bflg.Equals("t"))
							{
								WTempRead(Page2);
							}
							this.plWash.Refresh();
						}
						break;
				}
			}
			if (e.KeyCode == Keys.Left)
			{
				if (Mode == "W")
				{
					Mode = "B";
					Sel2 = -1;
					this.plBunrui.Refresh();
					this.plWash.Refresh();
				}
			}
			if (e.KeyCode == Keys.Right)
			{
				if (Mode == "B")
				{
					Mode = "W";
					this.plBunrui.Refresh();
					// Entering the item list selects the first item of the page shown only when
					// the list is not empty.
					if (Kensu2 > 0)
					{
						Sel2 = (Page2 - 1) * Disp_Max2;
					}
					this.plWash.Refresh();
				}
			}
			if (e.KeyCode == Keys.Enter)
			{
				switch (Mode)
				{
					case "W":

						if (Sel2 >= 0 && Sel2 < Kensu2)
						{
							// Absolute selection to cell: Sel2 8 on page 2 is cell 2.
							i = Sel2 - (Page2 - 1) * Disp_Max2;
							if (Wrec[i] > 0 )
							{
								this.plWash.Refresh();

								TagNo = TagSt;
								WashGet(Wrec[i]);
					
								int Tnk,Wari;
								string keta;
								if (Dtal2.BUNRUI.Equals("6") && Dtal2.BUNSEKI.Equals("85"))			// 割引
								{
									if (dmax - 1 >= 0)
									{
										jSu = 0;
										Wari = 0;
										for (j = dmax - 1; j >= 0; j--)
										{
											if (Dtal1[j].BUNRUI.Equals("1"))
											{
												Wari = int.Parse(Dtal1[j].KINGAKU);
												jSu = int.Parse(Dtal1[j].SURYO);
												break;
											}
										}
										Tnk = Wari * Tanpin / 100 * -1;
										Tnk = RyorituCalc(Tnk);
										keta = Tnk < 0 ? "000000" : "0000000";
										Dtal2.SNAME = Dtal2.SNAME.Trim() + " "+ Tanpin + "%";
										if ( jSu == 0)
										{
											Dtal2.TANKA = Tnk.ToString(keta); 
										}
										else
										{
											Dtal2.TANKA = ( Tnk / jSu ).ToString(keta); 
										}
										Dtal2.KINGAKU = Tnk.ToString(keta); 
									}
								}
								else if (Dtal2.BUNRUI.Equals("6") && Dtal2.BUNSEKI.Equals("86"))	// 割増
								{
									if (dmax - 1 >= 0)
									{
										jSu = 0;
										Wari = 0;
										for (j = dmax - 1; j >= 0; j--)
										{
											if (Dtal1[j].BUNRUI.Equals("1"))
											{
												Wari = int.Parse(Dtal1[j].KINGAKU);
												jSu = int.Parse(Dtal1[j].SURYO);
												break;
											}
										}
										Tnk = Wari * Tanpin / 100 ;
										Tnk = RyorituCalc(Tnk);
										keta = Tnk < 0 ? "000000" : "0000000";
										Dtal2.SNAME = Dtal2.SNAME.Trim() + " "+ Tanpin + "%";
										if ( jSu == 0)
										{
											Dtal2.TANKA = Tnk.ToString(keta); 
										}
										else
										{
											Dtal2.TANKA = ( Tnk / jSu ).ToString(keta); 
										}
										Dtal2.KINGAKU = Tnk.ToString(keta); 
									}
								}
								else if (Dtal2.BUNRUI.Equals("5") && Dtal2.BUNSEKI.Equals("83"))	// 割引
								{
									if (dmax - 1 >= 0)
									{
										Wari = Tanpin * -1;
										keta = Wari < 0 ? "000000" : "0000000";
										Dtal2.TANKA = Wari.ToString(keta); 
										Dtal2.KINGAKU = Wari.ToString(keta); 
									}
								}
								else if (Dtal2.BUNRUI.Equals("5") && Dtal2.BUNSEKI.Equals("84"))	// 割増
								{
									if (dmax - 1 >= 0)
									{
										Wari = Tanpin ;
										keta = Wari < 0 ? "000000" : "0000000";
										Dtal2.TANKA = Wari.ToString(keta); 
										Dtal2.KINGAKU = Wari.ToString(keta); 
									}
								}
								else
								{
									tanka = TankaGet(Cl_P,Wrec[i]);
									if (tanka > 0 && tanka != int.Parse( Dtal2.TANKA.Trim()) )
									{
										keta = "0000000" ;
										Dtal2.TANKA = tanka.ToString(keta); 
										Dtal2.KINGAKU = tanka.ToString(keta);
										Dtal2.TKBN = "5";
									}
								}
								Dtal1[dmax].TAG = Dtal2.TAG;
								Dtal1[dmax].SBAN = Dtal2.SBAN;
								Dtal1[dmax].BUNRUI = Dtal2.BUNRUI;
								Dtal1[dmax].BUNSEKI = Dtal2.BUNSEKI;
								Dtal1[dmax].ARAI = Dtal2.ARAI;
								Dtal1[dmax].ZKBN = Dtal2.ZKBN;
								Dtal1[dmax].IRO = Dtal2.IRO;
								Dtal1[dmax].GARA = Dtal2.GARA;
								Dtal1[dmax].SNAME = Dtal2.SNAME;
								Dtal1[dmax].SURYO = Dtal2.SURYO;
								Dtal1[dmax].TANKA = Dtal2.TANKA;
								Dtal1[dmax].KINGAKU = Dtal2.KINGAKU;
								Dtal1[dmax].SIYO = Dtal2.SIYO;
								Dtal1[dmax].TKBN = Dtal2.TKBN;
								Dtal1[dmax].KIZU = Dtal2.KIZU;
								Dtal1[dmax].SIMI = Dtal2.SIMI;
								Dtal1[dmax].BTN = Dtal2.BTN;
								Dtal1[dmax].KYU = Dtal2.KYU;
								Dtal1[dmax].YOTEIBI = Dtal2.YOTEIBI;
								Dtal1[dmax].YOTEIJI = Dtal2.YOTEIJI;
								dmax++;
								this.plDtal.Refresh();
								TagSt = TagNo;

								if (int.Parse(Dtal2.SURYO) > 0)
								{
									if (Dtal2.BUNRUI.Equals("1") && int.Parse(Dtal2.SIYO) == 0)
									{
										TagSt = TagNo + 1;
									}
									else
									{
										TagSt = TagNo + int.Parse(Dtal2.SURYO) * int.Parse(Dtal2.SIYO);
									}
								}
								if (TagSt > 9999)
								{
									TagSt = TagSt - 9999;
								}
			
								SettingSub();
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// On any key release while the category grid has focus, reloads page 1 of Sel1's items and
		/// clears Sel2. Right switches focus on KeyDown first, so its release reloads nothing; Left
		/// gives the categories focus, so its release shows Sel1's items.
		/// </summary>
		private void frmWashSel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (Mode)
			{
				case "B":
					if (Sel1 >= 0 && Sel1 < Kensu1)
					{
						Bflg = "w";
						Sel2 = -1;
						Page2 = 1;
						WashRead(Sel1, Page2);
						this.plWash.Refresh();
					}
					break;
			}
		}

		/// <summary>
		/// A height of 400 or more gives Height / 80 above 4 and 11-point text; 399 gives 4 and
		/// stays at 9.
		/// </summary>
		private void frmWashSel_Resize(object sender, System.EventArgs e)
		{
			if (this.Height / 80 > 4)
			{
				iFont = 11;
			}
			else
			{
				iFont = 9;
			}
		}

		/// <summary>
		/// Sets the title and shows the stand list.
		/// </summary>
		private void frmWashSel_Load(object sender, System.EventArgs e)
		{
			this.Text = KNAME;
			disp();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
		/// Lays out the top strip with the three source buttons and the line panel, the bottom
		/// strip with paging and close buttons, and the category grid docked left of the item grid;
		/// the two menu entries call the same handlers as the Cancel and OK buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonItumo = new System.Windows.Forms.Button();
			this.plTop = new System.Windows.Forms.Panel();
			this.plDtal = new System.Windows.Forms.Panel();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.buttonStand = new System.Windows.Forms.Button();
			this.buttonUp1 = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonUp2 = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonDw2 = new System.Windows.Forms.Button();
			this.buttonDw1 = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plWash = new System.Windows.Forms.Panel();
			this.plBunrui = new System.Windows.Forms.Panel();
			this.plTop.SuspendLayout();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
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
			this.menuItem2.Text = "小計";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonItumo
			// 
			this.buttonItumo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonItumo.Location = new System.Drawing.Point(3, 3);
			this.buttonItumo.Name = "buttonItumo";
			this.buttonItumo.Size = new System.Drawing.Size(55, 32);
			this.buttonItumo.TabIndex = 0;
			this.buttonItumo.TabStop = false;
			this.buttonItumo.Text = "いつも";
			this.buttonItumo.Click += new System.EventHandler(this.buttonItumo_Click);
			// 
			// plTop
			// 
			this.plTop.Controls.Add(this.plDtal);
			this.plTop.Controls.Add(this.buttonSearch);
			this.plTop.Controls.Add(this.buttonStand);
			this.plTop.Controls.Add(this.buttonItumo);
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// plDtal
			// 
			this.plDtal.Dock = System.Windows.Forms.DockStyle.Right;
			this.plDtal.Location = new System.Drawing.Point(184, 0);
			this.plDtal.Name = "plDtal";
			this.plDtal.Size = new System.Drawing.Size(56, 40);
			this.plDtal.Paint += new System.Windows.Forms.PaintEventHandler(this.plDtal_Paint);
			this.plDtal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plDtal_MouseUp);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonSearch.Location = new System.Drawing.Point(123, 3);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(55, 32);
			this.buttonSearch.TabIndex = 2;
			this.buttonSearch.TabStop = false;
			this.buttonSearch.Text = "検索";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// buttonStand
			// 
			this.buttonStand.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonStand.Location = new System.Drawing.Point(63, 3);
			this.buttonStand.Name = "buttonStand";
			this.buttonStand.Size = new System.Drawing.Size(55, 32);
			this.buttonStand.TabIndex = 1;
			this.buttonStand.TabStop = false;
			this.buttonStand.Text = "定番";
			this.buttonStand.Click += new System.EventHandler(this.buttonStand_Click);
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
			this.buttonOk.Text = "小計";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.plWash);
			this.plFill.Controls.Add(this.plBunrui);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			// 
			// plWash
			// 
			this.plWash.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plWash.Location = new System.Drawing.Point(58, 0);
			this.plWash.Name = "plWash";
			this.plWash.Size = new System.Drawing.Size(182, 188);
			this.plWash.Paint += new System.Windows.Forms.PaintEventHandler(this.plWash_Paint);
			this.plWash.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plWash_MouseDown);
			this.plWash.Resize += new System.EventHandler(this.plWash_Resize);
			this.plWash.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plWash_MouseUp);
			// 
			// plBunrui
			// 
			this.plBunrui.Dock = System.Windows.Forms.DockStyle.Left;
			this.plBunrui.Location = new System.Drawing.Point(0, 0);
			this.plBunrui.Name = "plBunrui";
			this.plBunrui.Size = new System.Drawing.Size(58, 188);
			this.plBunrui.Paint += new System.Windows.Forms.PaintEventHandler(this.plBunrui_Paint);
			this.plBunrui.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plBunrui_MouseDown);
			this.plBunrui.Resize += new System.EventHandler(this.plBunrui_Resize);
			// 
			// frmWashSel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmWashSel";
			this.Text = "預り品選択";
			this.Load += new System.EventHandler(this.frmWashSel_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmWashSel_KeyUp);
			this.Resize += new System.EventHandler(this.frmWashSel_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWashSel_KeyDown);
			this.plTop.ResumeLayout(false);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
