/*
 * Shows one customer's run of return-slip records from return.txt as a paged list that can be
 * tapped, and lets the user mark items and commit them as returned. After Point and KBAN are set,
 * disp() sizes and fills the RetSlip1 array through ReturnCount and ReturnRead. plFill_Resize
 * builds an offscreen bitmap that vg_Paint draws into and plFill_Paint copies to the screen. Each
 * slip's SW value is the shared state: taps toggle it, ReturnWrite and CancelWrite stamp or clear
 * the return date in return.txt according to it, and the print jobs choose their rows by it. A
 * confirmed return also stamps the date into client.txt, reads the customer's billing flag, writes
 * a printer-command file print.txt through com.EscP and passes Path to PrintLib.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace WashRet
{
	/// <summary>
	/// Point, KBAN and KNAME are public and are read by disp and Load, so they must hold the
	/// customer's values before those run.
	/// </summary>
	public class frmWashRet : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonDw;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Button buttonList;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Offscreen bitmap sized to plFill; vg draws into it, and g is the Paint event's Graphics
		/// that copies it to the panel.
		/// </summary>
		private Image offImg;
		private Graphics vg;
		private Graphics g;
		int windowWidth; // プレーンのクライアント領域の幅
		int windowHeight; // プレーンのクライアント領域の高さ
		int iWidth; //描画範囲の幅
		int iHeight; //描画範囲の高さ
		/// <summary>
		/// Font size in points for the list; frmWashRet_Resize switches it between 9 and 11.
		/// </summary>
		private int iFont = 9;
		/// <summary>
		/// Yoko splits the panel width into 6 equal columns and Tate splits its height into 7 rows,
		/// so one page shows 7 slips; mx and my are the pixel inset of text within a row.
		/// </summary>
		private int Yoko = 6;
		private int Tate = 7;
		private int mx = 2;
		private int my = 2;

		/// <summary>
		/// 1-based record number in return.txt where the scan for this customer starts; 0 makes
		/// ReturnCount report no slips.
		/// </summary>
		public int Point = 0;
		/// <summary>
		/// Customer code compared as text with bytes 17-20 of each return record, so it must be
		/// exactly four characters as stored; int.Parse of it also gives the 1-based record number
		/// in client.txt.
		/// </summary>
		public string KBAN = "";
		public string KNAME = "";

		private string Path;

		/// <summary>
		/// Number of matching records found by ReturnCount; RetSlip1 is allocated with this length,
		/// and every loop over slips is bounded by it.
		/// </summary>
		private int Ret_Max = 0;
		/// <summary>
		/// SW states: -1 not shipped (no SIABI), 0 shipped but deselected, 1 shipped and selected
		/// for return, 11 unshipped but selected, 2 returned before this form opened, 22 returned
		/// in this session.
		/// </summary>
		private com.RetSlip[] RetSlip1;
		private string Today,Jikan;
		private string TantoName;
		private ArrayList Corp2 = new ArrayList();
		private int Zeiritu = 5;
		/// <summary>
		/// Torihiki is the customer's one-digit billing flag read by ClientGet (default 1) and
		/// gates the tax lines of PrintJob3; Nohin, Seikyu and NyukinZumi are set by PrintJob3 and
		/// passed to the receipt form.
		/// </summary>
		private int Torihiki, S_Zenkai, Nohin,Seikyu,NyukinZumi;

		/// <summary>
		/// 1-based page index into RetSlip1, with Tate rows per page.
		/// </summary>
		private int Now_Page = 1;
		/// <summary>
		/// False until the OK button performs a return and true after one, so the same button then
		/// cancels it.
		/// </summary>
		private bool BtnSw = false;

		public frmWashRet()
		{
			InitializeComponent();
			
			// init runs after InitializeComponent and sets Path, which every file method uses.
			init();
		}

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

		#region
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
			this.buttonList = new System.Windows.Forms.Button();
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
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			//
			//menuItem2
			//
			this.menuItem2.Text = "返却";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(39, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(50, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			//
			//buttonUp
			//
			this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonUp.Location = new System.Drawing.Point(3, 3);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(32, 32);
			this.buttonUp.TabIndex = 3;
			this.buttonUp.TabStop = false;
			this.buttonUp.Text = "▲";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			//
			//buttonDw
			//
			this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDw.Location = new System.Drawing.Point(205, 3);
			this.buttonDw.Name = "buttonDw";
			this.buttonDw.Size = new System.Drawing.Size(32, 32);
			this.buttonDw.TabIndex = 4;
			this.buttonDw.TabStop = false;
			this.buttonDw.Text = "▼";
			this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(93, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(50, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "返却";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonList);
			this.plBottom.Controls.Add(this.buttonDw);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Controls.Add(this.buttonUp);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonList
			// 
			this.buttonList.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonList.Location = new System.Drawing.Point(149, 3);
			this.buttonList.Name = "buttonList";
			this.buttonList.Size = new System.Drawing.Size(50, 32);
			this.buttonList.TabIndex = 2;
			this.buttonList.TabStop = false;
			this.buttonList.Text = "リスト";
			this.buttonList.Click += new System.EventHandler(this.buttonList_Click);
			// 
			// plFill
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			this.plFill.MouseDown +=new MouseEventHandler(plFill_MouseDown);
			this.plFill.Resize +=new System.EventHandler(plFill_Resize);
			//
			//frmWashRet
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "frmWashRet";
			this.Text = "返却処理";
			this.Load += new System.EventHandler(this.frmWashRet_Load);
			this.Closing +=new CancelEventHandler(this.frmWashRet_Closing);
			this.Resize +=new System.EventHandler(this.frmWashRet_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWashRet_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Loads Path, the staff name printed as 担当 on every slip, and the Corp2 lines printed
		/// under each slip title, all through IniLib.
		/// </summary>
		public void init()
		{
			com.IniLib ini = new com.IniLib();
			Path = ini.GetPath();
			ini.NowTantoRead(Path);
			TantoName = ini.TantoName;
			ini.Corp2Open(Path);
			Corp2 = ini.Corp2;
			// The tax rate from env.ini (a percent) used in PrintJob3.
			ini.EnvRead(Path);
			Zeiritu = ini.Zeiritu;
			ini = null;
		}
		/// <summary>
		/// Rebuilds the slip array: counts first, allocates and pre-fills every slot with zeroed
		/// fields and SW -1, then overwrites the slots from the file only when some records
		/// matched.
		/// </summary>
		public void disp()
		{
			ReturnCount();

			RetSlip1 = new com.RetSlip[Ret_Max];

			// The zero-filled defaults keep the int.Parse calls in vg_Paint and the print jobs
			// valid for any slot that ReturnRead leaves untouched.
			for(int i = 0 ; i < Ret_Max ; i++ )
			{
				RetSlip1[i] = new com.RetSlip();
				RetSlip1[i].SW       = -1;
				RetSlip1[i].DENNO    = "0000000";
				RetSlip1[i].EDA      = "00";
				RetSlip1[i].UKEBI    = "00000000";
				RetSlip1[i].KBAN     = "0000";
				RetSlip1[i].TAG      = "0000";
				RetSlip1[i].SBAN     = "0000";
				RetSlip1[i].IRO      = "00";
				RetSlip1[i].GARA     = "00";
				RetSlip1[i].SURYO    = "00000";
				RetSlip1[i].SIYO     = "00";
				RetSlip1[i].SIABI    = "00000000";
				RetSlip1[i].HENBI    = "00000000";
				RetSlip1[i].KINGAKU  = "0000000";
				RetSlip1[i].COMMENT  = "";
				RetSlip1[i].HINMEI   = "";
				RetSlip1[i].ZKBN     = "0";
			}

			// With no matches the array has length 0 and ReturnRead is skipped.
			if( Ret_Max > 0 )
			{
				ReturnRead();
			}
		}

		/// <summary>
		/// Stamps Today (yyyyMMdd, 8 characters, exactly the HENBI field width) and Jikan (HHmmss);
		/// ReturnWrite, ClientUpdate and every print job read them, so this must run before them.
		/// </summary>
		public void Common()
		{
			DateTime TimeSt = DateTime.Now;
			Today = TimeSt.ToString("yyyyMMdd");
			Jikan = TimeSt.ToString("HHmmss");
		}

		/// <summary>
		/// Counts the customer's slips with the same scan that ReturnRead uses, so the two stay in
		/// step: start at record Point, skip non-matching records until the first match, count
		/// matches, and stop at the first non-match after that.
		/// </summary>
		public void ReturnCount()
		{
			FileInfo fi = new FileInfo(Path + @"/return.txt");

			if( !fi.Exists )
			{
				Ret_Max = 0;
				return;
			}
			if( Point == 0 )
			{
				Ret_Max = 0;
				return;
			}
			try
			{
				// Records are fixed at 113 bytes, and record n (1-based) starts at (n - 1) * 113;
				// for example, Point 3 seeks to byte 226.
				byte[] rbuff    = new byte[113];
				string bbuff;
				int    iCount   = 0;

				FileStream ssFile   = new FileStream(Path + @"/return.txt",FileMode.Open,FileAccess.Read, FileShare.Read);
				ssFile.Seek((Point - 1) * 113,SeekOrigin.Begin);
				// Only a zero-byte read ends the loop, so a short final record is still examined.
				while(ssFile.Read(rbuff, 0, 113) != 0)
				{
					bbuff    = System.Text.Encoding.UTF8.GetString(rbuff,17,4);
					if(bbuff.Equals(KBAN))
					{
						iCount++;
					}
					else if(iCount > 0)
					{
						// Matches must be contiguous: the first different code after a match ends
						// the run.
						break;
					}
				}
				Ret_Max  = iCount;
		        ssFile.Close();
			}
			catch(System.Exception err)
			{
                // On a read error Ret_Max keeps the value it had before this call.
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ReturnCount]");
			}
		}

		/// <summary>
		/// Fills RetSlip1 from the matching records and sets each SW from the dates: 1 by default,
		/// -1 when SIABI (bytes 40-47) is blank, and 2 when HENBI (bytes 48-55) is filled, with the
		/// last check winning.
		/// </summary>
		public void ReturnRead()
		{
			try
			{
				byte[] rbuff    = new byte[113];
				string bbuff;
				int    iCount   = 0;
				int    iSiban;
				if( Point == 0 )
				{
					return;
				}
				// wash.txt is opened here to look up each slip's ZKBN by its SBAN number.
				FileStream wFile   = new FileStream(Path + @"/wash.txt",FileMode.Open,FileAccess.Read, FileShare.Read);
				FileStream ssFile   = new FileStream(Path + @"/return.txt",FileMode.Open,FileAccess.Read, FileShare.Read);
				ssFile.Seek((Point - 1) * 113,SeekOrigin.Begin);
				while(ssFile.Read(rbuff, 0, 113) != 0)
				{
					bbuff    = System.Text.Encoding.UTF8.GetString(rbuff,17,4);
					if(bbuff.Equals(KBAN))
					{
						RetSlip1[iCount].SW       = 1;
						RetSlip1[iCount].DENNO    = System.Text.Encoding.UTF8.GetString(rbuff,0,7);
						RetSlip1[iCount].EDA      = System.Text.Encoding.UTF8.GetString(rbuff,7,2);
						RetSlip1[iCount].UKEBI    = System.Text.Encoding.UTF8.GetString(rbuff,9,8);
						RetSlip1[iCount].KBAN     = System.Text.Encoding.UTF8.GetString(rbuff,17,4);
						RetSlip1[iCount].TAG      = System.Text.Encoding.UTF8.GetString(rbuff,21,4);
						RetSlip1[iCount].SBAN     = System.Text.Encoding.UTF8.GetString(rbuff,25,4);
						RetSlip1[iCount].IRO      = System.Text.Encoding.UTF8.GetString(rbuff,29,2);
						RetSlip1[iCount].GARA     = System.Text.Encoding.UTF8.GetString(rbuff,31,2);
						RetSlip1[iCount].SURYO    = System.Text.Encoding.UTF8.GetString(rbuff,33,5);
						RetSlip1[iCount].SIYO     = System.Text.Encoding.UTF8.GetString(rbuff,38,2);
						RetSlip1[iCount].SIABI    = System.Text.Encoding.UTF8.GetString(rbuff,40,8);
						RetSlip1[iCount].KINGAKU  = System.Text.Encoding.UTF8.GetString(rbuff,56,7);
						RetSlip1[iCount].COMMENT  = System.Text.Encoding.UTF8.GetString(rbuff,63,24);
						RetSlip1[iCount].HINMEI   = System.Text.Encoding.UTF8.GetString(rbuff,87,24);
						//色ぬき
						if( System.Text.Encoding.UTF8.GetString(rbuff,40,8).Trim().Equals("") )
						{
							// A slip with no SIABI date is shown as 未出庫 and starts unselected.
							RetSlip1[iCount].SW = -1;
						}
						RetSlip1[iCount].HENBI    = System.Text.Encoding.UTF8.GetString(rbuff,48,8);
						//返却済
						if( !System.Text.Encoding.UTF8.GetString(rbuff,48,8).Trim().Equals("") )
						{
							// Already-returned slips take SW 2, which taps and ReturnWrite leave
							// alone.
							RetSlip1[iCount].SW = 2;
						}
						// SBAN 0 means no wash record, so ZKBN keeps its default "0".
						iSiban = int.Parse(System.Text.Encoding.UTF8.GetString(rbuff,25,4));
						if(iSiban > 0)
						{
							// wash.txt records are WashLen + 2 bytes each; record SBAN is read
							// into rbuff only after every field of the current slip has been
							// copied out, and the next loop pass refills the buffer from
							// return.txt.
							wFile.Seek((iSiban - 1) * (com.MyLib.WashLen + 2) ,SeekOrigin.Begin);
							if(wFile.Read(rbuff, 0, com.MyLib.WashLen + 2) != 0)
							{
								// Byte 34 of the wash record is the ZKBN flag; "2" makes PrintJob3
								// add tax for the item.
								RetSlip1[iCount].ZKBN = System.Text.Encoding.UTF8.GetString(rbuff,34,1);
							}
						}
						iCount++;
					}
					else if(iCount > 0)
					{
						break;
					}
				}
		        wFile.Close();
		        ssFile.Close();
			}
			catch(System.Exception err)
			{
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ReturnRead]");
			}
		}

		/// <summary>
		/// For each slip in SW 1 or 11, writes Today over its 8-byte HENBI field at offset 48 and
		/// marks it 22; slip i is written at record Point + i, so Point 5 and i 2 give (2 + 4) *
		/// 113 + 48 = 726.
		/// </summary>
		public void ReturnWrite()
		{
			try
			{
				byte[] rec    = new byte[113];
				FileStream ssFile = new FileStream(Path + @"/return.txt", FileMode.Open,FileAccess.ReadWrite, FileShare.Read);

				for(int i = 0 ; i < Ret_Max ; i++)
				{
					// Slips in SW 0, -1, 2 or 22 are left as they are.
					if(RetSlip1[i].SW == 1 || RetSlip1[i].SW == 11)
					{
						RetSlip1[i].SW = 22;
						ssFile.Seek((i + Point - 1) * 113 + 48 ,SeekOrigin.Begin);
						rec = System.Text.Encoding.UTF8.GetBytes(Today);
						ssFile.Write(rec,0,rec.Length);
					}
				}
		        ssFile.Close();
			}
			catch(System.Exception err)
			{
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ReturnWrite]");
			}
		}

		/// <summary>
		/// Undoes ReturnWrite: each SW 22 slip gets eight spaces in HENBI and goes back to SW 1, so
		/// slips that were 11 come back as 1; client.txt is not touched.
		/// </summary>
		public void CancelWrite()
		{
			try
			{
				byte[] rec    = new byte[113];
				FileStream ssFile   = new FileStream(Path + @"/return.txt", FileMode.Open,FileAccess.ReadWrite, FileShare.Read);

				for(int i = 0 ; i < Ret_Max ; i++)
				{
					if(RetSlip1[i].SW == 22)
					{
						RetSlip1[i].SW = 1;
						ssFile.Seek((i + Point - 1) * 113 + 48 ,SeekOrigin.Begin);
						rec = System.Text.Encoding.UTF8.GetBytes("        ");
						ssFile.Write(rec,0,rec.Length);
					}
				}
		        ssFile.Close();
			}
			catch(System.Exception err)
			{
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[CancelWrite]");
			}
		}

		/// <summary>
		/// Writes Today at byte 206 of the customer's client.txt record, which is record KBAN with
		/// ClientLen + 2 bytes per record.
		/// </summary>
		public void ClientUpdate()
		{
			byte[] cbuff    = new byte[com.MyLib.ClientLen + 2];
			byte[] rec    = new byte[com.MyLib.ClientLen + 2];
			StringBuilder strb = new StringBuilder("");
			int    iLen;
			try
			{
				FileStream sdFile   = new FileStream(Path + @"/client.txt", FileMode.Open,FileAccess.ReadWrite, FileShare.Read);
				try
				{
					// For example, KBAN "0003" seeks to 2 * (ClientLen + 2).
					sdFile.Seek(((int.Parse(KBAN) - 1) * (com.MyLib.ClientLen + 2)),SeekOrigin.Begin);
					sdFile.Read(cbuff, 0, com.MyLib.ClientLen + 2);
					iLen    = strb.Length;
					strb.Remove(0,iLen);
					strb.Append(Today);
					sdFile.Seek(((int.Parse(KBAN) - 1) * (com.MyLib.ClientLen + 2)) + 206,SeekOrigin.Begin);
					rec = System.Text.Encoding.UTF8.GetBytes(strb.ToString());
					sdFile.Write(rec,0,rec.Length);
				}
				catch(System.Exception err)
				{
					System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ClientUpdate : Rewrite]");
				}
				finally
				{
			        sdFile.Close();
				}
			}
			catch(System.Exception err)
			{
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ClientUpdate : Open]");
			}
		}

		/// <summary>
		/// Writes the 預りリスト to print.txt: the title, the Corp2 lines, the customer, date and time,
		/// then every slip still in SW 0 or -1 (not marked for return), with a total count.
		/// </summary>
		public void PrintJob1()
		{
			int    iLen;
			string bbuff;
			int    num;
			int    tensu = 0;
			com.EscP escp = new com.EscP();
			escp.Path = Path;	
			BinaryWriter bw = null;
			try 
			{
				StringBuilder strb = new StringBuilder(72);
				bw = new BinaryWriter(File.Create(Path + @"/print.txt"), Encoding.ASCII);
				// Printer setup runs in this order before any text; only the title uses 4-times
				// size, and each text line is wrapped in EscpKanjiMode and EscpKanjiOff and ended
				// with byte 10.
				escp.EscpMode(bw);
				escp.EscpInitial(bw);
				escp.EscpAnkPitch(bw,0);
				escp.EscpKanjiPitch(bw,0,0);
				escp.EscpKanjiMode( bw );
				escp.Escp4TimesSet(bw,1);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("　預りリスト");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.Escp4TimesSet(bw,0);
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				for( int i = 0 ; i < Corp2.Count ; i++ )
				{
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append((string)Corp2[i]);
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );

					bw.Write((byte)10);
				}

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append(KNAME.Trim() + "　様");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("日付 ");
				strb.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日 ");
				strb.Append(Jikan.Substring(0,2) + ":" + Jikan.Substring(2,2));
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);


				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("タグ    品  名              数");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);

				for(int i = 0 ; i < Ret_Max ; i++ )
				{
					if(RetSlip1[i].SW == 0 || RetSlip1[i].SW == -1)
					{
						escp.EscpKanjiMode( bw );

						iLen     = strb.Length;
						strb.Remove(0,iLen);
						bbuff    = RetSlip1[i].TAG;
						// TAG "1234" prints as "1-234"; a zero tag prints nothing, so the line
						// starts with the name.
						if( int.Parse(bbuff) != 0 )
						{
							strb.Append(bbuff.Substring(0,1) + "-" + bbuff.Substring(1,3));
						}
						// The name is padded with 11 full-width spaces and cut to 11 characters,
						// so short names still fill the column.
						bbuff    = RetSlip1[i].HINMEI.Trim() + "　　　　　　　　　　　";
						strb.Append(" " + bbuff.Substring(0,11));
						num    = int.Parse(RetSlip1[i].SURYO);
						if(num != 0)
						{
							// Right-aligns the quantity in 4 characters: 12 gives "12" (length 2),
							// "     12" has 7 characters, and Substring(3) leaves "  12".
							iLen     = num.ToString("#####").Length;
							bbuff    = "     " + num.ToString("#####");
							strb.Append(bbuff.Substring(iLen + 1));
						}
						escp.UTF8ToSJIS(bw,strb.ToString());
						escp.EscpKanjiOff( bw );

						bw.Write((byte)10);
						tensu += num;
					}
				}

 			    iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);
				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("                ");
				if(tensu != 0)
				{
					// The total count is right-aligned in 5 characters the same way; for example,
					// 7 becomes "    7" before "点".
					iLen     = tensu.ToString("######").Length;
					bbuff    = "      " + tensu.ToString("######");
					strb.Append(bbuff.Substring(iLen + 1) + "点");
				}
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("担当：" + TantoName);
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				bw.Write((byte)10);
				bw.Write((byte)10);
				// Byte 12 ends the page after two blank lines.
				bw.Write((byte)12);
				bw.Close();
			}
			catch(System.Exception err)
			{
				try 
				{
					if( bw != null )
						bw.Close();
				} 
				catch
				{
				}
				System.Windows.Forms.MessageBox.Show(err.Message, "エラー[PrintJob1]");
			}
		}

		/// <summary>
		/// Same layout as PrintJob1 but titled 返却伝票; it lists every slip whatever its SW, and each
		/// quantity is SURYO times SIYO.
		/// </summary>
		public void PrintJob2()
		{
			int    iLen;
			string bbuff;
			int    num;
			int    tensu = 0;
			com.EscP escp = new com.EscP();
			escp.Path = Path;	
			BinaryWriter bw = null;
			try 
			{
				StringBuilder strb = new StringBuilder(72);
				bw = new BinaryWriter(File.Create(Path + @"/print.txt"), Encoding.ASCII);
				escp.EscpMode(bw);
				escp.EscpInitial(bw);
				escp.EscpAnkPitch(bw,0);
				escp.EscpKanjiPitch(bw,0,0);
				escp.EscpKanjiMode( bw );
				escp.Escp4TimesSet(bw,1);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("　返却伝票");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.Escp4TimesSet(bw,0);
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				for( int i = 0 ; i < Corp2.Count ; i++ )
				{
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append((string)Corp2[i]);
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );
					bw.Write((byte)10);
				}

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append(KNAME.Trim() + "　様");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("返却日 ");
				strb.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日 ");
				strb.Append(Jikan.Substring(0,2) + ":" + Jikan.Substring(2,2));
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());
				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("タグ    品  名       数   預り日");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());
				bw.Write((byte)10);

				for(int i = 0 ; i < Ret_Max ; i++ )
				{
					escp.EscpKanjiMode( bw );

					iLen     = strb.Length;
					strb.Remove(0,iLen);
					bbuff    = RetSlip1[i].TAG;
					if( int.Parse(bbuff) != 0 )
					{
						strb.Append(bbuff.Substring(0,1) + "-" + bbuff.Substring(1,3));
					}
					bbuff    = RetSlip1[i].HINMEI.Trim() + "　　　　　　　　　　　";
					strb.Append(" " + bbuff.Substring(0,11));
					// For example, SURYO 00002 and SIYO 03 print 6; a zero product leaves the
					// column empty and adds nothing to the total.
					num    = int.Parse(RetSlip1[i].SURYO) * int.Parse(RetSlip1[i].SIYO);
					if(num != 0)
					{
						iLen     = num.ToString("#####").Length;
						bbuff    = "     " + num.ToString("#####");
						strb.Append(bbuff.Substring(iLen + 1));
					}

					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );

					bw.Write((byte)10);
					tensu += num;
				}

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);
				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("                ");
				if(tensu != 0)
				{
					// Five digit places against a six-space pad give a 5-character total field.
					iLen     = tensu.ToString("#####").Length;
					bbuff    = "      " + tensu.ToString("#####");
					strb.Append(bbuff.Substring(iLen + 1) + "点");
				}
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("担当：" + TantoName);
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				bw.Write((byte)10);
				bw.Write((byte)10);
				bw.Write((byte)12);
				bw.Close();
			}
			catch(System.Exception err)
			{
				try 
				{
					if( bw != null )
						bw.Close();
				} 
				catch
				{
				}
				System.Windows.Forms.MessageBox.Show(err.Message, "エラー[PrintJob2]");
			}
		}
		/// <summary>
		/// Reads the customer's Torihiki flag (byte 216, one digit) and S_Zenkai (bytes 234-241)
		/// from client.txt, keeping the defaults 1 and 0 for whatever is not read.
		/// </summary>
		public void ClientGet()
		{
			int iKban = 0;
			Torihiki = 1;
			S_Zenkai = 0;
			// KBAN is parsed before the try, so a non-numeric code is not caught by this method's
			// handler.
			iKban   = int.Parse(KBAN);
			try
			{
				byte[] rbuff    = new byte[com.MyLib.ClientLen + 2];
				FileStream ssFile   = new FileStream(Path + @"/client.txt", FileMode.Open,FileAccess.Read, FileShare.Read);
				ssFile.Seek((iKban - 1) * (com.MyLib.ClientLen + 2),SeekOrigin.Begin);
				if(ssFile.Read(rbuff, 0, com.MyLib.ClientLen + 2) != 0)
				{
					Torihiki = int.Parse(System.Text.Encoding.UTF8.GetString(rbuff,216,1));
					S_Zenkai = int.Parse(System.Text.Encoding.UTF8.GetString(rbuff,234,8));
				}
		        ssFile.Close();
			}
			catch(System.Exception err)
			{
                System.Windows.Forms.MessageBox.Show(err.Message, "エラー[ClientGet]");
			}
		}

		/// <summary>
		/// Writes the 納品書 for slips in SW 1, 11 or 22, two lines per item (tag, name and quantity,
		/// then comment and amount), followed by totals and optional tax, prepaid and balance
		/// lines. It leaves Nohin, NyukinZumi and Seikyu set for buttonOk_Click, and ClientGet must
		/// run first so Torihiki is current.
		/// </summary>
		public void PrintJob3()
		{
			int     iLen;
			string bbuff;
			int    num;
			int    ikingaku;
			int    kingaku  = 0;
			int    tensu    = 0;
			double tzei     = 0;
			int    zumiKingaku = 0;
			double zumiZei  = 0;
			com.EscP escp = new com.EscP();
			escp.Path = Path;	
			BinaryWriter bw = null;
			try 
			{
				StringBuilder strb = new StringBuilder(72);
				bw = new BinaryWriter(File.Create(this.Path + @"/print.txt"), Encoding.ASCII);
				escp.EscpMode(bw);
				escp.EscpInitial(bw);
				escp.EscpAnkPitch(bw,0);
				escp.EscpKanjiPitch(bw,0,0);
				escp.EscpKanjiMode( bw );
				escp.Escp4TimesSet(bw,1);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("　納品書");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.Escp4TimesSet(bw,0);
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				for( int i = 0 ; i < Corp2.Count ; i++ )
				{
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append((string)Corp2[i]);
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );

					bw.Write((byte)10);
				}

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append(KNAME.Trim() + "　様");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("日付 ");
				strb.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日 ");
				strb.Append(Jikan.Substring(0,2) + ":" + Jikan.Substring(2,2));
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("タグ    品  名              金額");
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );

				bw.Write((byte)10);

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);

				for(int i = 0 ; i < Ret_Max ; i++ )
				{
					if(RetSlip1[i].SW == 1 || RetSlip1[i].SW == 11 || RetSlip1[i].SW == 22)
					{
						escp.EscpKanjiMode( bw );

						iLen     = strb.Length;
						strb.Remove(0,iLen);
						bbuff    = RetSlip1[i].TAG;
						if( int.Parse(bbuff) != 0 )
						{
							strb.Append(bbuff.Substring(0,1) + "-" + bbuff.Substring(1,3));
						}
						bbuff    = RetSlip1[i].HINMEI.Trim() + "　　　　　　　　　　　";
						strb.Append(" " + bbuff.Substring(0,11));
						num    = int.Parse(RetSlip1[i].SURYO);
						if(num != 0)
						{
							iLen     = num.ToString("#####").Length;
							bbuff    = "     " + num.ToString("#####");
							strb.Append(bbuff.Substring(iLen + 1));
						}
						escp.UTF8ToSJIS(bw,strb.ToString());
						escp.EscpKanjiOff( bw );

						bw.Write((byte)10);

						escp.EscpKanjiMode( bw );

						iLen     = strb.Length;
						strb.Remove(0,iLen);
						bbuff    = RetSlip1[i].COMMENT.Trim() + "　　　　　　　　　　　";
						strb.Append(" " + bbuff.Substring(0,11));
						ikingaku = int.Parse(RetSlip1[i].KINGAKU);
						if(ikingaku != 0)
						{
							// The amount is right-aligned in an 8-character field after a space:
							// 1500 gives "1,500" (length 5), the 9-space pad makes 14 characters,
							// and Substring(6) leaves "   1,500".
							iLen     = ikingaku.ToString("#,###,###").Length;
							bbuff    = "         " + ikingaku.ToString("#,###,###");
							strb.Append(" " + bbuff.Substring(iLen + 1));
						}
						escp.UTF8ToSJIS(bw,strb.ToString());
						escp.EscpKanjiOff( bw );

						bw.Write((byte)10);
						tensu += num;
						kingaku += ikingaku;
						// Tax accrues per item as a double and is truncated only when printed or
						// summed; 1,000 yen at Zeiritu 5 adds 50.0.
						if(RetSlip1[i].ZKBN.Equals("2"))
						{
							tzei = tzei + (double)ikingaku * (double)Zeiritu / 100;
						}
						// A name starting with "*" marks an item already paid for; its amount and
						// tax go into the prepaid totals.
						if(RetSlip1[i].HINMEI.Substring(0,1).Equals("*"))
						{
							zumiKingaku += ikingaku;
							if(RetSlip1[i].ZKBN.Equals("2"))
							{
								zumiZei = zumiZei + (double)ikingaku * (double)Zeiritu / 100;
							}
						}
					}
				}

				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw,strb.ToString());

				bw.Write((byte)10);
				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("                ");
				if(tensu != 0)
				{
					iLen     = tensu.ToString("#####").Length;
					bbuff    = "      " + tensu.ToString("#####");
					strb.Append(bbuff.Substring(iLen + 1) + "点");
				}
				if(kingaku != 0)
				{
					iLen     = kingaku.ToString("#,###,###").Length;
					bbuff    = "         " + kingaku.ToString("#,###,###");
					strb.Append(" " + bbuff.Substring(iLen + 1));
				}
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				// The external-tax and grand-total lines print only for Torihiki 1; for other
				// values the tax still goes into Seikyu.
				if(Torihiki == 1 && tzei != 0)
				{
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append("                   ");
					iLen     = tzei.ToString("#,###,###").Length;
					bbuff    = "         " + ((int)(tzei)).ToString("#,###,###");
					strb.Append(" " + "外税" + bbuff.Substring(iLen + 1));
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );
					bw.Write((byte)10);

					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append("                   ");
					iLen     = (kingaku + (int)(tzei)).ToString("#,###,###").Length;
					bbuff    = "         " + (kingaku + (int)(tzei)).ToString("#,###,###");
					strb.Append(" " + "合計" + bbuff.Substring(iLen + 1));
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );
					bw.Write((byte)10);
				}
				// Seikyu = goods + the truncated tax of the items not prepaid (the prepaid tax zumiZei
				// is paid). Nohin leaves the tax out, and the balance (差引) is Nohin - NyukinZumi.
				Seikyu    = kingaku + (int)(tzei - zumiZei);
				Nohin     = kingaku;
				NyukinZumi = zumiKingaku;
				// Prepaid and balance lines appear only when some item was prepaid. When
				// everything was prepaid, the 入金済 line shows no amount and no 差引 line follows;
				// Nohin 3,000 with NyukinZumi 1,000 prints 入金済 1,000 and 差引 2,000.
				if(NyukinZumi != 0)
				{
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append("                   ");
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );
					bw.Write((byte)10);
					escp.EscpKanjiMode( bw );
					iLen     = strb.Length;
					strb.Remove(0,iLen);
					strb.Append("                 ");
					if(Nohin != NyukinZumi)
					{
						iLen     = NyukinZumi.ToString("#,###,###").Length;
						bbuff    = ("         " + NyukinZumi.ToString("#,###,###")).Substring(iLen + 1);
					}
					else
					{
						bbuff    = "         ";
					}
					strb.Append(" " + "入金済" + bbuff);
					escp.UTF8ToSJIS(bw,strb.ToString());
					escp.EscpKanjiOff( bw );
					bw.Write((byte)10);

					if(Nohin != NyukinZumi)
					{
						escp.EscpKanjiMode( bw );
						iLen     = strb.Length;
						strb.Remove(0,iLen);
						strb.Append("                   ");
						escp.UTF8ToSJIS(bw,strb.ToString());
						escp.EscpKanjiOff( bw );
						bw.Write((byte)10);
						escp.EscpKanjiMode( bw );
						iLen     = strb.Length;
						strb.Remove(0,iLen);
						strb.Append("                   ");
						iLen     = (Nohin - NyukinZumi).ToString("#,###,###").Length;
						bbuff    = "         " + (Nohin - NyukinZumi).ToString("#,###,###");
						strb.Append(" " + "差引" + bbuff.Substring(iLen + 1));
						escp.UTF8ToSJIS(bw,strb.ToString());
						escp.EscpKanjiOff( bw );
						bw.Write((byte)10);
					}
				}

				escp.EscpKanjiMode( bw );
				iLen     = strb.Length;
				strb.Remove(0,iLen);
				strb.Append("担当：" + this.TantoName);
				escp.UTF8ToSJIS(bw,strb.ToString());
				escp.EscpKanjiOff( bw );
				bw.Write((byte)10);

				bw.Write((byte)10);
				bw.Write((byte)10);
				bw.Write((byte)12);
				bw.Close();
			}
			catch(System.Exception err)
			{
				try 
				{
					if( bw != null )
						bw.Close();
				} 
				catch
				{
				}
				System.Windows.Forms.MessageBox.Show(err.Message, "エラー[PrintJob3]");
			}
		}

		/// <summary>
		/// Copies the offscreen image to the panel, so plFill_Resize must have built offImg first.
		/// </summary>
		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			g.DrawImage(offImg, 0, 0);
		}

		/// <summary>
		/// Redraws the current page into the offscreen image, one band per slip colored by SW, with
		/// tag, name and amount on the top half and the SIABI date and status on the bottom half.
		/// Rows past Ret_Max are not drawn, so a short last page stays white below its last slip.
		/// </summary>
		private void vg_Paint()
		{
			Color color;

			//領域を白でクリア
			vg.Clear(Color.White);

			Font font = new Font("Tahoma",iFont,FontStyle.Bold);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;

			int    kin = 0;
			string strbuff;
			int    iRow;

			// For example, Now_Page 2 with Tate 7 draws slips 7 to 13.
			for(int ii = 0 ; ii < Tate ; ii++)
			{
				iRow    = ii + (Now_Page - 1) * Tate;
				if(iRow < Ret_Max)
				{
					// Selected rows (1, 11) are blue and rows returned this session (22) are gray,
					// both with white text; 2 is pink, -1 light green and 0 white, all with black
					// text.
					if(RetSlip1[iRow].SW == 1 || RetSlip1[iRow].SW == 11)
					{
						color = Color.FromArgb(0, 128, 255);
					}	
					else if(RetSlip1[iRow].SW == 2)
					{
						color = Color.FromArgb(255, 192, 192);
					}	
					else if(RetSlip1[iRow].SW == 22)
					{
						color = Color.FromArgb(128, 128, 128);
					}	
					else if(RetSlip1[iRow].SW == -1)
					{
						color = Color.FromArgb(192, 255, 192);
					}	
					else
					{
						color = Color.FromArgb(255, 255, 255);
					}
					vg.FillRectangle(new SolidBrush(color) , 0, (ii * iHeight), iWidth * Yoko, iHeight);
					if(RetSlip1[iRow].SW == 1 || RetSlip1[iRow].SW == 11 || RetSlip1[iRow].SW == 22)
					{
						color = Color.FromArgb(255, 255, 255);
					}
					else
					{
						color = Color.FromArgb(0, 0, 0);
					}

					strbuff    = RetSlip1[iRow].TAG;
					if(int.Parse(strbuff) != 0)
					{
						vg.DrawString(strbuff.Substring(0,1) + "-" + strbuff.Substring(1,3), font, new SolidBrush(color) , 0 + mx , (ii * iHeight) + my);
					}

					strbuff    = RetSlip1[iRow].HINMEI;
					// The name starts one column in, and the amount is right-aligned against the
					// right edge of the sixth column.
					vg.DrawString(strbuff, font, new SolidBrush(color) , iWidth, (ii * iHeight) + my);

					kin    = int.Parse(RetSlip1[iRow].KINGAKU);
					if(kin != 0)
					{
						vg.DrawString(kin.ToString("#,###,###") + "円", font, new SolidBrush(color) , iWidth * Yoko, (ii * iHeight) + my, sf);
					}

					strbuff    = RetSlip1[iRow].SIABI ;
					if(!strbuff.Trim().Equals(""))
					{
						// SIABI in yyyyMMdd form is shown as yyyy/MM/dd half a row lower.
						vg.DrawString(strbuff.Substring(0,4) + "/" + strbuff.Substring(4,2) + "/" + strbuff.Substring(6,2), font, new SolidBrush(color) , iWidth, (ii * iHeight) + my + iHeight/2);
					}

					if(RetSlip1[iRow].SW == 2 || RetSlip1[iRow].SW == 22)
					{
						// Status text starts at the sixth column; rows that are shipped and not
						// returned get full-width blanks.
						vg.DrawString("返却済", font, new SolidBrush(color) , iWidth * 5, (ii * iHeight) + my + iHeight/2);
					}
					else if(RetSlip1[iRow].SW == -1)
					{
						vg.DrawString("未出庫", font, new SolidBrush(color) , iWidth * 5, (ii * iHeight) + my + iHeight/2);
					}
					else
					{
						vg.DrawString("　　　", font, new SolidBrush(color) , iWidth * 5, (ii * iHeight) + my + iHeight/2);
					}

					color = Color.FromArgb(0, 0, 0);
					vg.DrawRectangle(new Pen(color), 0, (ii * iHeight), iWidth * Yoko, iHeight);
				}
			}
		}

		/// <summary>
		/// Disabling the bottom panel before Close keeps further clicks out while the form closes.
		/// </summary>
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			this.Close();
		}

		/// <summary>
		/// Toggles between committing and cancelling a return, each after a Yes/No confirmation.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			if(!BtnSw)
			{
				System.Windows.Forms.DialogResult ret = System.Windows.Forms.MessageBox.Show("返却処理を実行しても、\r\nよろしいですか？　　　　", "確認",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, 
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				if( ret == System.Windows.Forms.DialogResult.Yes )
				{
					BtnSw = true;
					plBottom.Enabled = false;
					// Order matters: Common sets Today for ReturnWrite and ClientUpdate,
					// ReturnWrite moves selected slips to 22 so PrintJob3 lists them, and
					// ClientGet sets Torihiki before PrintJob3 uses it.
					Common();
					ReturnWrite();
					ClientUpdate();
					ClientGet();
					PrintJob3();
					// PrintLib.BlueToothOut is called with Path after print.txt has been written.
					com.PrintLib pLib = new com.PrintLib();
					pLib.BlueToothOut(Path);
					pLib = null;
					vg_Paint();
					plFill.Refresh();
					plBottom.Enabled = true;
					buttonOk.Text = "取消";
					// For a customer name starting with "*" and a non-zero balance, the receipt
					// form opens modally with Seikyu and NyukinZumi from PrintJob3.
					if(KNAME.Substring(0,1).Equals("*"))
					{
						if(Nohin - NyukinZumi != 0)
						{
							Receipt.frmReceipt form = new Receipt.frmReceipt();
							form.KBAN = KBAN;
							form.KNAME = KNAME;
							form.Seikyu = Seikyu;
							form.NyukinZumi = NyukinZumi;
							form.ShowDialog();
							form.Dispose();
						}
					}
				}
			}
			else
			{
				System.Windows.Forms.DialogResult ret = System.Windows.Forms.MessageBox.Show("返却を取消しても。\r\nよろしいですか？　　　　", "確認",
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, 
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				if( ret == System.Windows.Forms.DialogResult.Yes )
				{
					// Cancelling rewrites return.txt only; nothing is printed, and the date
					// written to client.txt stays.
					BtnSw = false;
					plBottom.Enabled = false;
					Common();
					CancelWrite();
					vg_Paint();
					plFill.Refresh();
					plBottom.Enabled = true;
					buttonOk.Text = "返却";
				}
			}
		}

		/// <summary>
		/// Prints the 預りリスト of unselected slips; no file other than print.txt is changed.
		/// </summary>
		private void buttonList_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Common();
			PrintJob1();
			com.PrintLib pLib = new com.PrintLib();
			pLib.BlueToothOut(Path);
			pLib = null;
			plBottom.Enabled = true;
		}

		/// <summary>
		/// Moves back one page; page 1 is the floor.
		/// </summary>
		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if(Now_Page > 1)
			{
				Now_Page--;
				vg_Paint();
				plFill.Refresh();
			}
			plBottom.Enabled = true;
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// The last page is Ret_Max / Tate rounded up: 15 slips give (15 + 6) / 7 = 3, and with
			// no slips the limit is 0, so the page stays at 1.
			if(Now_Page < (Ret_Max + (Tate - 1)) / Tate)
			{
				Now_Page++;
				vg_Paint();
				plFill.Refresh();
			}
			plBottom.Enabled = true;
		}

		/// <summary>
		/// Recomputes the cell size and rebuilds the offscreen buffer for the panel's new size,
		/// then redraws it.
		/// </summary>
		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth  = plFill.Width;
			windowHeight = plFill.Height;

			// For example, a 240 x 228 panel gives 40-pixel columns and 32-pixel rows.
			iWidth = windowWidth / Yoko;
			iHeight = windowHeight / Tate;

			//オフスクリーンのバッファを作る。
			if(offImg != null) offImg.Dispose();
			offImg = new Bitmap(windowWidth, windowHeight);

			//オフスクリーンのバッファにgを作る。
			if(vg != null) vg.Dispose();
			vg = Graphics.FromImage(offImg);

			vg_Paint();
		}
		/// <summary>
		/// Left and Right page up and down like the arrow buttons; the other listed keys do
		/// nothing.
		/// </summary>
		private void frmWashRet_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{

				case Keys.Up:
					break;
				case Keys.Down:
					break;
				case Keys.Left:
					buttonUp_Click(sender, e);
					break;
				case Keys.Right:
					buttonDw_Click(sender, e);
					break;
				case Keys.Prior:
					break;
				case Keys.Next:
					break;
			}
		}

		private void frmWashRet_Resize(object sender, System.EventArgs e)
		{
			// Integer division: a form 400 pixels or taller (400 / 80 = 5) uses 11-point text and
			// shorter forms use 9-point; the new size takes effect at the next vg_Paint.
			if(this.Height/80 > 4)
			{
				iFont		 = 11;
			}
			else
			{
				iFont = 9;
			}
		}

		private void frmWashRet_Closing(object sender, System.ComponentModel.CancelEventArgs e )
		{
			//オフスクリーン解放
			if(offImg != null) offImg.Dispose();
			if(vg != null) vg.Dispose();
			if(g != null) g.Dispose();

		}

		/// <summary>
		/// Maps a tap to a row on the current page, flips that slip's selection and redraws.
		/// </summary>
		private void plFill_MouseDown(object sender ,MouseEventArgs e)
		{
			// With 32-pixel rows, a tap at y 70 hits row 2, which is slip 9 on page 2; taps below
			// the last slip are ignored.
			int hyo = e.Y / iHeight;
			if((hyo + (Now_Page - 1) * Tate) < Ret_Max)
			{
				int iRow    = hyo + (Now_Page - 1) * Tate;
				// Taps flip 0<->1 and -1<->11. Rows already returned (2) or returned this session
				// (22) ignore taps. Shipped rows not yet returned start at 1, so they are preselected.
				if(RetSlip1[iRow].SW == 0 || RetSlip1[iRow].SW == 1)
				{
					RetSlip1[iRow].SW = 1 - RetSlip1[iRow].SW;
				}
				else if(RetSlip1[iRow].SW == -1)
				{
					RetSlip1[iRow].SW = 11;
				}
				else if(RetSlip1[iRow].SW == 11)
				{
					RetSlip1[iRow].SW = -1;
				}
				vg_Paint();
				plFill.Refresh();
			}
		}

		/// <summary>
		/// KNAME must be set before the form loads, because it becomes the window title.
		/// </summary>
		private void frmWashRet_Load(object sender, System.EventArgs e)
		{
			this.Text = KNAME;
		}
	}
}
