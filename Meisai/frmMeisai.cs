/*
 * Shows the records held in temp.txt as a paged list of seven rows, and writes all of them as a
 * printer byte stream to print.txt. On construction, init reads the data folder and staff name,
 * copies the kept records of dtal.txt into temp.txt, counts them and loads the last page into the
 * Dtal1 and KCODE row slots. The paint handler draws only the slots that map to real records. The
 * paging buttons, the arrow keys and TempOpen refill those slots from temp.txt, looking up
 * customer and item names in client.txt and wash.txt by 1-based record number. Printing runs
 * PrintJob2 over the whole file, then reloads the current page because the print pass overwrites
 * slot 0, and passes the folder to PrintLib; tapping a row passes its slip number to
 * RePrint.Denpyo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meisai
{
	/// <summary>
	/// frmMeisai の概要の説明です。
	/// </summary>
	public class frmMeisai : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonOk;
		/// <summary>
		/// Bottom strip holding the four buttons. Each handler disables it while it works and
		/// enables it again afterwards, so a second press cannot start while one is still running.
		/// </summary>
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonDw;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonUp;
		/// <summary>
		/// Drawing surface for the list. Its size sets the cell size in plFill_Resize, its Paint
		/// event draws the rows, and a tap on it starts a slip reprint.
		/// </summary>
		private System.Windows.Forms.Panel plFill;
		/// <summary>
		/// The two menu entries share the click handlers of the back button and the print button.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MainMenu mainMenu1;

        /// <summary>
        /// Set to a fixed value whenever the form closes; nothing in this form reads it.
        /// </summary>
        public string ProgID;
        /// <summary>
        /// Holds the Graphics of the current Paint call, which is valid only while plFill_Paint
        /// runs.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Last size of plFill, taken in plFill_Resize and used only to derive iWidth and iHeight.
        /// </summary>
        private int windowWidth;    // ウィンドウの幅
        private int windowHeight;   // ウィンドウの高さ

        //---------- 表示用(用紙&明細) -----------//
        private int iWidth;		//幅（要素）
        /// <summary>
        /// Cell size in pixels: iWidth is the panel width divided by Yoko and iHeight is its height
        /// divided by Tate, so a 240x228 panel gives 40x32.
        /// </summary>
        private int iHeight;	//高さ（要素）
        /// <summary>
        /// Point size for the list text, switched between 9 and 11 by frmMeisai_Resize and read on
        /// each paint.
        /// </summary>
        private int iFont = 9;	//フォントサイズ
        /// <summary>
        /// Number of columns the row width is split into; text positions are whole or half
        /// multiples of iWidth.
        /// </summary>
        private int Yoko = 6;	//要素数の横
        /// <summary>
        /// Rows per page. It also sizes Dtal1 and KCODE and is the divisor in every page
        /// calculation.
        /// </summary>
        private int Tate = 7;	//要素数の縦
        /// <summary>
        /// Pixel offset of text from the top-left corner of each row.
        /// </summary>
        private int mx = 2;		//開始横位置
        private int my = 2;		//開始縦位置
        /// <summary>
        /// 1-based page on screen; page p covers temp.txt records (p-1)*Tate through p*Tate-1.
        /// </summary>
        private int Now_Page = 1;		//表示ページ
        /// <summary>
        /// Data folder from IniLib; every file this form reads or writes is named relative to it.
        /// </summary>
        private string Path;        //ドキュメントパス
        private string TantoName;   // 担当者名
        /// <summary>
        /// Number of whole records in temp.txt, counted once in init; paging, drawing and tapping
        /// all compare against it.
        /// </summary>
        private int Temp_Max = 0;
        /// <summary>
        /// Row slots for the visible page, each holding one record's fields as fixed-width strings.
        /// </summary>
        private com.Dtal[] Dtal1;	// 預り明細データクラス
        /// <summary>
        /// Customer code for each row slot, taken from the client record together with KNAME.
        /// </summary>
        private string[] KCODE;
        /// <summary>
        /// Date string whose first eight characters PrintJob2 prints as a four-digit year, a month
        /// and a day; init sets it from MyLib.TodayGet, and TempMake may then replace it.
        /// </summary>
        private string Today;
        

		/// <summary>
		/// Builds the controls, then loads the data through init, so the list is already filled
		/// before the form is first shown.
		/// </summary>
		public frmMeisai()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            this.init();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container when disposing is true, then lets the base form
			// release the rest.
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
            this.buttonOk = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonDw = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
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
            // menuItem1
            // 
            this.menuItem1.Text = "戻る";
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "印刷";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // frmMeisai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmMeisai";
            this.Text = "預り明細表";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMeisai_Closing);
            this.Resize += new System.EventHandler(this.frmMeisai_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMeisai_KeyDown);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// 表示項目の初期化
        /// </summary>
        public void init()
        {
            //ファイル作成のため

            com.IniLib Ini1 = new com.IniLib();

            // Order matters here. Path must be read before any file is touched, and TempMake must
            // rebuild temp.txt before TempCount measures it. DtalInit must reset the slots before
            // TempOpen fills them, because TempOpen overwrites only the rows it actually reads.
            Path = Ini1.GetPath();
            // Loads the current staff member into IniLib; only TantoName is kept, for the print
            // header.
            Ini1.NowTantoRead(Path);
            TantoName = Ini1.TantoName;
            Ini1 = null;

            // Default date. TempMake overwrites it when dtal.txt exists and has records, so the
            // printed date is then the last record's UKEBI.
            Today = com.MyLib.TodayGet();

            // 預り明細データクラスを生成
            Dtal1 = new com.Dtal[Tate];
            // Dtal1 and KCODE get one slot per screen row. PrintJob2 reuses slot 0 as its scratch
            // record, so the page is reloaded after printing.
            for (int i = 0; i < Tate; i++)
            {
                // The slots are created once and reused for every page; later code only overwrites
                // their fields.
                Dtal1[i] = new com.Dtal();
            }
            KCODE = new string[Tate];

            // tempファイルを作成
            this.TempMake();
            // tempのカウント
            Temp_Max = this.TempCount();
            // 初期化
            this.DtalInit();
            // tempファイルを表示
            if (Temp_Max > 0)
            {
                // Jumps to the last page by taking the ceiling of Temp_Max over Tate: 15 records
                // with Tate 7 gives (15+6)/7 = 3. With no records Now_Page stays 1 and nothing is
                // loaded.
                Now_Page = (Temp_Max + (Tate - 1)) / Tate;
                this.TempOpen(Now_Page);
            }
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void DtalInit()
        {
            // Resets every slot to all-digit placeholders and empty names. The numeric fields stay
            // valid for int.Parse, and slots that TempOpen does not refill, such as the tail of a
            // short last page, carry no data left over from another page.
            for (int i = 0; i < Tate; i++)
            {
                //表示

                Dtal1[i].DENNO = "0000000";
                Dtal1[i].EDA = "00";

                // Placeholder widths match the field widths read by TempOpen, for example eight
                // characters for UKEBI and five for SURYO.
                Dtal1[i].UKEBI = "00000000";
                Dtal1[i].UKEJI = "000000";
                Dtal1[i].KBAN = "0000";
                Dtal1[i].TAG = "0000";
                Dtal1[i].SBAN = "0000";

                Dtal1[i].BUNRUI = "0";
                Dtal1[i].BUNSEKI = "00";
                Dtal1[i].ARAI = "0";
                Dtal1[i].ZKBN = "0";
                Dtal1[i].IRO = "00";
                Dtal1[i].GARA = "00";
                Dtal1[i].SURYO = "00000";
                Dtal1[i].KINGAKU = "0000000";
                Dtal1[i].SIYO = "00";
                Dtal1[i].TKBN = "0";
                Dtal1[i].KIZU = "0";
                Dtal1[i].SIMI = "0";
                Dtal1[i].BTN = "0";
                Dtal1[i].KYU = "0";
                Dtal1[i].KNAME = "";
                Dtal1[i].SNAME = "";

                KCODE[i] = "";
            }
        }
        /// <summary>
        /// TEMPファイル絡げ表示カウント（TEMPファイルの件数を取得）
        /// </summary>
        public int TempCount()
        {
            // Counts whole records of DtalLen+2 bytes each. Integer division drops a trailing
            // partial record, so a file of ten records plus five stray bytes counts 10. A missing
            // file counts 0.
            System.IO.FileInfo fi = new System.IO.FileInfo(Path + "/temp.txt");
            if (fi.Exists)
            {
                return (int)(fi.Length / (com.MyLib.DtalLen + 2));
            }
            return 0;
        }
        /// <summary>
        /// TEMPファイル絡げ表示
        /// </summary>
        public void TempOpen(int Page)
        {
            // Fills the slots from index 0 with the records of the given page and stops at end of
            // file or after Tate rows. It also resolves each record's customer name and item name.
            // Every caller runs DtalInit first, because rows past the last record are not touched
            // here.
            com.FileLib fb = new com.FileLib();

            int rec;
            string work;
            int ri;
            string iro, gara;

            try
            {
                // Each buffer holds exactly one record of its file: DtalLen, ClientLen or WashLen
                // plus two bytes.
                byte[] buff_client = new byte[com.MyLib.ClientLen + 2];
                byte[] buff_wash = new byte[com.MyLib.WashLen + 2];
                byte[] buff_dtal = new byte[com.MyLib.DtalLen + 2];

                int i = 0;
                // client.txt and wash.txt are opened for random access by record number, while
                // temp.txt is read in sequence from the start of the page.
                System.IO.FileStream fs_client = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.IO.FileStream fs_wash = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.IO.FileStream fs1 = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                // Byte offset of the page's first record, (Page-1)*Tate records of DtalLen+2 bytes
                // each; page 3 with Tate 7 starts at record 14.
                fs1.Seek((Page - 1) * Tate * (com.MyLib.DtalLen + 2), System.IO.SeekOrigin.Begin);
                // A read of zero bytes means end of file and ends the page early.
                while (fs1.Read(buff_dtal, 0, com.MyLib.DtalLen + 2) != 0)
                {

                    // Record layout by byte offset: DENNO 0-6, EDA 7-8, UKEBI 9-16, UKEJI 17-22,
                    // KBAN 23-26, TAG 27-30, SBAN 31-34, codes from 35 to 43, SURYO 44-48, KINGAKU
                    // 49-55, SIYO 56-57, then one-character flags 58-62. The offsets count bytes
                    // but are decoded as UTF-8, so they line up only while these fields hold
                    // single-byte characters.
                    Dtal1[i].DENNO = System.Text.Encoding.UTF8.GetString(buff_dtal, 0, 7);
                    Dtal1[i].EDA = System.Text.Encoding.UTF8.GetString(buff_dtal, 7, 2);
                    Dtal1[i].UKEBI = System.Text.Encoding.UTF8.GetString(buff_dtal, 9, 8);
                    Dtal1[i].UKEJI = System.Text.Encoding.UTF8.GetString(buff_dtal, 17, 6);
                    Dtal1[i].KBAN = System.Text.Encoding.UTF8.GetString(buff_dtal, 23, 4);
                    Dtal1[i].TAG = System.Text.Encoding.UTF8.GetString(buff_dtal, 27, 4);
                    Dtal1[i].SBAN = System.Text.Encoding.UTF8.GetString(buff_dtal, 31, 4);

                    Dtal1[i].BUNRUI = System.Text.Encoding.UTF8.GetString(buff_dtal, 35, 1);
                    Dtal1[i].BUNSEKI = System.Text.Encoding.UTF8.GetString(buff_dtal, 36, 2);
                    Dtal1[i].ARAI = System.Text.Encoding.UTF8.GetString(buff_dtal, 38, 1);
                    Dtal1[i].ZKBN = System.Text.Encoding.UTF8.GetString(buff_dtal, 39, 1);
                    Dtal1[i].IRO = System.Text.Encoding.UTF8.GetString(buff_dtal, 40, 2);
                    Dtal1[i].GARA = System.Text.Encoding.UTF8.GetString(buff_dtal, 42, 2);
                    Dtal1[i].SURYO = System.Text.Encoding.UTF8.GetString(buff_dtal, 44, 5);
                    Dtal1[i].KINGAKU = System.Text.Encoding.UTF8.GetString(buff_dtal, 49, 7);
                    Dtal1[i].SIYO = System.Text.Encoding.UTF8.GetString(buff_dtal, 56, 2);
                    Dtal1[i].TKBN = System.Text.Encoding.UTF8.GetString(buff_dtal, 58, 1);
                    Dtal1[i].KIZU = System.Text.Encoding.UTF8.GetString(buff_dtal, 59, 1);
                    Dtal1[i].SIMI = System.Text.Encoding.UTF8.GetString(buff_dtal, 60, 1);
                    Dtal1[i].BTN = System.Text.Encoding.UTF8.GetString(buff_dtal, 61, 1);
                    Dtal1[i].KYU = System.Text.Encoding.UTF8.GetString(buff_dtal, 62, 1);
                    // Names and code start empty for each record, so a skipped or failed lookup
                    // leaves them blank instead of holding an earlier value.
                    Dtal1[i].KNAME = "";
                    Dtal1[i].SNAME = "";
                    KCODE[i] = "";

                    //顧客
                    rec = int.Parse(Dtal1[i].KBAN);
                    // KBAN is a 1-based record number in client.txt. Zero means there is no
                    // customer, and a number past the end reads nothing and leaves the name empty.
                    if (rec > 0)
                    {
                        // Seeks to record KBAN-1, so KBAN 0003 starts at 2*(ClientLen+2).
                        fs_client.Seek((rec - 1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_client.Read(buff_client, 0, com.MyLib.ClientLen + 2) != 0)
                        {
                            // The customer name is bytes 4-48 of the client record and the code is
                            // bytes 144-148, both kept untrimmed; printing trims them.
                            Dtal1[i].KNAME = System.Text.Encoding.UTF8.GetString(buff_client, 4, 45);
                            KCODE[i] = System.Text.Encoding.UTF8.GetString(buff_client, 144, 5);
                        }
                    }

                    //洗品
                    rec = int.Parse(Dtal1[i].SBAN);
                    // SBAN indexes wash.txt in the same way. When it is zero, only the two fixed
                    // labels further down can name the row.
                    if (rec > 0)
                    {
                        fs_wash.Seek((rec - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_wash.Read(buff_wash, 0, com.MyLib.WashLen + 2) != 0)
                        {
                            // The item name is bytes 5-28 of the wash record, trimmed.
                            work = System.Text.Encoding.UTF8.GetString(buff_wash, 5, 24).Trim();
                            // BUNRUI/BUNSEKI pairs 6/85 and 6/86 append the number at bytes 35-41
                            // as a percentage, so 0000010 adds " 10%". Pairs 5/83 and 5/84 keep
                            // the bare name. Every other pair appends the non-blank colour and
                            // pattern names, each after a middle dot.
                            if (Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("85"))
                            {
                                // int.Parse drops the leading zeros. A non-numeric field throws
                                // and ends the page load in the catch below.
                                ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("86"))
                            {
                                ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("83"))
                            {
                            }
                            else if (Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("84"))
                            {
                            }
                            else
                            {
                                // IRO and GARA are parsed as numbers and passed to FileLib with
                                // Path. Blank results are left out, so no dot is left dangling.
                                iro = fb.IroGet(Path, int.Parse(Dtal1[i].IRO));
                                gara = fb.GaraGet(Path, int.Parse(Dtal1[i].GARA));

                                if (!iro.Trim().Equals(""))
                                {
                                    work = work + "・" + iro;
                                }
                                if (!gara.Trim().Equals(""))
                                {
                                    work = work + "・" + gara;
                                }
                            }
                            Dtal1[i].SNAME = work;
                        }
                    }
                    else
                    {
                        // Without an item record, 6/81 and 5/82 get fixed labels, and every other
                        // pair leaves SNAME empty.
                        if (Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("81"))
                        {
                            Dtal1[i].SNAME = "割引";
                        }
                        else if (Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("82"))
                        {
                            Dtal1[i].SNAME = "値引";
                        }
                    }

                    // i counts the rows filled so far and is also the index of the next slot.
                    i++;
                    // Stops at Tate rows, so the slot arrays are never indexed past their end.
                    if (i >= Tate)
                    {
                        break;
                    }
                }
                fs_client.Close();
                fs_wash.Close();
                fs1.Close();
            }
            catch (Exception ex)
            {
                // Any parse or file error shows its message. Slots filled before the failure keep
                // their data, and the rest keep the DtalInit placeholders.
                System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[TempOpen]");
                return;
            }
        }
        /// <summary>
        /// TEMPファイル作成
        /// </summary>
        public void TempMake()
        {
            // Rebuilds temp.txt from dtal.txt, copying every record except those whose UKEJI is
            // six asterisks or whose BUNRUI is 8. Without dtal.txt it deletes temp.txt so that
            // TempCount sees 0; FileInfo.Delete does not throw when the file is already absent.
            System.IO.FileInfo fi = new System.IO.FileInfo(Path + "/dtal.txt");
            if (!fi.Exists)
            {
                fi = new System.IO.FileInfo(Path + "/temp.txt");
                fi.Delete();
                return;
            }
            try
            {
                byte[] buff_dtal = new byte[com.MyLib.DtalLen + 2];
                string work;
                // FileMode.Create truncates any earlier temp.txt, so each run builds the list from
                // scratch.
                System.IO.FileStream fs_tmp = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                System.IO.FileStream fs_dat = new System.IO.FileStream(Path + "/dtal.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs_dat.Seek(0, System.IO.SeekOrigin.Begin);
                // Records are copied byte for byte, which keeps the DtalLen+2 layout that
                // TempCount, TempOpen and PrintJob2 rely on.
                while (fs_dat.Read(buff_dtal, 0, com.MyLib.DtalLen + 2) != 0)
                {
                    work = System.Text.Encoding.UTF8.GetString(buff_dtal, 17, 6);
                    if (!work.Equals("******"))
                    {
                        work = System.Text.Encoding.UTF8.GetString(buff_dtal, 35, 1);
                        if (!work.Equals("8"))
                        {
                            fs_tmp.Write(buff_dtal, 0, com.MyLib.DtalLen + 2);
                        }
                    }
                    // Runs for every record, skipped or not, so Today ends up as the UKEBI of the
                    // last record in dtal.txt.
                    Today = System.Text.Encoding.UTF8.GetString(buff_dtal, 9, 8);
                }
                fs_tmp.Close();
                fs_dat.Close();
            }
            catch (Exception ex)
            {
                // After a failure, temp.txt holds only the records copied so far, and TempCount
                // then counts just those.
                System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[TempMake]");
                return;
            }
        }
        /// <summary>
        /// 印刷レイアウト
        /// </summary>
        public void PrintJob2()
        {
            // Writes the whole of temp.txt, not just the page on screen, to print.txt as one
            // printer stream. The header holds the title, date and staff name. Records follow in
            // groups of consecutive equal DENNO, each group opened by a customer line and closed
            // by a subtotal line. A grand total and a form feed end the stream. Slot 0 of Dtal1
            // and KCODE serves as the working record.
            int len;
            string intext;
            int rec, denno;
            string uketime; // 受付時間
            // sakiTime and sakiden carry the UKEJI and slip number of the current group; -1 marks
            // that no group has started yet.
            string sakiTime = "000000"; // 前レコード受付時間
            int sakiden = -1; // 前レコード伝票番号
            int ran = 0; // 明細の連
            int kin = 0; // 金額
            // rui is reset at each new group and printed as that group's subtotal, while all
            // collects every amount for the grand total.
            int rui = 0; // 伝票の累計金額
            int all = 0; // 明細の累計金額

            // -- DB読込クラス組み込み --//
            com.FileLib fb = new com.FileLib();

            System.Text.Encoding enc;
            int count;

            // -- プリンタ初期化クラス量組み込み --//
            com.EscP escp = new com.EscP();
            escp.Path = Path;

            string iro, gara;

            System.IO.FileStream fs_client = null;
            System.IO.FileStream fs_wash = null;
            System.IO.FileStream fs_temp = null;
            System.IO.BinaryWriter fw_prn = null;
            try
            {
                byte[] buff_client = new byte[com.MyLib.ClientLen + 2];
                byte[] buff_wash = new byte[com.MyLib.WashLen + 2];
                byte[] buff_temp = new byte[com.MyLib.DtalLen + 2];
                fs_client = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs_wash = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs_temp = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Text.StringBuilder ss = new System.Text.StringBuilder(72);
                // print.txt is recreated on every run. Write(byte) emits a raw byte whatever
                // encoding the writer has, and all text goes through escp.UTF8ToSJIS instead of
                // the writer's own string output.
                fw_prn = new System.IO.BinaryWriter(System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);

                // Printer setup sequence, sent once before any text.
                escp.EscpMode(fw_prn);
                escp.EscpInitial(fw_prn);
                escp.EscpAnkPitch(fw_prn, 0);
                escp.EscpKanjiPitch(fw_prn, 0, 0);
                escp.EscpKanjiMode(fw_prn);

                // The title is printed with Escp4TimesSet on, and it is turned off before the next
                // line.
                escp.Escp4TimesSet(fw_prn, 1);
                len = ss.Length;
                ss.Remove(0, len);
                ss.Append("　預り明細表");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.Escp4TimesSet(fw_prn, 0);
                escp.EscpKanjiOff(fw_prn);
                // Byte 10 ends each printed line.
                fw_prn.Write((byte)10);

                escp.EscpFont(fw_prn, 0);
                escp.EscpKanjiMode(fw_prn);
                len = ss.Length;
                ss.Remove(0, len);
                // Prints the first eight characters of Today as a four-digit year, a two-digit
                // month and a two-digit day with their Japanese unit marks.
                ss.Append(Today.Substring(0, 4) + "年" + Today.Substring(4, 2) + "月" + Today.Substring(6, 2) + "日");
                ss.Append("  担当：" + TantoName.Trim());
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.EscpKanjiOff(fw_prn);
                fw_prn.Write((byte)10);

                len = ss.Length;
                ss.Remove(0, len);
                // A 32-character rule separates the header, the body and the totals.
                ss.Append("--------------------------------");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                fw_prn.Write((byte)10);
                
                fs_temp.Seek(0, System.IO.SeekOrigin.Begin);
                // Reads every record from the start of the file; Temp_Max and the current page
                // play no part here.
                while (fs_temp.Read(buff_temp, 0, com.MyLib.DtalLen + 2) != 0)
                {
                    // Same field layout as TempOpen, but every record goes into slot 0.
                    Dtal1[0].DENNO = System.Text.Encoding.UTF8.GetString(buff_temp, 0, 7);
                    Dtal1[0].EDA = System.Text.Encoding.UTF8.GetString(buff_temp, 7, 2);
                    Dtal1[0].UKEBI = System.Text.Encoding.UTF8.GetString(buff_temp, 9, 8);
                    Dtal1[0].UKEJI = System.Text.Encoding.UTF8.GetString(buff_temp, 17, 6);
                    Dtal1[0].KBAN = System.Text.Encoding.UTF8.GetString(buff_temp, 23, 4);
                    Dtal1[0].TAG = System.Text.Encoding.UTF8.GetString(buff_temp, 27, 4);
                    Dtal1[0].SBAN = System.Text.Encoding.UTF8.GetString(buff_temp, 31, 4);

                    Dtal1[0].BUNRUI = System.Text.Encoding.UTF8.GetString(buff_temp, 35, 1);
                    Dtal1[0].BUNSEKI = System.Text.Encoding.UTF8.GetString(buff_temp, 36, 2);
                    Dtal1[0].ARAI = System.Text.Encoding.UTF8.GetString(buff_temp, 38, 1);
                    Dtal1[0].ZKBN = System.Text.Encoding.UTF8.GetString(buff_temp, 39, 1);
                    Dtal1[0].IRO = System.Text.Encoding.UTF8.GetString(buff_temp, 40, 2);
                    Dtal1[0].GARA = System.Text.Encoding.UTF8.GetString(buff_temp, 42, 2);
                    Dtal1[0].SURYO = System.Text.Encoding.UTF8.GetString(buff_temp, 44, 5);
                    Dtal1[0].KINGAKU = System.Text.Encoding.UTF8.GetString(buff_temp, 49, 7);
                    Dtal1[0].SIYO = System.Text.Encoding.UTF8.GetString(buff_temp, 56, 2);
                    Dtal1[0].TKBN = System.Text.Encoding.UTF8.GetString(buff_temp, 58, 1);
                    Dtal1[0].KIZU = System.Text.Encoding.UTF8.GetString(buff_temp, 59, 1);
                    Dtal1[0].SIMI = System.Text.Encoding.UTF8.GetString(buff_temp, 60, 1);
                    Dtal1[0].BTN = System.Text.Encoding.UTF8.GetString(buff_temp, 61, 1);
                    Dtal1[0].KYU = System.Text.Encoding.UTF8.GetString(buff_temp, 62, 1);
                    // Slot 0 is reused for every record, so the names are cleared before the
                    // lookups, as in TempOpen.
                    Dtal1[0].KNAME = "";
                    Dtal1[0].SNAME = "";
                    KCODE[0] = "";

                    //顧客
                    rec = int.Parse(Dtal1[0].KBAN);
                    // The customer and item lookups below follow TempOpen's rules exactly.
                    if (rec > 0)
                    {
                        fs_client.Seek((rec - 1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_client.Read(buff_client, 0, com.MyLib.ClientLen + 2) != 0)
                        {
                            Dtal1[0].KNAME = System.Text.Encoding.UTF8.GetString(buff_client, 4, 45);
                            KCODE[0] = System.Text.Encoding.UTF8.GetString(buff_client, 144, 5);
                        }
                    }

                    //洗品
                    rec = int.Parse(Dtal1[0].SBAN);
                    if (rec > 0)
                    {
                        fs_wash.Seek((rec - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_wash.Read(buff_wash, 0, com.MyLib.WashLen + 2) != 0)
                        {
                            string work;
                            work = System.Text.Encoding.UTF8.GetString(buff_wash, 5, 24).Trim();
                            if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("85"))
                            {
                                int ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("86"))
                            {
                                int ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("83"))
                            {
                            }
                            else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("84"))
                            {
                            }
                            else
                            {
                                iro = fb.IroGet(Path, int.Parse(Dtal1[0].IRO));
                                gara = fb.GaraGet(Path, int.Parse(Dtal1[0].GARA));

                                if (!iro.Trim().Equals(""))
                                {
                                    work = work + "・" + iro;
                                }
                                if (!gara.Trim().Equals(""))
                                {
                                    work = work + "・" + gara;
                                }
                            }
                            Dtal1[0].SNAME = work;
                        }
                    }
                    else
                    {
                        if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("81"))
                        {
                            Dtal1[0].SNAME = "割引";
                        }
                        else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("82"))
                        {
                            Dtal1[0].SNAME = "値引";
                        }
                    }

                    // 伝票発行
                    denno = int.Parse(Dtal1[0].DENNO.Trim());
                    // A new group starts whenever DENNO differs from the previous record's.
                    // Records are not sorted here, so a slip number that comes back later opens a
                    // second group with its own subtotal.
                    if (sakiden != denno)
                    {
                        // 累計金額計算
                        if (sakiden != -1)
                        {
                            // Subtotal line for the group that just ended. The two bytes written
                            // right after EscpHoriPos follow whatever that call emits, and each is
                            // written as a single byte.
                            escp.EscpHoriPos(fw_prn);
                            fw_prn.Write((byte)2);
                            fw_prn.Write((byte)0);
                            len = ss.Length;
                            ss.Remove(0, len);
                            // sakiTime is the UKEJI of the group's first record, and its first
                            // four characters are printed around a colon, so 093000 gives ---
                            // 09:30 ---. All zeros print dashes with blanks.
                            uketime = sakiTime;
                            if (int.Parse(uketime) != 0)
                            {
                                ss.Append("--- " + uketime.Substring(0, 2) + ":" + uketime.Substring(2, 2) + " ---");
                            }
                            else
                            {
                                ss.Append("---       ---");
                            }
                            ss.Append(" ");
                            // Right-aligns the subtotal in 7 characters. For 12345 the pattern
                            // "#,###,###" gives "12,345" (6 characters); eight spaces plus that
                            // make 14, and Substring(7) keeps the last 7, " 12,345". Zero formats
                            // as empty and gives 7 spaces, and longer values keep only their last
                            // 7 characters.
                            len = rui.ToString("#,###,###").Length;
                            intext = "        " + rui.ToString("#,###,###");
                            intext = intext.Substring(len + 1);
                            ss.Append("  計     " + intext);
                            fw_prn.Write((byte)9); // 水平タブ
                            // Kanji mode is switched on around each line of multi-byte text and
                            // off again before raw bytes follow.
                            escp.EscpKanjiMode(fw_prn);
                            escp.UTF8ToSJIS(fw_prn, ss.ToString());
                            escp.EscpKanjiOff(fw_prn);
                            fw_prn.Write((byte)10);
                        }

                        //顧客名

                        escp.EscpHoriPos(fw_prn);
                        // Customer line: the trimmed code in parentheses, then the trimmed name.
                        fw_prn.Write((byte)21);
                        fw_prn.Write((byte)0);
                        len = ss.Length;
                        ss.Remove(0, len);
                        ss.Append("(" + KCODE[0].Trim() + ")");
                        ss.Append(Dtal1[0].KNAME.Trim());

                        escp.EscpKanjiMode(fw_prn);
                        escp.UTF8ToSJIS(fw_prn, ss.ToString());
                        escp.EscpKanjiOff(fw_prn);

                        //-- 文字数カウント --//
                        enc = System.Text.Encoding.GetEncoding("Shift_JIS");
                        // Names longer than 14 Shift_JIS bytes get an extra line feed, so the tab
                        // and slip number that follow start on a new line.
                        count = enc.GetByteCount(Dtal1[0].KNAME.Trim());
                        if (count > 14)
                        {
                            fw_prn.Write((byte)10);
                        }

                        //伝票№

                        len = ss.Length;
                        ss.Remove(0, len);
                        // Slip number 0 prints blank. The pattern "#######" drops leading zeros,
                        // so 0001234 prints as No.1234.
                        if (denno != 0)
                        {
                            ss.Append("  No." + denno.ToString("#######"));
                        }
                        else
                        {
                            ss.Append("  ");
                        }
                        fw_prn.Write((byte)9); // 水平タブ
                        escp.UTF8ToSJIS(fw_prn, ss.ToString());
                        fw_prn.Write((byte)10);
                        // The group state is taken only here, from the group's first record; later
                        // records of the same slip do not change sakiTime.
                        sakiden = denno;
                        rui = 0;

                        // 受付時刻
                        sakiTime = Dtal1[0].UKEJI.Trim();
                    }

                    //タグ№

                    len = ss.Length;
                    ss.Remove(0, len);
                    // Only BUNRUI 1 and 2 print a tag: TAG 1234 becomes 1-234 and 0000 becomes
                    // five spaces. Other rows print nothing in this place, so their name column
                    // starts five characters earlier.
                    if (Dtal1[0].BUNRUI.Equals("1") || Dtal1[0].BUNRUI.Equals("2"))
                    {
                        intext = Dtal1[0].TAG;
                        if (int.Parse(intext) != 0)
                        {
                            ss.Append(intext.Substring(0, 1) + "-" + intext.Substring(1, 3));
                        }
                        else
                        {
                            ss.Append("     ");
                        }
                    }
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());

                    //明細名
                    len = ss.Length;
                    ss.Remove(0, len);
                    // Fits the item name into 12 Shift_JIS bytes. A name over 12 bytes has at
                    // least seven characters, so Substring(0, 6) cannot run past its end, and six
                    // characters take at most 12 bytes before padding. A name of exactly 12 bytes
                    // is kept, and a shorter one is padded with spaces. A 14-byte ASCII name keeps
                    // six characters and gets six spaces.
                    enc = System.Text.Encoding.GetEncoding("Shift_JIS");
                    count = enc.GetByteCount(Dtal1[0].SNAME.Trim());
                    if (count > 12)
                    {
                        intext = Dtal1[0].SNAME.Trim().Substring(0, 6);
                        count = enc.GetByteCount(intext);
                        if (count < 12)
                        {
                            intext = intext + new string(' ', 12 - count);
                        }
                    }
                    else if (count == 12)
                    {
                        intext = Dtal1[0].SNAME.Trim();
                    }
                    else
                    {
                        intext = Dtal1[0].SNAME.Trim() + new string(' ', 12 - count);
                    }
                    ss.Append(" " + intext);

                    // 数量
                    ran = 0;
                    // ran is SURYO times SIYO, except that BUNRUI 1 with SIYO 0 counts as 1; a
                    // zero quantity gives 0. SURYO 3 with SIYO 2 gives 6.
                    if (int.Parse(Dtal1[0].SURYO) != 0)
                    {
                        if (Dtal1[0].BUNRUI.Equals("1") && int.Parse(Dtal1[0].SIYO) == 0)
                        {
                            ran = 1;
                        }
                        else
                        {
                            ran = int.Parse(Dtal1[0].SURYO) * int.Parse(Dtal1[0].SIYO);
                        }
                    }
                    if (int.Parse(Dtal1[0].SURYO) != 0)
                    {
                        // The quantity is right-aligned in 3 characters ("   5".Substring(1) is "
                        // 5"). ran follows in parentheses, also 3 wide, or else five spaces, so
                        // the column is 8 characters for values under 1000.
                        len = int.Parse(Dtal1[0].SURYO).ToString("###").Length;
                        intext = "   " + int.Parse(Dtal1[0].SURYO).ToString("###");
                        intext = intext.Substring(len);
                    }
                    else
                    {
                        intext = "   ";
                    }
                    if (ran != 0)
                    {
                        len = ran.ToString("###").Length;
                        intext = intext + "(" + ("   " + ran.ToString("###")).Substring(len) + ")";
                    }
                    else
                    {
                        intext = intext + "     ";
                    }
                    ss.Append(intext);

                    // The amount is right-aligned in 6 characters: 1500 formats as "1,500", seven
                    // spaces plus that make 12 characters, and Substring(6) keeps " 1,500". A zero
                    // amount prints 未定 for TKBN 7, 再洗 for TKBN 8, and nothing otherwise.
                    kin = int.Parse(Dtal1[0].KINGAKU);
                    if (kin != 0)
                    {
                        len = kin.ToString("###,###").Length;
                        intext = "       " + kin.ToString("###,###");
                        intext = intext.Substring(len + 1);
                        ss.Append(intext);
                    }
                    else
                    {
                        if (Dtal1[0].TKBN.Equals("7"))
                        {
                            ss.Append("  未定");
                        }
                        else if (Dtal1[0].TKBN.Equals("8"))
                        {
                            ss.Append("  再洗");
                        }
                    }
                    escp.EscpKanjiMode(fw_prn);

                    escp.UTF8ToSJIS(fw_prn, ss.ToString());
                    escp.EscpKanjiOff(fw_prn);
                    fw_prn.Write((byte)10);

                    //伝票合計
                    rui += kin;
                    // Negative amounts lower both totals just as positive ones raise them.
                    all += kin;
                }
                // Closes the last group. With an empty temp.txt sakiden is still -1, so no
                // subtotal line appears and the grand total prints as blanks.
                if (sakiden != -1)
                {
                    // 累計
                    escp.EscpHoriPos(fw_prn);
                    fw_prn.Write((byte)2);
                    fw_prn.Write((byte)0);
                    len = ss.Length;
                    ss.Remove(0, len);
                    uketime = sakiTime;
                    if (int.Parse(uketime) != 0)
                    {
                        ss.Append("--- " + uketime.Substring(0, 2) + ":" + uketime.Substring(2, 2) + " ---");
                    }
                    else
                    {
                        ss.Append("---       ---");
                    }
                    ss.Append(" ");
                    len = rui.ToString("#,###,###").Length;
                    intext = "        " + rui.ToString("#,###,###");
                    intext = intext.Substring(len + 1);
                    ss.Append("  計     " + intext);
                    fw_prn.Write((byte)9); // 水平タブ
                    escp.EscpKanjiMode(fw_prn);
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());
                    escp.EscpKanjiOff(fw_prn);
                    fw_prn.Write((byte)10);
                }

                len = ss.Length;
                ss.Remove(0, len);
                ss.Append("--------------------------------");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                fw_prn.Write((byte)10);

                // 合計金額
                escp.EscpHoriPos(fw_prn);
                fw_prn.Write((byte)16);
                fw_prn.Write((byte)0);
                len = ss.Length;
                ss.Remove(0, len);
                // The grand total uses the same 7-character right alignment as the subtotals.
                len = all.ToString("#,###,###").Length;
                intext = "        " + all.ToString("#,###,###");
                intext = intext.Substring(len + 1);
                ss.Append("合計     " + intext);
                fw_prn.Write((byte)9); // 水平タブ
                escp.EscpKanjiMode(fw_prn);
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.EscpKanjiOff(fw_prn);
                fw_prn.Write((byte)10);
                fw_prn.Write((byte)10);

                fw_prn.Write((byte)10);
                fw_prn.Write((byte)10);

                // A form feed follows the trailing blank lines. Closing the writer flushes
                // print.txt before buttonOk_Click passes the folder on.
                fw_prn.Write((byte)0x0C);
                fw_prn.Close();
                fs_client.Close();
                fs_wash.Close();
                fs_temp.Close();
            }
            catch (Exception ex)
            {
                // Each close is tried on its own and its failure is ignored, so one failing close
                // does not stop the others. The error is then shown, and print.txt may be
                // incomplete.
                try
                {
                    if (fw_prn != null)
                    {
                        fw_prn.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_client != null)
                    {
                        fs_client.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_wash != null)
                    {
                        fs_wash.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_temp != null)
                    {
                        fs_temp.Close();
                    }
                }
                catch 
                { }
                System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[PrintJob2]");
                return;
            }
            // 領域解放（念のため）
            escp = null;
        }

        /// <summary>
        /// 印刷レイアウト
        /// </summary>
        public void xxPrintJob2()
        {
            // Follows the same header, grouping and totals as PrintJob2, with these differences.
            // The font is set again for each record and switched for the quantity column, and the
            // item name is cut to seven characters padded with full-width spaces. The amount uses
            // the pattern "#,###,###". KNAME, SNAME and KCODE of slot 0 are not cleared between
            // records, so a record without a lookup keeps the previous record's names. Its error
            // caption reads PrintJob2.
            int len;
            string intext;
            int kban, denno;
            string uketime; // 受付時間
            string sakiTime = "000000"; // 前レコード受付時間
            int sakiden = -1; // 前レコード伝票番号
            int ran = 0; // 明細の連
            int kin = 0; // 金額
            int rui = 0; // 伝票の累計金額
            int all = 0; // 明細の累計金額

            // -- DB読込クラス組み込み --//
            com.FileLib fb = new com.FileLib();

            // -- プリンタ初期化クラス量組み込み --//
            com.EscP escp = new com.EscP();
            escp.Path = Path;

            int ri; // 利用倍率
            string iro, gara;

            System.IO.FileStream fs_client = null;
            System.IO.FileStream fs_wash = null;
            System.IO.FileStream fs_temp = null;
            System.IO.BinaryWriter fw_prn = null;
            try
            {
                byte[] buff_client = new byte[com.MyLib.ClientLen + 2];
                byte[] buff_wash = new byte[com.MyLib.WashLen + 2];
                byte[] buff_temp = new byte[com.MyLib.DtalLen + 2];
                fs_client = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs_wash = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs_temp = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Text.StringBuilder ss = new System.Text.StringBuilder(72);
                fw_prn = new System.IO.BinaryWriter(System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);

                escp.EscpMode(fw_prn);
                escp.EscpInitial(fw_prn);
                escp.EscpAnkPitch(fw_prn, 0);
                escp.EscpKanjiPitch(fw_prn, 0, 0);
                escp.EscpKanjiMode(fw_prn);

                escp.Escp4TimesSet(fw_prn, 1);
                len = ss.Length;
                ss.Remove(0, len);
                ss.Append("　預り明細表");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.Escp4TimesSet(fw_prn, 0);
                escp.EscpKanjiOff(fw_prn);
                fw_prn.Write((byte)10);

                escp.EscpFont(fw_prn, 0);
                escp.EscpKanjiMode(fw_prn);
                len = ss.Length;
                ss.Remove(0, len);
                ss.Append(Today.Substring(0, 4) + "年" + Today.Substring(4, 2) + "月" + Today.Substring(6, 2) + "日");
                ss.Append("  担当：" + TantoName.Trim());
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.EscpKanjiOff(fw_prn);
                fw_prn.Write((byte)10);

                len = ss.Length;
                ss.Remove(0, len);
                ss.Append("--------------------------------");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                fw_prn.Write((byte)10);

                fs_temp.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs_temp.Read(buff_temp, 0, com.MyLib.DtalLen + 2) != 0)
                {
                    Dtal1[0].DENNO = System.Text.Encoding.UTF8.GetString(buff_temp, 0, 7);
                    Dtal1[0].EDA = System.Text.Encoding.UTF8.GetString(buff_temp, 7, 2);
                    Dtal1[0].UKEBI = System.Text.Encoding.UTF8.GetString(buff_temp, 9, 8);
                    Dtal1[0].UKEJI = System.Text.Encoding.UTF8.GetString(buff_temp, 17, 6);
                    Dtal1[0].KBAN = System.Text.Encoding.UTF8.GetString(buff_temp, 23, 4);
                    Dtal1[0].TAG = System.Text.Encoding.UTF8.GetString(buff_temp, 27, 4);
                    Dtal1[0].SBAN = System.Text.Encoding.UTF8.GetString(buff_temp, 31, 4);

                    Dtal1[0].BUNRUI = System.Text.Encoding.UTF8.GetString(buff_temp, 35, 1);
                    Dtal1[0].BUNSEKI = System.Text.Encoding.UTF8.GetString(buff_temp, 36, 2);
                    Dtal1[0].ARAI = System.Text.Encoding.UTF8.GetString(buff_temp, 38, 1);
                    Dtal1[0].ZKBN = System.Text.Encoding.UTF8.GetString(buff_temp, 39, 1);
                    Dtal1[0].IRO = System.Text.Encoding.UTF8.GetString(buff_temp, 40, 2);
                    Dtal1[0].GARA = System.Text.Encoding.UTF8.GetString(buff_temp, 42, 2);
                    Dtal1[0].SURYO = System.Text.Encoding.UTF8.GetString(buff_temp, 44, 5);
                    Dtal1[0].KINGAKU = System.Text.Encoding.UTF8.GetString(buff_temp, 49, 7);
                    Dtal1[0].SIYO = System.Text.Encoding.UTF8.GetString(buff_temp, 56, 2);
                    Dtal1[0].TKBN = System.Text.Encoding.UTF8.GetString(buff_temp, 58, 1);
                    Dtal1[0].KIZU = System.Text.Encoding.UTF8.GetString(buff_temp, 59, 1);
                    Dtal1[0].SIMI = System.Text.Encoding.UTF8.GetString(buff_temp, 60, 1);
                    Dtal1[0].BTN = System.Text.Encoding.UTF8.GetString(buff_temp, 61, 1);
                    Dtal1[0].KYU = System.Text.Encoding.UTF8.GetString(buff_temp, 62, 1);

                    //顧客
                    kban = int.Parse(Dtal1[0].KBAN);
                    if (kban > 0)
                    {
                        fs_client.Seek((kban - 1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_client.Read(buff_client, 0, com.MyLib.ClientLen + 2) != 0)
                        {
                            Dtal1[0].KNAME = System.Text.Encoding.UTF8.GetString(buff_client, 4, 45);
                            KCODE[0] = System.Text.Encoding.UTF8.GetString(buff_client, 144, 5);
                        }
                    }

                    //洗品
                    kban = int.Parse(Dtal1[0].SBAN);
                    if (kban > 0)
                    {
                        fs_wash.Seek((kban - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
                        if (fs_wash.Read(buff_wash, 0, com.MyLib.WashLen + 2) != 0)
                        {
                            string work;
                            work = System.Text.Encoding.UTF8.GetString(buff_wash, 5, 24).Trim();
                            if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("85"))
                            {
                                ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("86"))
                            {
                                ri = int.Parse(System.Text.Encoding.UTF8.GetString(buff_wash, 35, 7));
                                work = work + ' ' + ri + '%';
                            }
                            else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("83"))
                            {
                            }
                            else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("84"))
                            {
                            }
                            else
                            {
                                iro = fb.IroGet(Path, int.Parse(Dtal1[0].IRO));
                                gara = fb.GaraGet(Path, int.Parse(Dtal1[0].GARA));

                                if (!iro.Trim().Equals(""))
                                {
                                    work = work + "・" + iro;
                                }
                                if (!gara.Trim().Equals(""))
                                {
                                    work = work + "・" + gara;
                                }
                            }
                            Dtal1[0].SNAME = work;
                        }
                    }
                    else
                    {
                        if (Dtal1[0].BUNRUI.Equals("6") && Dtal1[0].BUNSEKI.Equals("81"))
                        {
                            Dtal1[0].SNAME = "割引";
                        }
                        else if (Dtal1[0].BUNRUI.Equals("5") && Dtal1[0].BUNSEKI.Equals("82"))
                        {
                            Dtal1[0].SNAME = "値引";
                        }
                    }

                    // Font 0 is chosen again for every record, because the quantity column further
                    // down switches to font 1.
                    escp.EscpFont(fw_prn, 0);

                    // 伝票発行
                    denno = int.Parse(Dtal1[0].DENNO.Trim());
                    if (sakiden != denno)
                    {
                        // 累計金額計算
                        if (sakiden != -1)
                        {
                            escp.EscpHoriPos(fw_prn);
                            // BinaryWriter.Write with an int argument writes four bytes rather
                            // than one, and the same applies to every other uncast number written
                            // in this method.
                            fw_prn.Write(2);
                            fw_prn.Write((byte)0);
                            len = ss.Length;
                            ss.Remove(0, len);
                            uketime = sakiTime;
                            if (int.Parse(uketime) != 0)
                            {
                                ss.Append("--- " + uketime.Substring(0, 2) + ":" + uketime.Substring(2, 2) + " ---");
                            }
                            else
                            {
                                ss.Append("---       ---");
                            }
                            ss.Append(" ");
                            len = rui.ToString("#,###,###").Length;
                            intext = "        " + rui.ToString("#,###,###");
                            intext = intext.Substring(len + 1);
                            ss.Append("  計     " + intext);
                            fw_prn.Write((byte)9); // 水平タブ
                            escp.EscpKanjiMode(fw_prn);
                            escp.UTF8ToSJIS(fw_prn, ss.ToString());
                            escp.EscpKanjiOff(fw_prn);
                            fw_prn.Write((byte)10);
                        }

                        //顧客名

                        escp.EscpHoriPos(fw_prn);
                        fw_prn.Write(21);
                        fw_prn.Write((byte)0);
                        len = ss.Length;
                        ss.Remove(0, len);
                        ss.Append("(" + KCODE[0].Trim() + ")");
                        ss.Append(Dtal1[0].KNAME.Trim());

                        escp.EscpKanjiMode(fw_prn);
                        escp.UTF8ToSJIS(fw_prn, ss.ToString());
                        escp.EscpKanjiOff(fw_prn);

                        //-- 文字数カウント --//
                        System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
                        int count = enc.GetByteCount(Dtal1[0].KNAME.Trim());
                        if (count > 14)
                        {
                            fw_prn.Write((byte)10);
                        }

                        //伝票№

                        len = ss.Length;
                        ss.Remove(0, len);
                        if (denno != 0)
                        {
                            ss.Append("  No." + denno.ToString("#######"));
                        }
                        else
                        {
                            ss.Append("  ");
                        }
                        fw_prn.Write((byte)9); // 水平タブ
                        escp.UTF8ToSJIS(fw_prn, ss.ToString());
                        fw_prn.Write((byte)10);
                        sakiden = denno;
                        rui = 0;

                        // 受付時刻
                        sakiTime = Dtal1[0].UKEJI.Trim();
                    }


                    escp.EscpHoriPos(fw_prn);
                    // Positions the tag and name part of each record line before any text is
                    // written.
                    fw_prn.Write(6);
                    fw_prn.Write((byte)11);
                    fw_prn.Write((byte)0);

                    //タグ№

                    len = ss.Length;
                    ss.Remove(0, len);
                    if (Dtal1[0].BUNRUI.Equals("1") || Dtal1[0].BUNRUI.Equals("2"))
                    {
                        intext = Dtal1[0].TAG;
                        if (int.Parse(intext) != 0)
                        {
                            ss.Append(intext.Substring(0, 1) + "-" + intext.Substring(1, 3));
                        }
                        else
                        {
                            ss.Append("     ");
                        }
                    }
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());

                    //明細名
                    len = ss.Length;
                    ss.Remove(0, len);
                    // Pads the name with seven full-width spaces and keeps the first seven
                    // characters, so a three-character name gets four spaces and longer names are
                    // cut to seven characters.
                    intext = Dtal1[0].SNAME.Trim() + "　　　　　　　";
                    ss.Append(intext.Substring(0, 7));
                    fw_prn.Write((byte)9); // 水平タブ
                    escp.EscpKanjiMode(fw_prn);
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());
                    escp.EscpKanjiOff(fw_prn);

                    // 数量
                    escp.EscpFont(fw_prn, 1);
                    len = ss.Length;
                    ss.Remove(0, len);

                    ran = 0;
                    if (int.Parse(Dtal1[0].SURYO) != 0)
                    {
                        if (Dtal1[0].BUNRUI.Equals("1") && int.Parse(Dtal1[0].SIYO) == 0)
                        {
                            ran = 1;
                        }
                        else
                        {
                            ran = int.Parse(Dtal1[0].SURYO) * int.Parse(Dtal1[0].SIYO);
                        }
                    }
                    if (int.Parse(Dtal1[0].SURYO) != 0)
                    {
                        len = int.Parse(Dtal1[0].SURYO).ToString("###").Length;
                        intext = "   " + int.Parse(Dtal1[0].SURYO).ToString("###");
                        intext = intext.Substring(len);
                    }
                    else
                    {
                        intext = "   ";
                    }
                    if (ran != 0)
                    {
                        len = ran.ToString("###").Length;
                        intext = intext + "(" + ("   " + ran.ToString("###")).Substring(len) + ")";
                    }
                    else
                    {
                        intext = intext + "     ";
                    }
                    ss.Append(intext);

                    kin = int.Parse(Dtal1[0].KINGAKU);
                    if (kin != 0)
                    {
                        // Same 6-character right alignment as PrintJob2 but with the "#,###,###"
                        // pattern, so 1500 still gives " 1,500".
                        len = kin.ToString("#,###,###").Length;
                        intext = "       " + kin.ToString("#,###,###");
                        intext = intext.Substring(len + 1);
                        ss.Append(intext);
                    }
                    else
                    {
                        if (Dtal1[0].TKBN.Equals("7"))
                        {
                            ss.Append("  未定");
                        }
                        else if (Dtal1[0].TKBN.Equals("8"))
                        {
                            ss.Append("  再洗");
                        }
                    }
                    fw_prn.Write((byte)9); // 水平タブ
                    escp.EscpKanjiMode(fw_prn);
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());
                    escp.EscpKanjiOff(fw_prn);
                    fw_prn.Write((byte)10);

                    //伝票合計
                    rui += kin;
                    all += kin;
                }
                // Switches back to font 0 for the totals after the last record's quantity column.
                escp.EscpFont(fw_prn, 0);
                if (sakiden != -1)
                {
                    // 累計
                    escp.EscpHoriPos(fw_prn);
                    fw_prn.Write(2);
                    fw_prn.Write((byte)0);
                    len = ss.Length;
                    ss.Remove(0, len);
                    uketime = sakiTime;
                    if (int.Parse(uketime) != 0)
                    {
                        ss.Append("--- " + uketime.Substring(0, 2) + ":" + uketime.Substring(2, 2) + " ---");
                    }
                    else
                    {
                        ss.Append("---       ---");
                    }
                    ss.Append(" ");
                    len = rui.ToString("#,###,###").Length;
                    intext = "        " + rui.ToString("#,###,###");
                    intext = intext.Substring(len + 1);
                    ss.Append("  計     " + intext);
                    fw_prn.Write((byte)9); // 水平タブ
                    escp.EscpKanjiMode(fw_prn);
                    escp.UTF8ToSJIS(fw_prn, ss.ToString());
                    escp.EscpKanjiOff(fw_prn);
                    fw_prn.Write((byte)10);
                }

                len = ss.Length;
                ss.Remove(0, len);
                ss.Append("--------------------------------");
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                fw_prn.Write((byte)10);

                // 合計金額
                escp.EscpHoriPos(fw_prn);
                fw_prn.Write(16);
                fw_prn.Write((byte)0);
                len = ss.Length;
                ss.Remove(0, len);
                len = all.ToString("#,###,###").Length;
                intext = "        " + all.ToString("#,###,###");
                intext = intext.Substring(len + 1);
                ss.Append("合計     " + intext);
                fw_prn.Write((byte)9); // 水平タブ
                escp.EscpKanjiMode(fw_prn);
                escp.UTF8ToSJIS(fw_prn, ss.ToString());
                escp.EscpKanjiOff(fw_prn);
                fw_prn.Write((byte)10);
                fw_prn.Write((byte)10);

                fw_prn.Write((byte)10);
                fw_prn.Write((byte)10);

                fw_prn.Write((byte)0x0C);
                fw_prn.Close();
                fs_client.Close();
                fs_wash.Close();
                fs_temp.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    if (fw_prn != null)
                    {
                        fw_prn.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_client != null)
                    {
                        fs_client.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_wash != null)
                    {
                        fs_wash.Close();
                    }
                }
                catch 
                { }
                try
                {
                    if (fs_temp != null)
                    {
                        fs_temp.Close();
                    }
                }
                catch 
                { }
                System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[PrintJob2]");
                return;
            }
            // 領域解放（念のため）
            escp = null;
        }

        #region 終了 平成17年6月15日

        /// <summary>
        /// 終了処理 のイベント
        /// </summary>
        private void buttonCan_Click(object sender, System.EventArgs e)
        {
            //アクティブ化防止
            plBottom.Enabled = false;

            //クラスを閉じる
            Close();
        }

        #endregion

        #region 印刷 平成17年6月15日

        /// <summary>
        /// 印刷処理
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            //アクティブ化防止
            plBottom.Enabled = false;

            //メッセージボックス出力
            DialogResult res;
            // Asks for confirmation, with Yes as the default button. After printing, the page on
            // screen is reloaded and repainted, and the folder is passed to PrintLib.BlueToothOut;
            // that call also runs when PrintJob2 has caught an error and returned. plBottom is
            // enabled again for either answer.
            res = MessageBox.Show("預り明細表を印刷します。\r\nよろしいですか？　　　　",
                        "確認", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);

            if (res == DialogResult.Yes)
            {
                this.PrintJob2();
                // PrintJob2 uses row 0 as scratch, so the page is shown again.
                this.DtalInit();
                // Guarded as in init, so an empty list keeps the DtalInit placeholders.
                if (Temp_Max > 0) this.TempOpen(Now_Page);
                plFill.Refresh();

                com.PrintLib pri1 = new com.PrintLib();
                pri1.BlueToothOut(this.Path);
                pri1 = null;
            }
            plBottom.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Moves back one page unless page 1 is already showing. The slots are reset before
        /// TempOpen, so a short page shows no leftovers, and the panel is then repainted.
        /// </summary>
        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            //アクティブ化防止
            plBottom.Enabled = false;

            //前ページマイナス
            if (Now_Page>1){
                Now_Page--;
                DtalInit();
                TempOpen(Now_Page);
                plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// Moves forward while below the last page, the ceiling of Temp_Max over Tate. With 15
        /// records and Tate 7 the last page is 3; with no records it is 0, so the button does
        /// nothing.
        /// </summary>
        private void buttonDw_Click(object sender, System.EventArgs e)
        {
            //アクティブ化防止
            plBottom.Enabled = false;

            //次ページプラス
            if (Now_Page < (Temp_Max + (Tate - 1)) / Tate){
                Now_Page++;
                DtalInit();
                TempOpen(Now_Page);
                plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// 外郭パネルの描画処理
        /// </summary>
        private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            //-- ｸﾞﾗﾌｨｯｸスの初期化 --//
            g = e.Graphics;
            // Draws a bordered box for each slot whose record index is below Temp_Max and leaves
            // the other slots white. The top half of a row holds the slip number at the left and
            // the customer name two cells in. The bottom half holds the tag, the item name one
            // cell in, the quantity ending at 4.5 cells and the amount ending at the right edge.
            // With 40-pixel cells, the quantity ends at x 180 and the amount at x 240.
            g.Clear(System.Drawing.Color.White);

            //-- ﾌｫﾝﾄ --//
            Font drawFont = new Font("Tahoma", iFont, System.Drawing.FontStyle.Bold);
            // Far alignment makes the x passed to DrawString the right edge of the text; the
            // quantity and amount columns use it.
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Far;

            //---------- 預り明細文字列作成 -----------//
            int i;
            string work;
            int kin = 0;	// 金額

            int ran = 0; // 明細の連

            for (i = 0; i < Tate; i++)
            {
                // Index of the record in the whole file: page 3, row 0 is record 14, and it is
                // drawn only if Temp_Max is at least 15.
                if (i + (Now_Page - 1) * Tate < Temp_Max)
                {
                    //色つけ
                    g.FillRectangle(new SolidBrush(Color.White), 0, (i * iHeight), iWidth * Yoko, iHeight);

                    //伝票№

                    int denno = int.Parse(Dtal1[i].DENNO.Trim());
                    if (denno != 0)
                    {
                        g.DrawString("No." + denno.ToString("#######"), drawFont, new SolidBrush(Color.Black), mx, (my + i * iHeight));
                    }

                    //顧客名

                    work = Dtal1[i].KNAME;
                    g.DrawString(work, drawFont, new SolidBrush(Color.Black), (iWidth * 2), (my + i * iHeight));

                    //タグ№

                    if ((Dtal1[i].BUNRUI.Equals("1") || Dtal1[i].BUNRUI.Equals("2"))){
                        work = Dtal1[i].TAG;
                        if (int.Parse(work) != 0)
                        {
                            g.DrawString(work.Substring(0, 1) + "-" + work.Substring(1, 3), drawFont, new SolidBrush(Color.Black), mx, (my + i * iHeight + iHeight / 2));
                        }
                    }

                    //明細名

                    work = Dtal1[i].SNAME;
                    g.DrawString(work, drawFont, new SolidBrush(Color.Black), iWidth, (my + i * iHeight + iHeight / 2));

                    //数量
                    ran = 0;
                    // Here ran is computed only for a positive SURYO, whereas printing tests for a
                    // non-zero one.
                    if (int.Parse(Dtal1[i].SURYO) > 0)
                    {
                        if (Dtal1[i].BUNRUI.Equals("1") && int.Parse(Dtal1[i].SIYO) == 0)
                        {
                            ran = 1;
                        }
                        else
                        {
                            ran = int.Parse(Dtal1[i].SURYO) * int.Parse(Dtal1[i].SIYO);
                        }
                    }
                    if(int.Parse(Dtal1[i].SURYO)!=0){
                        work=int.Parse(Dtal1[i].SURYO).ToString("###");
                    }else{
                        work="   ";
                    }
                    
                    if (ran != 0)
                    {
                        // Unlike the print layout, the numbers here are not padded, and right
                        // alignment comes from drawFormat.
                        work = work + "(" + ran.ToString("###") + ")";
                    }
                    else
                    {
                        work = work + "     ";
                    }
                    g.DrawString(work, drawFont, new SolidBrush(Color.Black), (iWidth * 5 - iWidth / 2), (my + i * iHeight + iHeight / 2), drawFormat);

                    //金額

                    kin = int.Parse(Dtal1[i].KINGAKU);
                    if (kin != 0)
                    {
                        // The amount is shown with thousands separators and 円. A zero amount shows
                        // 未定 for TKBN 7, 再洗 for TKBN 8, and nothing otherwise.
                        g.DrawString(kin.ToString("#,###,###") + "円", drawFont, new SolidBrush(Color.Black), (iWidth * Yoko), (my + i * iHeight + iHeight / 2), drawFormat);
                    }
                    else
                    {
                        if (Dtal1[i].TKBN.Equals("7"))
                        {
                            g.DrawString("     未定  ", drawFont, new SolidBrush(Color.Black), (iWidth * Yoko), (my + i * iHeight + iHeight / 2), drawFormat);
                        }
                        else if (Dtal1[i].TKBN.Equals("8"))
                        {
                            g.DrawString("     再洗  ", drawFont, new SolidBrush(Color.Black), (iWidth * Yoko), (my + i * iHeight + iHeight / 2), drawFormat);
                        }
                    }

                    //枠線

                    g.DrawRectangle(new Pen(Color.Black), 0, (i * iHeight), iWidth * Yoko, iHeight);
                }
            }
        }

        /// <summary>
        /// Recomputes the cell size from the panel. Integer division drops the remainder, so a
        /// height of 228 over 7 rows gives 32, leaving 4 pixels unused at the bottom.
        /// </summary>
        private void plFill_Resize(object sender, System.EventArgs e)
        {
            windowWidth = plFill.Width;
            windowHeight = plFill.Height;
            this.iWidth = this.windowWidth / Yoko;
            this.iHeight = this.windowHeight / Tate;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees the arrow keys before any control: Left goes back a
        /// page and Right goes forward, through the same handlers as the buttons.
        /// </summary>
        private void frmMeisai_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                this.buttonUp_Click(sender, e);
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                this.buttonDw_Click(sender, e);
            }
        }

        /// <summary>
        /// Sets ProgID on every close, whether it comes from the back button, the menu or the
        /// window itself.
        /// </summary>
        private void frmMeisai_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ProgID = "Menu4";
        }

        private void frmMeisai_Resize(object sender, System.EventArgs e)
        {
            // Chooses 11-point text once the form height reaches 400 (400/80 = 5, which is over 4)
            // and 9-point below that; a height of 320 gives 4 and stays at 9. plFill_Paint reads
            // the new size the next time it runs.
            if ((this.Height / 80) > 4)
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
            int denno;
            // Finds the row under the tap using the cell height set in plFill_Resize: y 70 with
            // 32-pixel rows is row 2.
            int vy = e.Y / iHeight;

            // Only rows that hold a real record react. Their DENNO goes to
            // RePrint.Denpyo.DenpyoPrint together with true, and the list is repainted afterwards.
            if (vy < Tate && vy + (Now_Page - 1) * Tate < Temp_Max)
            {
                denno = int.Parse(Dtal1[vy].DENNO);
                RePrint.Denpyo denpyo = new RePrint.Denpyo();
                denpyo.DenpyoPrint(denno, true);
                denpyo = null;
                plFill.Refresh();
            }
        }
    }
}
