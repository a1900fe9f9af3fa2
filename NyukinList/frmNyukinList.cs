/*
 * Shows and prints a paged list of payment records taken from head.txt, under the path that IniLib
 * reports. The constructor's init copies each head.txt record into temp.txt, skipping those whose
 * time field is "******" or whose amount at offset 65 is zero. It then counts the records and
 * loads the last page of seven rows into Head1, adding each customer's name from client.txt. The
 * paint handler draws whatever Head1 holds; the arrow buttons and the Left/Right keys reload Head1
 * for another page through HeadInit and then TempOpen. Printing reads all of temp.txt again to
 * write an ESC/P stream to print.txt, which is then handed to PrintLib.BlueToothOut.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using com;

namespace NyukinList
{
	/// <summary>
	/// frmNyukinList の概要の説明です。
	/// </summary>
	public class frmNyukinList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonDw;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Public, so the code holding the form can read it; the Closing handler sets it to
		/// "Menu4".
		/// </summary>
		public string ProgID;
		private Graphics g;
		private int windowWidth;
		private int windowHeight;
		/// <summary>
		/// Width and height of one grid cell, set in plFill_Resize by splitting the panel into Yoko
		/// columns and Tate rows.
		/// </summary>
		private int iWidth;
		private int iHeight;
		private int iFont = 9;

		//クラス　変数宣言
		private int  Yoko = 6;
		/// <summary>
		/// Rows per page: Head1 has this many entries, and each page of temp.txt covers this many
		/// records.
		/// </summary>
		private int  Tate = 7;
		/// <summary>
		/// Left and top pixel margins for the text drawn in each row.
		/// </summary>
		private int mx = 2;
		private int my = 2;
		/// <summary>
		/// One-based page number; page n starts at record (n-1)*Tate of temp.txt.
		/// </summary>
		private int Now_Page = 1;
		private string Path;
		private string TantoName;
		
		/// <summary>
		/// Number of whole records in temp.txt, fixed in init; paging and painting are checked
		/// against it.
		/// </summary>
		private int Temp_Max;
		/// <summary>
		/// One Head per screen row, reused for every page.
		/// </summary>
		private Head[] Head1;
		/// <summary>
		/// Date printed in the header; TempMake replaces it with the date field of the last
		/// head.txt record it reads.
		/// </summary>
		private string Today;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmNyukinList()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			init();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonDw = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plBottom.SuspendLayout();
			this.SuspendLayout();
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
			this.buttonOk.Text = "印刷";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(62, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "戻る";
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
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonDw);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Controls.Add(this.buttonUp);
			this.plBottom.Dock = DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// plFill
			// 
			this.plFill.Dock = DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);

			// 
			// menuItem1
			// 
			this.mainMenu1.MenuItems.Add(menuItem1);
			this.mainMenu1.MenuItems.Add(menuItem2);
			this.menuItem1.Text = "戻る";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "印刷";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// frmNyukinList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.KeyPreview = true;
			this.Name = "frmNyukinList";
			this.Text = "入金一覧表";
			this.Resize += new System.EventHandler(this.frmNyukinList_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmNyukinList_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNyukinList_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters: the Head1 rows must exist before HeadInit and TempOpen fill them, and
		/// TempMake must rebuild temp.txt before TempCount measures it. With no records, the page
		/// stays 1 and nothing is loaded.
		/// </summary>
		public void init(){
			IniLib ini = new IniLib();
			Path = ini.GetPath();
			ini.NowTantoRead(Path);
			TantoName = ini.TantoName;
			ini   = null;
			Today = MyLib.TodayGet();

			Head1 = new Head[Tate];
			for(int i=0;i< Tate;i++){
				Head1[i] = new Head();
			}

			TempMake();
			Temp_Max = TempCount();
			HeadInit();
			if(Temp_Max > 0){
				// Ceiling of Temp_Max / Tate, so the list opens on its last page. For 15 records,
				// (15+6)/7 = 3, and page 3 holds only record 15.
				Now_Page = (Temp_Max + (Tate-1) )/Tate;
				TempOpen(Now_Page);				
			}

		}

		/// <summary>
		/// Resets every row to zero amounts and an empty name. TempOpen leaves KNAME unchanged for
		/// a zero customer number, and leaves rows past the end of the file unchanged, so it must
		/// follow this call.
		/// </summary>
		public void HeadInit()
 		{
			for(int i=0;i<Tate;i++){
				Head1[i].TENSU = "0000";
 				Head1[i].KINGAKU = "0000000";
 				Head1[i].SHOHIZEI = "00000";
 				Head1[i].RITU = "000";
 				Head1[i].WARIBIKI = "0000000";
 				Head1[i].NEBIKI = "0000000";
 				Head1[i].AZUKARI = "0000000";
 				Head1[i].NYUKIN = "0000000";
				Head1[i].KNAME ="";
 			}
		}
		public int TempCount()
		{
			FileInfo fs = new FileInfo(Path + "/temp.txt");
			if(fs.Exists){
				// Each record takes HeadLen plus two bytes; integer division drops a trailing
				// partial record. Without the file, the count is zero.
				return (int)((fs.Length)/(MyLib.HeadLen + 2));
			}
			return 0;
		}
		
		/// <summary>
		/// Fills Head1 from the given one-based page of temp.txt, reading at most Tate records and
		/// stopping early at end of file.
		/// </summary>
		public void TempOpen(int Page){
			int    len;
			int    rec;
			byte[] buf1 = new byte[MyLib.ClientLen + 2];
			byte[] buf = new byte[MyLib.HeadLen + 2];

			int kcode;

			try{
				rec = 0;
				//それぞれのファイルを開く
				FileStream cfs = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				FileStream hfs = new FileStream(Path + "/temp.txt"  , FileMode.Open, FileAccess.Read, FileShare.Read);
				
				// For example, page 2 starts at byte 7*(HeadLen+2), which is the eighth record.
				hfs.Seek((Page-1)*Tate*(MyLib.HeadLen+2),SeekOrigin.Begin);

				//当日の読込
				while( hfs.Read(buf,0,MyLib.HeadLen + 2) != 0){
					//バイトからＨｅａｄテーブルに入力
					len=0;
					// Fields lie back to back: DENNO at bytes 0-6, UKEBI 7-14, UKEJI 15-20, KBAN
					// 21-24, then the amounts, with NYUKIN at 65-71. TempMake reads these same
					// offsets.
					Head1[rec].DENNO     = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[rec].UKEBI     = Encoding.UTF8.GetString(buf, len, 8);
					len +=8;
					Head1[rec].UKEJI     = Encoding.UTF8.GetString(buf, len, 6);
					len +=6;
					Head1[rec].KBAN      = Encoding.UTF8.GetString(buf, len, 4);
					len +=4;
					Head1[rec].TENSU     = Encoding.UTF8.GetString(buf, len, 4);
					len +=4;
					Head1[rec].KINGAKU   = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[rec].SHOHIZEI  = Encoding.UTF8.GetString(buf, len, 5);
					len +=5;
					Head1[rec].RITU      = Encoding.UTF8.GetString(buf, len, 3);
					len +=3;
					Head1[rec].WARIBIKI  = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[rec].NEBIKI    = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[rec].AZUKARI   = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[rec].NYUKIN    = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;

					// A customer number that is not numeric throws; loading then ends with the
					// error box, and the rows already read stay in place.
					kcode = int.Parse(Head1[rec].KBAN);
					if(kcode > 0){
						// client.txt is addressed by one-based customer number, so customer 3 is
						// the record starting at 2*(ClientLen+2). The name is the 45 bytes from
						// offset 4.
						cfs.Seek((kcode-1)*(MyLib.ClientLen + 2),SeekOrigin.Begin);
						if(cfs.Read(buf1, 0,MyLib.ClientLen + 2)!=0){
							Head1[rec].KNAME    = Encoding.UTF8.GetString(buf1, 4, 45);								
						}					
					}
					rec++;
					// Stops after a full page even when later records follow.
					if(rec>= Tate)break;
				}//while

				hfs.Close();
				cfs.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message,"エラー[TempOpen]");
			}			
		}
		
		/// <summary>
		/// Rebuilds temp.txt from head.txt. When head.txt is absent, it removes temp.txt so that
		/// TempCount reports zero.
		/// </summary>
		public void TempMake()
		{
			int subtotal;
			FileInfo fs = new FileInfo(Path + "/head.txt");
			if(fs.Exists==false){
				fs = new FileInfo(Path + "/temp.txt");
				fs.Delete();
				return;
			}

			try{
				byte[] buf = new byte[MyLib.HeadLen + 2];
				int 	gentaka;
				string uji;

				FileStream hfs = new FileStream(Path + "/head.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				FileStream tfs = new FileStream(Path + "/temp.txt", FileMode.Create, FileAccess.Write, FileShare.None);

				hfs.Seek(0,SeekOrigin.Begin);

				//当日の読込
				while( hfs.Read(buf,0,MyLib.HeadLen + 2) != 0){
					// Bytes 15-20 are UKEJI and bytes 65-71 are NYUKIN, as in TempOpen. A record
					// is written only when UKEJI is not "******" and NYUKIN is non-zero.
					uji = Encoding.UTF8.GetString(buf, 15, 6);
					if(uji.Equals("******")==false){
						subtotal = int.Parse(Encoding.UTF8.GetString(buf, 29, 7));
						gentaka= int.Parse(Encoding.UTF8.GetString(buf, 65, 7));
						if(gentaka != 0){
							tfs.Write(buf, 0,MyLib.HeadLen + 2);								
						}
					}
					// Set for every record, kept or not, so Today ends as the UKEBI of the last
					// record; an empty head.txt leaves the value from MyLib.TodayGet.
					Today = Encoding.UTF8.GetString(buf, 7, 8);
				}
				tfs.Close();
				hfs.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message,"エラー[TempMake]");
			}					
		}
		/// <summary>
		/// Writes the printer byte stream to print.txt. The file is closed here before
		/// buttonOk_Click hands the path to BlueToothOut; false when it could not be written.
		/// </summary>
		public bool PrintJob2(){
			int       len;
			String    tmp;
			int       denno;
			int       subtotal;
			int       gokei = 0;
			int       kcode;
			int       gentaka;

			EscP escp1 = new EscP();
			escp1.Path = Path;

			FileStream     cfs = null;
			FileStream     hfs = null;
			BinaryWriter bw = null;
			try{

				int	   len2;
				byte[] buf1 = new byte[MyLib.ClientLen + 2];
				byte[] buf = new byte[MyLib.HeadLen + 2];

				//それぞれのファイルを開く
				cfs = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				hfs = new FileStream(Path + "/temp.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				
				// Before each line is built and sent through UTF8ToSJIS, tbuf is emptied with
				// Remove.
				StringBuilder tbuf = new StringBuilder(72);

				//印刷ファイルを開く

				bw = new BinaryWriter(File.Create(Path + "/print.txt"), Encoding.ASCII);

				escp1.EscpMode(bw);			
				escp1.EscpInitial(bw);			
				escp1.EscpAnkPitch(bw,0);   
				escp1.EscpKanjiPitch(bw,0,0);
				escp1.EscpKanjiMode(bw);    
				// The title is printed with this enlarged setting, which is switched off again
				// right after it.
				escp1.Escp4TimesSet(bw,1);	 

				len2 = tbuf.Length;
				tbuf.Remove(0,len2);
				tbuf.Append("　入金一覧表");
				escp1.UTF8ToSJIS(bw,tbuf.ToString());

				escp1.Escp4TimesSet(bw,0);	 
				escp1.EscpKanjiOff(bw);     
				// 0x0A is a line feed ending each printed line.
				bw.Write((byte)(0x0A));	  
				escp1.EscpKanjiMode(bw);    

				len2 = tbuf.Length;
				tbuf.Remove(0,len2);
				// Today must hold at least eight characters, split into year (first 4), month
				// (next 2) and day (last 2). A shorter value throws, and the job ends with the
				// error box.
				tbuf.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日");
				tbuf.Append("  担当：" + TantoName.Trim());
				escp1.UTF8ToSJIS(bw,tbuf.ToString());

 				escp1.EscpKanjiOff(bw);	   
				bw.Write((byte)(0x0A));	  

				len2 = tbuf.Length;
				tbuf.Remove(0,len2);
				tbuf.Append("--------------------------------");
				escp1.UTF8ToSJIS(bw,tbuf.ToString());
				bw.Write((byte)(0x0A));    
				
				//当日の読込
				hfs.Seek(0,SeekOrigin.Begin);

				while(hfs.Read(buf,0,MyLib.HeadLen + 2)!=0){
					len=0;
					Head1[0].DENNO     = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[0].UKEBI     = Encoding.UTF8.GetString(buf, len, 8);
					len +=8;
					Head1[0].UKEJI     = Encoding.UTF8.GetString(buf, len, 6);
					len +=6;
					Head1[0].KBAN      = Encoding.UTF8.GetString(buf, len, 4);
					len +=4;
					Head1[0].TENSU     = Encoding.UTF8.GetString(buf, len, 4);
					len +=4;
					Head1[0].KINGAKU   = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[0].SHOHIZEI  = Encoding.UTF8.GetString(buf, len, 5);
					len +=5;
					Head1[0].RITU      = Encoding.UTF8.GetString(buf, len, 3);
					len +=3;
					Head1[0].WARIBIKI  = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[0].NEBIKI    = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[0].AZUKARI   = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;
					Head1[0].NYUKIN    = Encoding.UTF8.GetString(buf, len, 7);
					len +=7;

					// Head1[0] is reused as scratch for every record; buttonOk_Click reloads the
					// page after printing. A record with no customer prints no name.
					Head1[0].KNAME = "";
					// Uses the same one-based client.txt lookup as TempOpen.
					kcode = int.Parse(Head1[0].KBAN);
					if(kcode >0){
						cfs.Seek((kcode-1)*(MyLib.ClientLen + 2),SeekOrigin.Begin);
						if(cfs.Read(buf1, 0,MyLib.ClientLen + 2) !=0){
							Head1[0].KNAME    = Encoding.UTF8.GetString(buf1, 4, 45);								
						}					
					}								

					escp1.EscpHoriPos(bw);		 
					bw.Write((byte)(0x1F));	
					bw.Write((byte)(0x00));	
					
					len2 = tbuf.Length;
					tbuf.Remove(0,len2);
					tbuf.Append(Head1[0].KNAME.Trim());
					escp1.EscpKanjiMode(bw);    
					escp1.UTF8ToSJIS(bw,tbuf.ToString());
					escp1.EscpKanjiOff(bw);	   
					bw.Write((byte)(0x0A));		

					escp1.EscpHoriPos(bw);		 
					bw.Write((byte)(0x15));	
					bw.Write((byte)(0x00));	


					len2 = tbuf.Length;
					tbuf.Remove(0,len2);
					denno    = int.Parse(Head1[0].DENNO.Trim());
					// A record whose time field is "******" gets 削 after its number.
					if(Head1[0].UKEJI.Equals( "******") ){
						tbuf.Append("No." + denno.ToString("#######") + "削");
					}
					else{
						tbuf.Append("No." + denno.ToString("#######") + "  ");
					}

					escp1.EscpKanjiMode(bw);    
					escp1.UTF8ToSJIS(bw,tbuf.ToString());
					escp1.EscpKanjiOff(bw);	   

					len2 = tbuf.Length;
					tbuf.Remove(0,len2);
					subtotal = int.Parse(Head1[0].KINGAKU.Trim());
					gentaka = int.Parse(Head1[0].NYUKIN.Trim());
					// The amount is right-aligned in 9 characters. For 12345, "12,345" has length
					// 6, and Substring(7) of the 16-character string gives "  \12,345"; a longer
					// amount keeps its backslash and every digit. The format "#" prints nothing for
					// zero, so a zero amount leaves only the backslash.
					len = gentaka.ToString("#,###,###").Length;
					tmp      = ("         \\" + gentaka.ToString("#,###,###")).Substring(Math.Min(len,8)+1);
					// Same rule as the screen: 入 when KINGAKU is zero and NYUKIN is not, otherwise
					// 前.
					if(subtotal == 0 && gentaka != 0 ){
						tbuf.Append("入" + tmp);
					}
					else{
						tbuf.Append("前" + tmp);
					}

					// 0x09 is a horizontal tab placed before the amount column.
					bw.Write((byte)(0x09));		
					escp1.EscpKanjiMode(bw);    
					escp1.UTF8ToSJIS(bw,tbuf.ToString());
					escp1.EscpKanjiOff(bw);	   
					bw.Write((byte)(0x0A));		

					// The total adds the NYUKIN of every record in temp.txt, not only those on the
					// page shown.
					gokei += gentaka;
				}
				len2 = tbuf.Length;
				tbuf.Remove(0,len2);
				tbuf.Append("--------------------------------");
				escp1.UTF8ToSJIS(bw,tbuf.ToString());
				bw.Write((byte)(0x0A));		

				escp1.EscpHoriPos(bw);		 
				bw.Write((byte)(0x0F));
				bw.Write((byte)(0x00));

				len2 = tbuf.Length;
				tbuf.Remove(0,len2);
				len = gokei.ToString("#,###,###").Length;
				// For a total of 1234567, "1,234,567" has length 9, Min(9,8)+1 = 9, and
				// Substring(9) leaves "\1,234,567".
				tmp      = ("         \\" + gokei.ToString("#,###,###")).Substring(Math.Min(len,8)+1);
				tbuf.Append("合計    " + tmp);
				bw.Write((byte)(0x09));		
				escp1.EscpKanjiMode(bw);    
				escp1.UTF8ToSJIS(bw,tbuf.ToString());
				escp1.EscpKanjiOff(bw);	   
				bw.Write((byte)(0x0A));		

				escp1.EscpFont(bw,0);
				bw.Write((byte)(0x0A));	  
				bw.Write((byte)(0x0A));	  
				bw.Write((byte)(0x0A));	  
				// Three line feeds followed by a form feed (0x0C) end the job.
				bw.Write((byte)(0x0C));   

				bw.Close();
				cfs.Close();
				hfs.Close();
			}catch(Exception e){
				// Each stream is closed in its own try, so one failed close does not skip the
				// others.
				try{
					if(bw!=null) bw.Close();
				}
				catch{
				}
				try{
					if(cfs != null)cfs.Close();
				}
				catch{
				}
				try{
					if(hfs != null)hfs.Close();
				}
				catch{
				}
				MessageBox.Show(e.Message,"エラー[PrintJob2]");
				return false;
			}
			escp1 = null;
			return true;

				
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
 			plBottom.Enabled = false ;
			this.Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The button panel stays disabled through the prompt, the printing and the sending,
			// and is enabled again whatever the answer.
			plBottom.Enabled = false ;
			
			DialogResult  result = 
				MessageBox.Show("入金一覧を印刷します。\r\n"
				+ "よろしいですか？　　　　",
				"確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			if(result == DialogResult.Yes)	{
 				// The print file is written in full before Bluetooth output begins, and is
 				// sent only when it was.
 				bool ok = PrintJob2();
 				// PrintJob2 uses row 0 as scratch, so the page is shown again.
 				HeadInit();
 				if(Temp_Max > 0) TempOpen(Now_Page);
 				plFill.Refresh();
 				if(ok){
 					PrintLib PrnL = new PrintLib();
 					PrnL.BlueToothOut(Path);
 					PrnL = null;
 				}
			}

 			plBottom.Enabled = true ;

		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
 			plBottom.Enabled = false ;
			// Page 1 is the first page; nothing happens there.
			if(Now_Page > 1){
				Now_Page--;
 				HeadInit();
 				TempOpen(Now_Page);
 				plFill.Refresh();
			}
 			plBottom.Enabled = true ;
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
 			plBottom.Enabled = false ;
			// The last page is the same ceiling as in init; with no records it is 0, so the list
			// never moves.
			if(Now_Page < (Temp_Max + (Tate-1) )/Tate){
				Now_Page++;
 				HeadInit();
 				TempOpen(Now_Page);
 				plFill.Refresh();
			}
 			plBottom.Enabled = true ;
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			g.Clear(System.Drawing.Color.White);
			Font font1 = new Font("Tahoma", iFont, FontStyle.Bold);
			StringFormat sf = new StringFormat();
			// Far alignment makes the amount end at its x position, the right edge of the grid.
			sf.Alignment = StringAlignment.Far;

			int denno;
			int subtotal;
			int gentaka;
			String tmp;

			for(int i =0;i<Tate;i++){
				// Only rows holding a record are drawn; with 15 records, page 3 draws row 0 only
				// and leaves the rest blank.
				if(i + (Now_Page-1)*Tate < Temp_Max){
					g.FillRectangle(new SolidBrush(Color.White),0,i*iHeight,iWidth * Yoko,iHeight);

					// The upper half of a row shows the customer name; the lower half shows the
					// customer number in parentheses, the slip number, a label and the amount.
					tmp = Head1[i].KNAME;
					g.DrawString(tmp , font1, new SolidBrush(Color.Black),mx, (my + i * iHeight ));

					tmp = Head1[i].KBAN;
					g.DrawString( "(" + tmp + ")" , font1, new SolidBrush(Color.Black),mx, (my + i * iHeight + iHeight/2 ));

					denno = int.Parse(Head1[i].DENNO.Trim());
					// A DENNO of zero is shown as deleted in column 3; any other number starts at
					// column 2.
					if(denno == 0){
						g.DrawString("削除済" , font1, new SolidBrush(Color.Black),iWidth*3 , (my + i * iHeight + iHeight/2 ));
					}
					else{
						g.DrawString("No." + denno.ToString("#######") , font1, new SolidBrush(Color.Black),iWidth*2 , (my + i * iHeight + iHeight/2 ));
					}

					subtotal = int.Parse(Head1[i].KINGAKU);
					gentaka = int.Parse(Head1[i].NYUKIN);
					// Both branches print NYUKIN; only the label differs.
					if(subtotal == 0 && gentaka != 0 ){
						g.DrawString("入　" , font1, new SolidBrush(Color.Black),iWidth*4, (my + i * iHeight + iHeight/2 ));
						g.DrawString(gentaka.ToString("#,###,###") , font1, new SolidBrush(Color.Black),iWidth*Yoko, (my + i * iHeight + iHeight/2 ),sf);
					}
					else{
						g.DrawString("前　" , font1, new SolidBrush(Color.Black),iWidth*4, (my + i * iHeight + iHeight/2 ));
						g.DrawString(gentaka.ToString("#,###,###") , font1, new SolidBrush(Color.Black),iWidth*Yoko, (my + i * iHeight + iHeight/2 ),sf);
					}
					g.DrawRectangle(new Pen(Color.Black),0,i*iHeight,iWidth * Yoko,iHeight);
				}
			} //for
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight= plFill.Height;      
			// On a 240 x 228 panel, each cell is 40 x 32 pixels.
			iWidth = windowWidth  / Yoko;
			iHeight= windowHeight / Tate;
		}

		private void frmNyukinList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so the form gets these keys before its controls; Left and Right
			// page like the ▲ and ▼ buttons.
			switch(e.KeyCode){
			case Keys.Left:
				buttonUp_Click(sender,e);
				break;
			case Keys.Right:
				buttonDw_Click(sender,e);
				break;
			}
		}

		private void frmNyukinList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ProgID = "Menu4";
		}

		private void frmNyukinList_Resize(object sender, System.EventArgs e)
		{
			// Height/80 > 4 holds from 400 pixels up; a height of 320 gives 4 and keeps size 9.
			// The new size takes effect at the next paint.
			if(Height /80 >4){
				iFont = 11;
			}
			else{
				iFont = 9;
			}
		}
}
}
