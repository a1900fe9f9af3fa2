/*
 * Shows the slip records of head.txt in pages of Tate rows and prints a totals list as an ESC/P
 * byte file. init finds the data folder, reads the operator name, counts the slips and opens on
 * the last page. HeadRead fills the shared Head1 rows for one page, looking up customer names in
 * client.txt by record number, and plFill_Paint draws those rows. The page buttons and the arrow
 * keys change Now_Page, reset Head1 with HeadInit and reload before repainting. Printing reads
 * every slip in head.txt, writes print.txt with per-slip and overall totals, then passes the
 * folder to PrintLib.BlueToothOut.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace GokeiList
{
    /// <summary>
    /// BlueToothでプリンター出力
    /// </summary>
    public partial class frmGokeiList : Form
    {
        // 制御コード
        private const byte LF = 10;
        /// <summary>
        /// LF, HT and FF are the ASCII line feed, horizontal tab and form feed codes. HPOS is the
        /// position PrintJob2 writes after the horizontal position command (ESC $), 0 its high byte.
        /// </summary>
        private const byte HT = 9;
        private const byte FF = 12;
        private const byte HPOS = 21;
        private const string CRLF = "\r\n";

        // 親のメニューID
        public string ProgID = string.Empty;

        //描画Objectの定義
        Graphics g;

        // フォームの大きさ
        int windowWidth;
        int windowHeight;

        // マス目の大きさ
        int iWidth;
        /// <summary>
        /// iWidth and iHeight are one cell's size in pixels, set by plFill_Resize from the panel
        /// size divided by Yoko and Tate; iFont is the point size the paint fonts use.
        /// </summary>
        int iHeight;
        int iFont = 9;

        // ファイルパス
        string Path;

        // 担当者
        string TantoName;

        // 表示列数
        int Yoko = 6;
        /// <summary>
        /// Tate is both the number of slips per page and the length of Head1; Yoko is how many cell
        /// widths a row spans.
        /// </summary>
        int Tate = 7;
        /// <summary>
        /// mx and my are the pixel offsets of the text inside each drawn row.
        /// </summary>
        int mx = 2;
        int my = 2;

        // 現在表示しているページ（1始まり）
        int Now_Page = 1;

        // 最大伝票数
        int Head_Max;

        // 表示行の伝票
        com.Head[] Head1;

        // 今日の日付
        string Today;

        public frmGokeiList() {
            InitializeComponent();
            // Loads the page data in the constructor, so the first paint already has rows to draw.
            init();
        }

        /// <summary>
        /// Order matters: Path must be known before the operator name and the slip count are read,
        /// and Head1 must exist before HeadInit and HeadRead write into it.
        /// </summary>
        public void init()
        {
            // 共通クラスの共用
            com.IniLib iLib = new com.IniLib();

            // iniファイルの場所を取得
            Path = iLib.GetPath();

            // 元の担当者を保持しておく
            iLib.NowTantoRead(Path);
            // NowTantoRead(Path) fills TantoName, which is kept only for the printed header.
            TantoName = iLib.TantoName;

            iLib = null;

            // 今日のＹＹＹＹＭＭＤＤを取得
            Today = com.MyLib.TodayGet();

            // 表示行数
            Head1 = new com.Head[Tate];
            // Each row gets its own Head object; HeadInit and HeadRead later overwrite its fields
            // in place.
            for (int i = 0; i < Tate; i++) {
                Head1[i] = new com.Head();
            }

            // FileLib.csインスタンスを生成
            com.FileLib lib = new com.FileLib();
            // 最大伝票数
            Head_Max = lib.HeadCount(Path);
            lib = null;

            // Rows are reset first, so a partly filled last page keeps zero values in its unused
            // rows.
            HeadInit();
            if (Head_Max > 0) {
                // Ceiling division gives the last page, e.g. Head_Max 15 and Tate 7 give (15 + 6)
                // / 7 = 3. With no slips Now_Page stays 1 and nothing is read.
                Now_Page = (Head_Max + (Tate - 1)) / Tate;
                HeadRead(Now_Page);
            }
        } // init

        /// <summary>
        /// Zero-digit strings let the int.Parse calls in plFill_Paint succeed on rows that no
        /// record filled; KNAME is blank so rows without a customer draw no name.
        /// </summary>
        public void HeadInit() {
            //Head1初期化
            for (int i = 0; i < Tate; i++) {
                Head1[i].DENNO = "0000000";
                Head1[i].UKEBI = "00000000";
                Head1[i].UKEJI = "000000";
                Head1[i].KBAN = "0000";
                Head1[i].TENSU = "0000";
                Head1[i].KINGAKU = "0000000";
                Head1[i].SHOHIZEI = "00000";
                Head1[i].RITU = "000";
                Head1[i].WARIBIKI = "0000000";
                Head1[i].NEBIKI = "0000000";
                Head1[i].AZUKARI = "0000000";
                Head1[i].NYUKIN = "0000000";
                Head1[i].KNAME = "";
            }
        } // HeadInit

        /// <summary>
        /// 伝票ファイル読込み
        /// </summary>
        /// <param name="Page"></param>
        public void HeadRead(int Page) {
            // Reads up to Tate records of one page into Head1[0..Tate-1], in file order. Callers
            // run HeadInit first, because rows past the end of the file are left untouched.
            try {
                byte[] b = new byte[com.MyLib.HeadLen + 2];
                byte[] bc = new byte[com.MyLib.ClientLen + 2];
                int j = 0;
                int iKban;

                // ファイルストリーム 
                FileStream fs = new FileStream(Path + "/head.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                FileStream fc = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.Read, FileShare.Read);

                // Each record is HeadLen bytes plus two more, so page 3 with Tate 7 starts after
                // 14 whole records.
                fs.Seek((Page - 1) * Tate * (com.MyLib.HeadLen + 2), SeekOrigin.Begin);
                // The loop ends at end of file or, through the break below, after Tate rows.
                while (fs.Read(b, 0, com.MyLib.HeadLen + 2) != 0) {
                    //-- 今日の年月日取得
                    Today = Encoding.UTF8.GetString(b, 7, 8);

                    // Fields sit at fixed byte offsets: DENNO is bytes 0–6, UKEBI 7–14, UKEJI
                    // 15–20, KBAN 21–24, and so on up to NYUKIN at bytes 65–71.
                    Head1[j].DENNO = Encoding.UTF8.GetString(b, 0, 7);
                    Head1[j].UKEBI = Encoding.UTF8.GetString(b, 7, 8);
                    Head1[j].UKEJI = Encoding.UTF8.GetString(b, 15, 6);
                    Head1[j].KBAN = Encoding.UTF8.GetString(b, 21, 4);
                    Head1[j].TENSU = Encoding.UTF8.GetString(b, 25, 4);
                    Head1[j].KINGAKU = Encoding.UTF8.GetString(b, 29, 7);
                    Head1[j].SHOHIZEI = Encoding.UTF8.GetString(b, 36, 5);
                    Head1[j].RITU = Encoding.UTF8.GetString(b, 41, 3);
                    Head1[j].WARIBIKI = Encoding.UTF8.GetString(b, 44, 7);
                    Head1[j].NEBIKI = Encoding.UTF8.GetString(b, 51, 7);
                    Head1[j].AZUKARI = Encoding.UTF8.GetString(b, 58, 7);
                    Head1[j].NYUKIN = Encoding.UTF8.GetString(b, 65, 7);

                    // client.txtを読込んで顧客名称を取得
                    iKban = int.Parse(Head1[j].KBAN);
                    // KBAN is a 1-based record number in client.txt; 0 skips the lookup and KNAME
                    // keeps the blank HeadInit gave it.
                    if (iKban > 0) {
                        // For example, KBAN 0003 seeks past two client records of ClientLen + 2
                        // bytes each.
                        fc.Seek((iKban - 1) * (com.MyLib.ClientLen + 2), SeekOrigin.Begin);
                        if (fc.Read(bc, 0, com.MyLib.ClientLen + 2) != 0) {
                            // The name is the 45 bytes that start at byte 4 of the client record.
                            Head1[j].KNAME = Encoding.UTF8.GetString(bc, 4, 45);
                        }
                    }
                    j = j + 1;
                    if (j >= Tate) {
                        break;
                        // Exit While
                    }
                }
                fs.Close();
                fc.Close();
            } catch (Exception ex) {
                // A missing file or a KBAN that int.Parse rejects ends the read here; rows filled
                // before the failure stay in Head1.
                _ = MessageBox.Show(ex.Message, "エラー[HeadRead]");
            }
        }

        /// <summary>
        /// Writes print.txt for the whole file, not just the shown page. The output has a
        /// double-size title, a date and operator line, two lines per slip, then sales and payment
        /// totals. Head1[0] is overwritten, so callers must reload the page afterward.
        /// </summary>
        public void PrintJob2() {
            int i;
            string sTmp;
            int iDenno = 0, iNyukin, iWaribiki = 0, iNebiki = 0, iKin = 0, iShz = 0;
            int iKban;
            int uriage = 0;
            int nyukin = 0;
            com.EscP Esc = new com.EscP();

            System.IO.BinaryWriter bw = null;

            // ファイルストリーム HEAD
            System.IO.FileStream fs = null;
            // ファイルストリーム CLIENT
            System.IO.FileStream fc = null;

            // Esc.Path is set before any Esc call is made.
            Esc.Path = Path;
            try {
                byte[] b = new byte[com.MyLib.HeadLen + 2];
                byte[] c = new byte[com.MyLib.ClientLen + 2];

                fs = new System.IO.FileStream(Path + "/head.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fc = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

                // A single builder is reused for every text piece; each piece clears it with
                // Remove(0, Length) before appending.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(72);

                // プリンター出力用ファイル
                bw = new System.IO.BinaryWriter(System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.GetEncoding("ascii"));

                // ESCP規格 印刷開始
                Esc.EscpMode(bw);           // ESCP規格にセット
                Esc.EscpInitial(bw);        // 初期化
                Esc.EscpAnkPitch(bw, 0);    // 縦2.8mm間隔 0（0.5mm間隔にする時は1）
                Esc.EscpKanjiPitch(bw, 0, 0); // 横1インチ12字（0.4mm間隔4ドット）
                Esc.EscpKanjiMode(bw);      // 漢字モード
                Esc.Escp4TimesSet(bw, 1);   // 4倍角ON

                // 1行目
                i = sb.Length;
                _ = sb.Remove(0, i);
                _ = sb.Append("　合計一覧表");
                // The title is sent while four-times size is on; size and kanji mode are switched
                // back off before the line feed.
                Esc.UTF8ToSJIS(bw, sb.ToString());
                Esc.Escp4TimesSet(bw, 0);   // 4倍角OFF
                Esc.EscpKanjiOff(bw);

                // 行のプリント
                bw.Write(LF);

                // 2行目
                Esc.EscpKanjiMode(bw);
                i = sb.Length;
                _ = sb.Remove(0, i);
                // Today must hold at least 8 characters in YYYYMMDD form, e.g. 20240105 prints as
                // 2024年01月05日.
                _ = sb.Append(Today.Substring(0, 4) + "年" + Today.Substring(4, 2) + "月" + Today.Substring(6, 2) + "日");
                _ = sb.Append("  担当：" + TantoName.Trim());
                Esc.UTF8ToSJIS(bw, sb.ToString());
                Esc.EscpKanjiOff(bw);
                // 行のプリント
                bw.Write(LF);

                i = sb.Length;
                _ = sb.Remove(0, i);
                _ = sb.Append("--------------------------------");
                Esc.UTF8ToSJIS(bw, sb.ToString());
                bw.Write(LF);

                // Printing starts from the first record, whatever page is shown.
                fs.Seek(0, System.IO.SeekOrigin.Begin);

                // Same record layout and offsets as HeadRead.
                while (fs.Read(b, 0, com.MyLib.HeadLen + 2) != 0) {
                    Head1[0].DENNO = Encoding.UTF8.GetString(b, 0, 7);
                    Head1[0].UKEBI = Encoding.UTF8.GetString(b, 7, 8);
                    Head1[0].UKEJI = Encoding.UTF8.GetString(b, 15, 6);
                    Head1[0].KBAN = Encoding.UTF8.GetString(b, 21, 4);
                    Head1[0].TENSU = Encoding.UTF8.GetString(b, 25, 4);
                    Head1[0].KINGAKU = Encoding.UTF8.GetString(b, 29, 7);
                    Head1[0].SHOHIZEI = Encoding.UTF8.GetString(b, 36, 5);
                    Head1[0].RITU = Encoding.UTF8.GetString(b, 41, 3);
                    Head1[0].WARIBIKI = Encoding.UTF8.GetString(b, 44, 7);
                    Head1[0].NEBIKI = Encoding.UTF8.GetString(b, 51, 7);
                    Head1[0].AZUKARI = Encoding.UTF8.GetString(b, 58, 7);
                    Head1[0].NYUKIN = Encoding.UTF8.GetString(b, 65, 7);

                    // client.txtを読込んで顧客名称を取得
                    iKban = int.Parse(Head1[0].KBAN);
                    // Row 0 is reused for every slip, so the name is cleared before the lookup.
                    Head1[0].KNAME = "";
                    if (iKban > 0) {
                        fc.Seek((iKban - 1) * (com.MyLib.ClientLen + 2), SeekOrigin.Begin);
                        if (fc.Read(c, 0, com.MyLib.ClientLen + 2) != 0) {
                            Head1[0].KNAME = Encoding.UTF8.GetString(c, 4, 45);
                        }
                    }

                    //-- 計算
                    iNebiki = int.Parse(Head1[0].NEBIKI.Trim());
                    iWaribiki = int.Parse(Head1[0].WARIBIKI.Trim());
                    iKin = int.Parse(Head1[0].KINGAKU.Trim());
                    iShz = int.Parse(Head1[0].SHOHIZEI.Trim());
                    // Sales per slip is KINGAKU plus SHOHIZEI minus NEBIKI and WARIBIKI, e.g.
                    // 10000 + 800 − 300 − 500 = 10000.
                    iKin = iKin + iShz - iNebiki - iWaribiki;
                    iNyukin = int.Parse(Head1[0].NYUKIN.Trim());
                    // Running totals include every record, including ones whose UKEJI is "******".
                    uriage += iKin;
                    nyukin += iNyukin;

                    Esc.EscpHoriPos(bw);  // ESCP規格横位置設定
                    bw.Write(HPOS);   // 横位置の下位バイト(21)
                    bw.Write((byte)0);    // 横位置の上位バイト（0）
                    // 顧客名取得
                    i = sb.Length;
                    _ = sb.Remove(0, i);
                    sTmp = Head1[0].KNAME;
                    _ = sb.Append(sTmp.Trim());

                    // 漢字入り
                    Esc.EscpKanjiMode(bw);
                    Esc.UTF8ToSJIS(bw, sb.ToString());
                    Esc.EscpKanjiOff(bw);

                    i = sb.Length;
                    _ = sb.Remove(0, i);
                    i = iKin.ToString("#,###,###").Length;
                    // Pads to a fixed 9-character field: a backslash and nine spaces are prefixed
                    // and the first i + 1 characters are dropped. For example, 12345 formats as
                    // "12,345" (i = 6), and the result is two spaces, a backslash, then 12,345.
                    // Zero formats as empty, leaving eight spaces and a backslash. Text over 8
                    // characters loses its leading characters.
                    sTmp = ("         \\" + iKin.ToString("#,###,###")).Substring(i + 1);
                    _ = sb.Append("売" + sTmp);
                    // The tab puts the amount on the same printed line as the name.
                    bw.Write(HT);

                    // 漢字入り
                    Esc.EscpKanjiMode(bw);
                    Esc.UTF8ToSJIS(bw, sb.ToString());
                    Esc.EscpKanjiOff(bw);
                    // 行のプリント
                    bw.Write(LF);

                    Esc.EscpHoriPos(bw);  // ESCP規格横位置設定
                    bw.Write(HPOS);   // 横位置の下位バイト(21)
                    bw.Write((byte)0);    // 横位置の上位バイト（0）
                    i = sb.Length;
                    _ = sb.Remove(0, i);
                    iDenno = int.Parse(Head1[0].DENNO.Trim());
                    // A UKEJI of "******" adds 削 after the number, otherwise two spaces, so both
                    // forms end at the same width before the tab.
                    if (Head1[0].UKEJI.Equals("******")) {
                        // The "#######" format drops leading zeros, e.g. DENNO 0000123 prints as
                        // No.123.
                        _ = sb.Append("No." + iDenno.ToString("#######") + "削");
                    } else {
                        _ = sb.Append("No." + iDenno.ToString("#######") + "  ");
                    }

                    Esc.EscpKanjiMode(bw);
                    Esc.UTF8ToSJIS(bw, sb.ToString());
                    Esc.EscpKanjiOff(bw);

                    i = sb.Length;
                    _ = sb.Remove(0, i);
                    i = iNyukin.ToString("#,###,###").Length;
                    sTmp = ("         \\" + iNyukin.ToString("#,###,###")).Substring(i + 1);
                    _ = sb.Append("入" + sTmp);
                    bw.Write(HT);

                    Esc.EscpKanjiMode(bw);
                    Esc.UTF8ToSJIS(bw, sb.ToString());
                    Esc.EscpKanjiOff(bw);
                    // 行のプリント
                    bw.Write(LF);
                }
                // The footer has a dashed rule, a 合計 label, then the sales total and the payment
                // total on their own tabbed lines.
                i = sb.Length;
                _ = sb.Remove(0, i);
                _ = sb.Append("--------------------------------");
                Esc.UTF8ToSJIS(bw, sb.ToString());
                // 行のプリント
                bw.Write(LF);
                i = sb.Length;
                _ = sb.Remove(0, i);
                _ = sb.Append("合計");
                Esc.EscpKanjiMode(bw);
                Esc.UTF8ToSJIS(bw, sb.ToString());
                Esc.EscpKanjiOff(bw);
                i = sb.Length;
                _ = sb.Remove(0, i);
                // Same 9-character padding as the per-slip amounts.
                i = uriage.ToString("#,###,###").Length;
                sTmp = ("         \\" + uriage.ToString("#,###,###")).Substring(i + 1);
                _ = sb.Append("売" + sTmp);
                bw.Write(HT);
                Esc.EscpKanjiMode(bw);
                Esc.UTF8ToSJIS(bw, sb.ToString());
                Esc.EscpKanjiOff(bw);
                // 行のプリント
                bw.Write(LF);
                i = sb.Length;
                _ = sb.Remove(0, i);
                i = nyukin.ToString("#,###,###").Length;
                sTmp = ("         \\" + nyukin.ToString("#,###,###")).Substring(i + 1);
                _ = sb.Append("入" + sTmp);
                bw.Write(HT);
                Esc.EscpKanjiMode(bw);
                Esc.UTF8ToSJIS(bw, sb.ToString());
                Esc.EscpKanjiOff(bw);
                // 行のプリント
                bw.Write(LF);
                // Blank lines before the form feed feed the paper past the last total.
                bw.Write(LF);
                bw.Write(LF);
                bw.Write(LF);
                bw.Write(FF);      //　ページ排出

                // On success the writer is closed before BlueToothOut is called by buttonOk_Click.
                bw.Close();
                fs.Close();
                fc.Close();
            } catch (Exception ex) {
                // Each Close has its own try, so a failure in one still lets the others run; ?.
                // skips streams that were never opened.
                try {
                    bw?.Close();
                } catch {
                }

                try {
                    fs?.Close();
                } catch {
                }

                try {
                    fc?.Close();
                } catch {
                }

                _ = MessageBox.Show(ex.Message, "エラー[PrintJob2]");
            }
            Esc = null;
        } // PrintJob2


        //#########################################
        //##  ボタン類
        //########################################

        /// <summary>
        /// 戻る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCan_Click(object sender, EventArgs e) {
            // Disabling the panel blocks further taps while the form closes; it is not re-enabled
            // because the form goes away.
            plBottom.Enabled = false;
            Close();
        }

        /// <summary>
        /// 印刷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e) {
            // The bottom panel stays disabled during the dialog and the print, so the print cannot
            // start twice.
            plBottom.Enabled = false;
            DialogResult result = MessageBox.Show("合計一覧表を印刷します。" + CRLF + "よろしいですか？　　　　"
                                       , "確認"
                                       , MessageBoxButtons.YesNo
                                       , MessageBoxIcon.Question
                                       , MessageBoxDefaultButton.Button1
            );
            if (result == DialogResult.Yes) {
                // PrintJob2 catches its own exceptions, so the code after it runs even when
                // printing reported an error.
                PrintJob2();
                // PrintJob2 uses row 0 as scratch, so the page is shown again.
                HeadInit();
                // With no slips there is nothing to reload and the rows keep their reset values.
                if (Head_Max > 0) HeadRead(Now_Page);
                plFill.Refresh();
                com.PrintLib pLib = new com.PrintLib();
                // Called only after PrintJob2 has written print.txt under the same Path.
                pLib.BlueToothOut(Path);
                pLib = null;
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// 前ページ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUp_Click(object sender, EventArgs e) {
            plBottom.Enabled = false;
            // Page 1 is the lower bound; on page 1 nothing is reloaded.
            if (Now_Page > 1) {
                Now_Page -= 1;
                HeadInit();
                HeadRead(Now_Page);
                plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        /// <summary>
        /// 次ページ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDw_Click(object sender, EventArgs e) {
            plBottom.Enabled = false;
            // The upper bound is the same ceiling division as in init; with Head_Max 0 it is 0, so
            // the button does nothing.
            if (Now_Page < ((Head_Max + (Tate - 1)) / Tate)) {
                Now_Page += 1;
                HeadInit();
                HeadRead(Now_Page);
                plFill.Refresh();
            }
            plBottom.Enabled = true;
        }

        //#########################################
        //##  入力エリアを表示列数の合わせて作成
        //########################################
        private void plFill_Paint(object sender, PaintEventArgs e) {
            // Draws one band per slip, each iHeight tall and split into halves. The top half shows
            // the customer name and sales, and the bottom half shows the KBAN in brackets, the
            // slip number and the payment.
            int i;
            string wkString;
            Color fColor = new Color();
            int denno = 0;
            int nyukin;
            int waribiki = 0;
            int nebiki = 0;
            int kingaku = 0;
            int shohizei = 0;
            int uriage = 0;

            // Graphicsオブジェクトを (描画先を) 取得
            g = e.Graphics;

            fColor = Color.White;
            g.Clear(fColor);

            // 描画設定
            Font wf = new Font("Tahoma", iFont, FontStyle.Bold);
            Font wf2 = new Font("Tahoma", iFont, FontStyle.Strikeout);

            // 右寄せ 
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Far;


            for (i = 0; i < Tate; i++) {
                // Rows beyond the last slip are left white, e.g. Head_Max 15 on page 3: row 0 is
                // slip 14 and is drawn, row 1 would be slip 15 and is skipped.
                if (i + (Now_Page - 1) * Tate < Head_Max) {
                    // Slips whose UKEJI is "******" get a pink band, and their number is drawn in
                    // a strike-through font below.
                    if (Head1[i].UKEJI.Equals("******")) {
                        fColor = Color.FromArgb(255, 192, 192);
                    } else {
                        fColor = Color.FromArgb(255, 255, 255);
                    }
                    // The band spans Yoko cells, the same width used for the right edge of the
                    // amounts.
                    g.FillRectangle(new SolidBrush(fColor), 0, i * iHeight, iWidth * Yoko, iHeight);

                    nebiki = int.Parse(Head1[i].NEBIKI.Trim());
                    waribiki = int.Parse(Head1[i].WARIBIKI.Trim());
                    kingaku = int.Parse(Head1[i].KINGAKU.Trim());
                    shohizei = int.Parse(Head1[i].SHOHIZEI.Trim());
                    // Same sales formula as PrintJob2, computed again from each row's fields on
                    // every paint.
                    uriage = kingaku + shohizei - nebiki - waribiki;
                    nyukin = int.Parse(Head1[i].NYUKIN.Trim());

                    wkString = Head1[i].KNAME;
                    // Name and sales sit at my in the top half; the bracketed KBAN, slip number
                    // and payment are offset by iHeight / 2.
                    g.DrawString(wkString, wf, new SolidBrush(Color.Black), mx, my + i * iHeight);
                    wkString = Head1[i].KBAN;
                    g.DrawString("(" + wkString + ")", wf, new SolidBrush(Color.Black), mx, my + i * iHeight + (iHeight / 2));
                    denno = int.Parse(Head1[i].DENNO.Trim());
                    if (Head1[i].UKEJI.Equals("******")) {
                        g.DrawString("No." + denno.ToString("#######"), wf2, new SolidBrush(Color.Black), iWidth * 2, my + i * iHeight + (iHeight / 2));
                    } else {
                        g.DrawString("No." + denno.ToString("#######"), wf, new SolidBrush(Color.Black), iWidth * 2, my + i * iHeight + (iHeight / 2));
                    }
                    g.DrawString("売上", wf, new SolidBrush(Color.Black), iWidth * 4, my + i * iHeight);
                    // StringAlignment.Far right-aligns the amount so it ends at x = iWidth * Yoko,
                    // the right edge of the band.
                    g.DrawString(uriage.ToString("#,###,###"), wf, new SolidBrush(Color.Black), iWidth * Yoko, my + i * iHeight, format);
                    g.DrawString("入金", wf, new SolidBrush(Color.Black), iWidth * 4, my + i * iHeight + (iHeight / 2));
                    g.DrawString(nyukin.ToString("#,###,###"), wf, new SolidBrush(Color.Black), iWidth * Yoko, my + i * iHeight + (iHeight / 2), format);

                    // 枠線
                    g.DrawRectangle(new Pen(Color.Black), 0, i * iHeight, iWidth * Yoko, iHeight);
                }
            }
        }

        private void plFill_Resize(object sender, EventArgs e) {
            // Recomputes the cell size whenever the panel changes size; plFill_Paint reads these
            // values on its next run.
            windowWidth = plFill.Width;
            windowHeight = plFill.Height;
            iWidth = windowWidth / Yoko;
            iHeight = windowHeight / Tate;
        }

        private void frmGokeiList_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview is on, so Left and Right reach the form and act like the ▲ and ▼ buttons,
            // including their page bounds.
            if (e.KeyCode == Keys.Left) {
                buttonUp_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right) {
                buttonDw_Click(sender, e);
            }
        }

        private void frmGokeiList_Closing(object sender, CancelEventArgs e) {
            // ProgID is public, so the code that opened this form can read it after the form
            // closes.
            ProgID = "Menu3";
        }

        private void frmGokeiList_Resize(object sender, EventArgs e) {
            // Heights of 400 pixels or more give 11-point text (400 / 80 = 5 > 4), and 399 gives
            // 9-point; the new size is used at the next paint.
            if (Height / 80 > 4) {
                iFont = 11;
            } else {
                iFont = 9;
            }
        }
    }
}
