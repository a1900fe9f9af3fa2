/*
 * Totals dtal.txt records into up to 99 numbered slots, writes the non-empty slots as fixed
 * 18-byte rows to temp.txt, and shows that file one page of Tate rows at a time. The data path is
 * DtalSum, then TempMake, then TempCount, and then TempOpen, which loads one page into the disp
 * arrays that plFill_Paint draws. Printing reads all of temp.txt again in PrintJob2, builds
 * print.txt through com.EscP, and passes Path to PrintLib.BlueToothOut. Now_Page, Temp_Max and the
 * disp arrays are shared by the paging, paint and print handlers. DtalInit must run before every
 * TempOpen, because TempOpen overwrites only the rows it actually reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace BunsekiList
{
	/// <summary>
	/// BunsekiList の概要の説明です。
	/// </summary>
	public class BunsekiList
	{
		/// <summary>
		/// BunsekiList holds no state and its constructor does nothing; all behaviour is in
		/// frmBunsekiList.
		/// </summary>
		public BunsekiList()
		{
		}
	}

    /// <summary>
    /// frmBunsekiList の概要の説明です。
    /// </summary>
    public class frmBunsekiList : System.Windows.Forms.Form
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonDw;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        /// <summary>
        /// Public so that code holding the form can read it after the form closes; it is assigned
        /// only in frmBunsekiList_Closing.
        /// </summary>
        public String	ProgID;					// 区分ここから使用する時の変数名
        /// <summary>
        /// Holds the Graphics of the paint in progress; it is reassigned at the start of each
        /// plFill_Paint.
        /// </summary>
        private System.Drawing.Graphics g;		// 表示領域のグラッフィックオブジェクトの作成

        /// <summary>
        /// Copied from plFill's size in plFill_Resize; these values are used only to derive iWidth
        /// and iHeight.
        /// </summary>
        private int		windowWidth;			// パネルの大きさ
        private int		windowHeight;

        /// <summary>
        /// Cell size in pixels, set by integer division in plFill_Resize. For example, a 240x228
        /// panel gives iWidth 40 and iHeight 32. A drawn row spans iWidth*Yoko pixels across.
        /// </summary>
        private int		iWidth;					// 表示1枠の大きさ
        private int		iHeight;
        /// <summary>
        /// Font size used by plFill_Paint; frmBunsekiList_Resize switches it between 9 and 11.
        /// </summary>
        private int		iFont = 9;

        /// <summary>
        /// Yoko sets the row width in cells. Tate is the number of rows per page, and it also sizes
        /// the disp arrays and the paging arithmetic.
        /// </summary>
        private int		Yoko = 6;				// 枠数（横）
        private int		Tate = 7;               // 枠数（縦）

        /// <summary>
        /// Pixel offset of text inside a cell.
        /// </summary>
        private int		mx = 2;					// 文字列表示位置
        private int		my = 2;

        private String	Path;					// パス
        private String	TantoName;				// 担当者
        /// <summary>
        /// 1-based page number; init moves it to the last page.
        /// </summary>
        private int		Now_Page = 1;			// Page初期値
        /// <summary>
        /// Row count of temp.txt, derived from the file length by TempCount.
        /// </summary>
        private int		Temp_Max;				// 行数

        /// <summary>
        /// Indexed directly by the numeric code 1..99; index 0 is never initialised or read.
        /// </summary>
        private String[]	Bunseki;			// 分類
        private int[]		Suryo;				// 数量
        private int[]		Kingaku;			// 金額

        /// <summary>
        /// One page of rows, indexed 0..Tate-1; PrintJob2 also uses row 0 of these arrays.
        /// </summary>
        private String[]	dispBunseki;		// 分類
        private String[]	dispName;			// 分類名
        private int[]		dispSuryo;			// 数量
        private int[]		dispKingaku;		// 金額

        /// <summary>
        /// Starts from MyLib.TodayGet and is replaced by the date field of every dtal.txt record
        /// read. PrintJob2 needs at least eight characters here.
        /// </summary>
        String Today;								// 営業日

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only when disposing is true.
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary> 
        /// 設計ビュー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonDw = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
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
            // plFill
            // 
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 228);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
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
            this.menuItem2.Text = "印刷";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // frmBunsekiList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmBunsekiList";
            this.Text = "商品分析表";
            this.Resize += new System.EventHandler(this.frmBunsekiList_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBunsekiList_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBunsekiList_KeyDown);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmBunsekiList()
        {
            InitializeComponent();					// Windows フォーム デザイナ サポートに必要です。
            // All file loading happens here, before the form is shown; read errors appear as
            // message boxes, and the form still opens.
            init();
        }

        /// <summary>
        /// 起動処理
        /// </summary>
        public void init()
        {
            // Path must be known before any file work, because every file name is built from it.
            // TantoName is read only after NowTantoRead(Path) has run.
            com.IniLib	lib = new com.IniLib();		// IniLibより

            Path = lib.GetPath();
            lib.NowTantoRead(Path);
            TantoName = lib.TantoName;
            lib = null;

            // This is only a default; DtalSum overwrites it when dtal.txt has records.
            Today = com.MyLib.TodayGet();

            // 100 slots let a code from 1 to 99 serve directly as the index.
            Bunseki = new String[100];
            Suryo = new int[100];
            Kingaku = new int[100];

            dispBunseki = new String[Tate];
            dispName = new String[Tate];
            dispSuryo = new int[Tate];
            dispKingaku = new int[Tate];

            // The order matters. DtalSum fills the totals, TempMake writes them to temp.txt,
            // TempCount measures that file, and DtalInit clears the page before TempOpen.
            DtalSum();								// 売上積算
            TempMake();
            Temp_Max = TempCount();					// 表示用のファイルの行計算
            DtalInit();
            if (Temp_Max > 0)
            {
                // Ceiling division gives the last page. For example, Temp_Max 15 and Tate 7 give
                // (15+6)/7 = 3, so the view opens on page 3, which holds only the 15th row.
                Now_Page = (Temp_Max + (Tate - 1)) / Tate;
                TempOpen(Now_Page);
            }
        }

        /// <summary>
        /// display領域の初期化
        /// </summary>
        public void DtalInit()
        {
            // "00" is needed because plFill_Paint passes dispBunseki to int.Parse, and 0
            // suppresses the code label.
            for (int i = 0; i < Tate; i++)
            {
                dispBunseki[i] = "00";
                dispName[i] = "";
                dispSuryo[i] = 0;
                dispKingaku[i] = 0;
            }
        }

        /// <summary>
        /// tempファイルの行数計算
        /// </summary>
        public int TempCount()
        {
            System.IO.FileInfo Fp;

            // Each row is 18 bytes: 16 characters plus CR LF, as TempMake writes them. For
            // example, a 90-byte file gives 5 rows, and a partial trailing row is not counted.
            Fp = new System.IO.FileInfo(Path + "/temp.txt");
            if (Fp.Exists)
            {
                return (int)(Fp.Length / 18);
            }
            return 0;
        }

        /// <summary>
        /// tempファイルオープン
        /// 表示、印刷で使うバッファが入っているファイル、内容はコードと個数と金額
        /// </summary>
        /// <param name="Page">表示する頁(Ｔate個横１並びの分)</param>
        public void TempOpen(int Page)
        {
            System.IO.FileStream tbunrui;			// ファイルストリーム
            System.IO.FileStream tempfile;			// ファイルストリーム
            // BunruiLen+2 is the stride of one bunrui.txt record.
            byte[] buffb = new byte[com.MyLib.BunruiLen + 2];
            byte[] buffc = new byte[18];
            int ibunrui;							// ファイル読み込んだ変数
            string sbunrui;							// ファイル読み込んだ変数
            int rec = 0;
            try
            {

                tbunrui = new System.IO.FileStream(Path + "/bunrui.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                tempfile = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                // Skips the rows of earlier pages. For example, page 2 with Tate 7 starts at byte
                // 126, the 8th row.
                tempfile.Seek((Page - 1) * Tate * 18, System.IO.SeekOrigin.Begin);
                // The loop ends at end of file or after Tate rows, whichever comes first.
                while (tempfile.Read(buffc, 0, 18) != 0)
                {
                    // Row layout: bytes 0-1 hold the code, 2-7 the six-character Suryo, 8-15 the
                    // eight-character Kingaku, and 16-17 the line end.
                    dispBunseki[rec] = System.Text.Encoding.UTF8.GetString(buffc, 0, 2);
                    dispSuryo[rec] = Int32.Parse(System.Text.Encoding.UTF8.GetString(buffc, 2, 6));
                    dispKingaku[rec] = Int32.Parse(System.Text.Encoding.UTF8.GetString(buffc, 8, 8));
                    ibunrui = int.Parse(System.Text.Encoding.UTF8.GetString(buffc, 0, 2));
                    // Code N reads record N of bunrui.txt at offset (N-1)*(BunruiLen+2). Code 0
                    // keeps the empty name set by DtalInit.
                    if (ibunrui > 0)
                    {
                        tbunrui.Seek((ibunrui - 1) * (com.MyLib.BunruiLen + 2), System.IO.SeekOrigin.Begin);
                        if (tbunrui.Read(buffb, 0, com.MyLib.BunruiLen + 2) != 0)
                        {
                            // The name is bytes 2..25 of the record, with spaces trimmed.
                            sbunrui = System.Text.Encoding.UTF8.GetString(buffb, 2, 24).Trim();
                            dispName[rec] = sbunrui;
                        }
                    }
                    rec++;
                    if (rec >= Tate)
                    {
                        break;
                    }
                }
                tbunrui.Close();
                tempfile.Close();
            }
            catch (Exception e)
            {
                // Rows read before the error stay in the disp arrays and are still painted.
                MessageBox.Show(e.Message, "エラー[TempOpen]");
            }
        }

        /// <summary>
        /// Dtalより売上集計
        /// </summary>
        public void DtalSum()
        {
            String ukeji;

            // Index 0 is skipped, matching TempMake, which also starts at 1.
            for (int i = 1; i < 100; i++)					// 変数初期化
            {
                Bunseki[i] = "00";
                Suryo[i] = 0;
                Kingaku[i] = 0;
            }
            System.IO.FileInfo Fp;							// ファイル情報
            Fp = new System.IO.FileInfo(Path + "/dtal.txt");
            // Without dtal.txt every slot stays "00", and TempMake then writes an empty temp.txt.
            if (Fp.Exists)
            {												//	ファイルあり時
                System.IO.FileStream f1;					// ファイルストリーム
                byte[] buff = new byte[com.MyLib.DtalLen + 2];
                int nnumC;
                String sdateC;
                String sTran;

                try
                {
                    f1 = new System.IO.FileStream(Path + "/dtal.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);	// ファイルオープン
                    f1.Seek(0, System.IO.SeekOrigin.Begin);

                    // Each record is DtalLen+2 bytes long, read one whole record per pass.
                    while (f1.Read(buff, 0, com.MyLib.DtalLen + 2) != 0)
                    {
                        // The code at bytes 36-37 is both the array index and the stored label.
                        // For example, "07" gives index 7 and Bunseki[7] = "07".
                        nnumC = int.Parse(System.Text.Encoding.UTF8.GetString(buff, 36, 2));
                        ukeji = System.Text.Encoding.UTF8.GetString(buff, 17, 6);
                        // Deleted lines, whose UKEJI time is all asterisks, are never totalled.
                        if (ukeji.Equals("******"))
                        {
                            // 何もしない
                        }
                        else
                        {
                            // Only records whose byte 35 is 1, 2 or 3 are totalled.
                            sTran = System.Text.Encoding.UTF8.GetString(buff, 35, 1);
                            if (sTran.Equals("1") || sTran.Equals("2") || sTran.Equals("3"))
                            {
                                if (nnumC != 0)									// 分類も入っていたら
                                {
                                    // 売上を表示用配列に代入する
                                    Bunseki[nnumC] = System.Text.Encoding.UTF8.GetString(buff, 36, 2);
                                    // Suryo comes from bytes 44-48 and Kingaku from bytes 49-55,
                                    // summed per code. For example, two code-07 records with Suryo
                                    // "00002" and "00003" give Suryo[7] = 5.
                                    Suryo[nnumC] = Suryo[nnumC] + int.Parse(System.Text.Encoding.UTF8.GetString(buff, 44, 5));
                                    Kingaku[nnumC] = Kingaku[nnumC] + int.Parse(System.Text.Encoding.UTF8.GetString(buff, 49, 7));
                                }
                            }
                        }
                        // This runs for every record, skipped ones included, so Today ends up as
                        // bytes 9-16 of the last record.
                        sdateC = System.Text.Encoding.UTF8.GetString(buff, 9, 8);		// 営業日
                        Today = sdateC;					// 日付更新
                    }
                    f1.Close();
                }
                catch (Exception e)
                {
                    // A parse error stops the scan, and the totals gathered so far are kept.
                    MessageBox.Show(e.Message, "エラー[DtalSum]");
                }
            }
        }

        /// <summary>
        /// 配列の値をファイル（tempfile）に保存する
        /// </summary>
        public void TempMake()
        {
            try
            {
                int al, i;
                System.Text.StringBuilder b = new System.Text.StringBuilder("");
                byte[] buffb = new byte[18];
                System.IO.FileStream tempfile;			// ファイルストリーム
                // FileMode.Create truncates any earlier temp.txt, so each init rebuilds it from
                // scratch, with codes in ascending order.
                tempfile = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);	// ファイルオープン
                for (i = 1; i < 100; i++)
                {
                    // A code seen in DtalSum is written even if its totals add up to zero.
                    if (!Bunseki[i].Equals("00"))				// バッファが定義されている場合
                    {
                        // Clears the builder so that each row starts empty.
                        al = b.Length;
                        b.Remove(0, al);
                        b.Append(Bunseki[i]);
                        // A negative value gets one digit fewer, so the sign keeps the width
                        // fixed. For example, -12 becomes "-00012" and 12 becomes "000012", both
                        // six characters. Suryo must fit in 6 characters and Kingaku in 8, because
                        // every reader steps through the file 18 bytes at a time.
                        if (Suryo[i] < 0)
                        {
                            b.Append(Suryo[i].ToString("00000"));
                        }
                        else
                        {
                            b.Append(Suryo[i].ToString("000000"));
                        }
                        if (Kingaku[i] < 0)
                        {
                            b.Append(Kingaku[i].ToString("0000000"));
                        }
                        else
                        {
                            b.Append(Kingaku[i].ToString("00000000"));
                        }
                        // 16 characters plus CR LF make the 18-byte row that TempCount and the
                        // readers expect.
                        buffb = System.Text.Encoding.UTF8.GetBytes(b.ToString());
                        tempfile.Write(buffb, 0, buffb.Length);
                        tempfile.WriteByte(0x0D);
                        tempfile.WriteByte(0x0A);
                    }
                }
                tempfile.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "エラー[TempMake]");
            }
        }

        /// <summary>
        /// 印刷用のファイルを作成する
        /// </summary>
        public void PrintJob2()
        {
            int al;
            string sbunrui;									// 読み込んだ分類名
            string padded;
            int ibunrui;									// 表示用の中変数
            int ibn_code = 0;                               // 分類か
            int i_suryo = 0;                                // 数量
            int i_kingaku = 0;                              // 金額
            // esp gets Path before any output.
            com.EscP esp = new com.EscP();
            esp.Path = Path;

            System.IO.FileStream fileBrui = null;
            System.IO.FileStream fileTemp = null;
            System.IO.BinaryWriter file = null;

            try
            {
                byte[] bufbr = new byte[com.MyLib.BunruiLen + 2];
                byte[] buftmp = new byte[18];

                // Both inputs are opened before print.txt is created, so a missing input file
                // leaves any existing print.txt untouched.
                fileBrui = new System.IO.FileStream(Path + "/bunrui.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fileTemp = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                // The builder is reused for every text piece and cleared with Remove(0, Length)
                // before each one.
                System.Text.StringBuilder b = new System.Text.StringBuilder(72);

                // BinaryWriter.Write(byte) writes single raw bytes, which is how the control bytes
                // below reach the file.
                file = new System.IO.BinaryWriter(
                        System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);

                esp.EscpMode(file);
                esp.EscpInitial(file);									// 初期化
                esp.EscpAnkPitch(file, 0);								// ANKピッチ
                esp.EscpKanjiPitch(file, 0, 0);							// 漢字24X24（縦横）
                esp.EscpKanjiMode(file);									// 漢字拡張ﾓｰﾄﾞ
                // Only the title sits between Escp4TimesSet(file, 1) and Escp4TimesSet(file, 0).
                esp.Escp4TimesSet(file, 1);								// 2倍角上下左右ﾁｪｯｸ
                al = b.Length;
                b.Remove(0, al);
                b.Append("　商品分析表");
                esp.UTF8ToSJIS(file, b.ToString()); //エスケープ出力
                esp.Escp4TimesSet(file, 0);								// 2倍角上下左右ﾁｪｯｸ
                esp.EscpKanjiOff(file);
                file.Write((byte)0x0A);
                esp.EscpFont(file, 0);

                esp.EscpKanjiMode(file);									// 漢字拡張ﾓｰﾄﾞ
                al = b.Length;
                b.Remove(0, al);
                // Today is read as four digits, then two, then two, with 年, 月 and 日 placed between
                // them.
                b.Append(Today.Substring(0, 4) + "年" + Today.Substring(4, 2) + "月" + Today.Substring(6, 2) + "日");
                b.Append("  担当：" + TantoName.Trim());
                esp.UTF8ToSJIS(file, b.ToString()); //エスケープ出力
                esp.EscpKanjiOff(file);
                file.Write((byte)0x0A);
                al = b.Length;
                b.Remove(0, al);
                b.Append("--------------------------------");
                esp.UTF8ToSJIS(file, b.ToString()); //エスケープ出力
                file.Write((byte)0x0A);

                // Unlike TempOpen, this reads every row of temp.txt, not just the current page.
                fileTemp.Seek(0, System.IO.SeekOrigin.Begin);
                while (fileTemp.Read(buftmp, 0, 18) != 0)
                {
                    dispBunseki[0] = System.Text.Encoding.UTF8.GetString(buftmp, 0, 2);		// 分類
                    dispSuryo[0] = Int32.Parse(System.Text.Encoding.UTF8.GetString(buftmp, 2, 6));	// 数量
                    dispKingaku[0] = Int32.Parse(System.Text.Encoding.UTF8.GetString(buftmp, 8, 8));	// 金額
                    ibunrui = int.Parse(System.Text.Encoding.UTF8.GetString(buftmp, 0, 2));
                    if (ibunrui > 0)
                    {
                        fileBrui.Seek((ibunrui - 1) * (com.MyLib.BunruiLen + 2), System.IO.SeekOrigin.Begin);
                        if (fileBrui.Read(bufbr, 0, com.MyLib.BunruiLen + 2) != 0)
                        {
                            sbunrui = System.Text.Encoding.UTF8.GetString(bufbr, 2, 24).Trim();
                            dispName[0] = sbunrui;
                        }
                    }

                    esp.EscpHoriPos(file);
                    file.Write((byte)0x15);
                    file.Write((byte)0);
                    al = b.Length;
                    b.Remove(0, al);
                    // The code is reformatted without leading zeros, so "07" prints as "[7]" while
                    // the screen shows "[07]". Code 0 prints a single space instead.
                    ibn_code = int.Parse(dispBunseki[0]);
                    if (ibn_code != 0)
                    {
                        b.Append("[" + ibn_code.ToString("###") + "]");
                    }
                    else
                    {
                        b.Append(" ");
                    }
                    b.Append("  ");
                    esp.UTF8ToSJIS(file, b.ToString());
                    al = b.Length;
                    b.Remove(0, al);
                    b.Append(dispName[0].Trim());
                    esp.EscpKanjiMode(file);
                    esp.UTF8ToSJIS(file, b.ToString());
                    esp.EscpKanjiOff(file);
                    file.Write((byte)0x0A);

                    esp.EscpHoriPos(file);
                    file.Write((byte)0x10);
                    file.Write((byte)0);
                    al = b.Length;
                    b.Remove(0, al);
                    i_suryo = dispSuryo[0];
                    if (i_suryo != 0)
                    {
                        // Right-aligns the count in five characters. For example, 42 gives al 2,
                        // the eight-character string "      42" loses its first 3 characters to "
                        // 42", and then 品 is appended.
                        al = i_suryo.ToString("######").Length;
                        padded = "      " + i_suryo.ToString("######");
                        padded = padded.Substring(al + 1);
                        b.Append(padded + "品");
                    }
                    else
                    {
                        // A zero count is replaced by eight spaces.
                        b.Append("        ");
                    }
                    i_kingaku = dispKingaku[0];
                    // A zero amount adds nothing to the totals line.
                    if (i_kingaku != 0)
                    {
                        al = i_kingaku.ToString("#,###,###").Length;
                        padded = "         " + i_kingaku.ToString("#,###,###");
                        // Right-aligns the amount in a field at least 8 characters wide. For example,
                        // "12,345" (al 6) gives 15 characters, and Substring(7) leaves "  12,345"; a
                        // longer amount such as "1,234,567" is kept whole.
                        padded = padded.Substring(Math.Min(al + 1, 9));
                        b.Append(padded);
                    }
                    // A tab byte comes before the totals text on each row.
                    file.Write((byte)0x09);
                    esp.EscpKanjiMode(file);
                    esp.UTF8ToSJIS(file, b.ToString());
                    esp.EscpKanjiOff(file);
                    file.Write((byte)0x0A);
                }
                // The footer is a rule line, four line feeds and a form-feed byte (0x0C).
                esp.EscpFont(file, 0);
                al = b.Length;
                b.Remove(0, al);
                b.Append("--------------------------------");
                esp.UTF8ToSJIS(file, b.ToString()); //エスケープ出力
                file.Write((byte)0x0A);
                file.Write((byte)0x0A);
                file.Write((byte)0x0A);
                file.Write((byte)0x0A);
                file.Write((byte)0x0C);
                file.Close();
                fileBrui.Close();
                fileTemp.Close();
            }
            catch (Exception e)
            {
                // Each close has its own try, so a failure closing one stream does not skip the
                // others.
                try
                {
                    if (file != null)
                    {
                        file.Close();
                    }
                }
                catch { }
                try
                {
                    if (fileBrui != null)
                    {
                        fileBrui.Close();
                    }
                }
                catch { }
                try
                {
                    if (fileTemp != null)
                    {
                        fileTemp.Close();
                    }
                }
                catch { }
                MessageBox.Show(e.Message, "エラー[PrintJob2]");
            }
            esp = null;
        }

        /// <summary>
        /// 終了ボタン
        /// </summary>
        private void buttonCan_Click(object sender, System.EventArgs e)
        {
            // Disabling the panel ignores further clicks while the form closes; Close raises
            // Closing, which sets ProgID.
            plBottom.Enabled = false;
            this.Close();
        }

        /// <summary>
        /// 印刷ボタン
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // The buttons stay disabled through the dialog and any printing, and are enabled again
            // whether the answer is Yes or No.
            plBottom.Enabled = false;
            DialogResult result = MessageBox.Show(
                "商品分析表を印刷します。\r\n" +
                "よろしいですか？\u3000\u3000\u3000\u3000",
                "確認",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                // PrintJob2 reports its own errors and returns normally, so BlueToothOut below
                // runs either way.
                PrintJob2();				// テキストファイル作成
                // PrintJob2 uses row 0 as scratch, so the page is shown again.
                DtalInit();
                // The same guard as in init: with an empty temp.txt there is no page to load.
                if (Temp_Max > 0) TempOpen(Now_Page);
                this.plFill.Refresh();
                com.PrintLib lib = new com.PrintLib();
                lib.BlueToothOut(Path);
                lib = null;
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// 前頁ボタン
        /// </summary>
        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            plBottom.Enabled = false;
            // Page 1 is the lower bound.
            if (Now_Page > 1)
            {
                Now_Page--;
                // DtalInit clears the previous page, because TempOpen overwrites only the rows it
                // reads.
                DtalInit();
                TempOpen(Now_Page);
                this.plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// 次頁ボタン
        /// </summary>
        private void buttonDw_Click(object sender, System.EventArgs e)
        {
            plBottom.Enabled = false;
            // Uses the same ceiling division as init. For example, Temp_Max 14 and Tate 7 give 2
            // pages, and Temp_Max 0 gives 0, so the view never pages.
            if (Now_Page < (Temp_Max + (Tate - 1)) / Tate)
            {
                Now_Page++;
                DtalInit();
                TempOpen(Now_Page);
                this.plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// パネルエリア内に文字・図形等の表示
        /// </summary>
        private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            string		name;
            int			i, ibunrui;
            int			kingaku;
            int			suryo;

            g = e.Graphics;								// 表示領域のグラッフィックオブジェクトの作成
            g.Clear(System.Drawing.Color.White);		// 背景の色は白
            // A new font is built on each paint, so iFont changes take effect on the next paint.
            System.Drawing.Font font = new Font("Tahoma", (float)iFont, FontStyle.Bold);	// フォント
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();				// フォーマット			
            // With Far alignment, the x passed to DrawString is the right edge. With iWidth 40,
            // counts end at x 180 and amounts end at x 240.
            sf.Alignment = StringAlignment.Far;
            for (i = 0; i < Tate; i++)
            {
                // Only rows that exist are drawn. For example, with Temp_Max 15 on page 3, i 0
                // maps to row 14 and is drawn, while i 1 maps to 15 and is not.
                if (i + (Now_Page - 1) * Tate < Temp_Max)
                {
                    // 四角い枠を書く
                    g.FillRectangle(
                        new SolidBrush(Color.White),
                        0, i * iHeight, iWidth * Yoko, iHeight);
                    // 勘定名
                    ibunrui = int.Parse(dispBunseki[i].Trim());
                    // The label shows the raw two characters, such as "[07]". The name starts one
                    // cell in, at x = iWidth.
                    if (ibunrui != 0)
                    {
                        g.DrawString("[" + dispBunseki[i] + "]", font,new SolidBrush(Color.Black),
                            mx, my + i * iHeight);
                    }
                    name = dispName[i];
                    g.DrawString(
                        name,
                        font,
                        new SolidBrush(Color.Black),
                        iWidth,
                        my + i * iHeight);
                    // 個数欄
                    suryo = dispSuryo[i];
                    // Count and amount are drawn on the lower half of the cell, at iHeight/2, and
                    // only when nonzero.
                    if (suryo != 0)
                    {
                        g.DrawString(
                            suryo.ToString("######") + "品",
                            font,
                            new SolidBrush(Color.Black),
                            iWidth * 5 - iWidth / 2,
                            my + i * iHeight + iHeight / 2, sf);
                    }
                    // 金額
                    kingaku = dispKingaku[i];
                    if (kingaku != 0)
                    {
                        g.DrawString(
                            kingaku.ToString("#,###,###") + "円",
                            font,
                            new SolidBrush(Color.Black),
                            iWidth * Yoko,
                            my + i * iHeight + iHeight / 2, sf);
                    }
                    // 枠線
                    g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, i * iHeight, iWidth * Yoko, iHeight);
                }
            }
        }

        /// <summary>
        /// パネル幅取得
        /// </summary>
        private void plFill_Resize(object sender, System.EventArgs e)
        {
            // Integer division drops the remainder. For example, 228/7 gives an iHeight of 32,
            // leaving 4 pixels unused.
            windowWidth = plFill.Width;
            windowHeight = plFill.Height;

            iWidth = windowWidth / Yoko;
            iHeight = windowHeight / Tate;
        }

        /// <summary>
        /// キー入力
        /// </summary>
        private void frmBunsekiList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Works because the designer sets KeyPreview, so the form sees keys before its
            // controls. Left pages back and Right pages forward.
            if (e.KeyCode == Keys.Left)				// ← 矢印キー
            {
                buttonUp_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right)				// → 矢印キー
            {
                buttonDw_Click(sender, e);
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void frmBunsekiList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing fires however the form is closed, so ProgID is set on every close path.
            this.ProgID = "Menu3";			// 章の画面に戻るための識別字
        }

        private void frmBunsekiList_Resize(object sender, System.EventArgs e)
        {
            // Height/80 > 4 holds from a height of 400 upward, which selects the size-11 font; the
            // new size is used at the next paint.
            if (this.Height / 80 > 4)
            {
                iFont = 11;
            }
            else
            {
                iFont = 9;
            }
        }
    }
}
