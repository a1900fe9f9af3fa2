/*
 * Runs a payment-entry screen for one customer account. It loads settings and the customer's
 * stored point balance, then lets the operator enter cash received, a point or prepaid deduction,
 * a discount and, optionally, the change, and shows the derived payment after each entry. On
 * confirmation it stamps the header with the slip number and the current date and time, and
 * appends detail lines and a header line to fixed-width text files. It then rewrites fields of the
 * customer's record in client.txt, advances the stored slip number, writes an ESC/P receipt to
 * print.txt and calls PrintLib. Head1 holds the running amounts as zero-padded strings shared by
 * display, file writing and printing, and the caller must set KBAN, KNAME, Seikyu and NyukinZumi
 * before the Load event reads them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace Receipt
{
	/// <summary>
	/// Form holding one payment session; its state lives in the Head1 strings and the integer
	/// fields below, and it closes itself after a completed payment or on cancel.
	/// </summary>
	public class frmReceipt: System.Windows.Forms.Form
	{
        /// <summary>
        /// Customer number as a decimal string; ClientGet and ClientUpdate parse it to pick the
        /// record, with 1 meaning the first record, and Common copies it into Head1.
        /// </summary>
        public string KBAN;
        /// <summary>
        /// Printed on the receipt, trimmed and followed by 様, after Common copies it into Head1.
        /// </summary>
        public string KNAME;
        /// <summary>
        /// Together with NyukinZumi this gives the outstanding amount Seikyu - NyukinZumi that disp
        /// shows and that change is computed against; both must be set before the form loads.
        /// </summary>
        public int Seikyu;
        public int NyukinZumi;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Genkin;
        private System.Windows.Forms.Label label_Point;
        private System.Windows.Forms.Panel plTop;
        private System.Windows.Forms.Label label_Seikyu;
        private System.Windows.Forms.Label label_Seikyu0;
        private System.Windows.Forms.Label label_Nebiki;
        private System.Windows.Forms.Button button_Nebiki;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label_Oturi;
        private System.Windows.Forms.Label label_PointZan;
        private System.Windows.Forms.Label label_PointZan0;
        private System.Windows.Forms.Button button_Genkin;
        private System.Windows.Forms.Button button_Point;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.Button button_Oturi;
        private System.Windows.Forms.Label label_Oturi0;
        private System.Windows.Forms.Label label_Nyukin;
        private System.Windows.Forms.Label label_Nyukin0;

        private string Path;                        //DSプログラムパス
        private string TantoName;
        /// <summary>
        /// 1 shows the point controls with point captions, 2 shows them with prepaid captions, and
        /// any other value hides them; PrintJob2 picks its breakdown label by the same values.
        /// </summary>
        private int PointSiyo;                      //ポイント使用
        /// <summary>
        /// ClientGet starts AZUKARI at 0 when this is 1 and at the outstanding amount for any other
        /// value.
        /// </summary>
        private int GenkinInit;                     //預かり金初期値0:請求額*上段に預かり金
        /// <summary>
        /// 1 makes the change editable through button_Oturi; any other value shows only the fixed
        /// caption label in that place.
        /// </summary>
        private int Turisen;                        //釣銭機使用

        /// <summary>
        /// Balance read from the customer's record by ClientGet; button_Point refuses deductions
        /// above it, and ClientUpdate writes back this value minus Point.
        /// </summary>
        private int PointZan;
        /// <summary>
        /// Added to the payment side in disp and written as its own detail line and receipt line
        /// when nonzero.
        /// </summary>
        private int Point;          //①'0:ポイント
        private int Nebiki;         //②，③‘0:入金値引，釣銭詰
        /// <summary>
        /// Computed by disp unless InFg is set; a positive value is subtracted from the payment and
        /// printed as change.
        /// </summary>
        private int Oturi;          //④‘0:お釣り（計算値，入力値）
        /// <summary>
        /// Read once in init and never changed afterwards, so the written records and the printed
        /// receipt carry the same number while the stored value becomes DenNo + 1.
        /// </summary>
        private int DenNo;
        /// <summary>
        /// Set on the first confirmed payment and never cleared, so a second click, or the menu
        /// item that sits outside plBottom, cannot write the payment twice.
        /// </summary>
        private bool BtnSw;
        /// <summary>
        /// True after the change was typed in by hand; disp then keeps Oturi instead of recomputing
        /// it, and every other amount entry sets it back to false.
        /// </summary>
        private bool InFg;
        int windowWidth = 480;
        int windowHeight = 640;
        int iWidth = 78;
        int iHeight = 56;

        /// <summary>
        /// Shared zero-padding format: seven digits for non-negative values and six after the minus
        /// sign for negative ones, so both come out seven characters wide, e.g. 5 gives 0000005 and
        /// -5 gives -000005.
        /// </summary>
        string f;                                   //書式

        /// <summary>
        /// Filled by Corp2Open; each entry is printed as one line under the receipt title.
        /// </summary>
        ArrayList Corp2 = new ArrayList();	//店舗名など３行

        /// <summary>
        /// Header record with every amount held as a fixed-width string; disp, the click handlers
        /// and Common fill it, and HeadWrite, DtalWrite, ClientUpdate and PrintJob2 read it.
        /// </summary>
        com.Head Head1 = new com.Head();
        /// <summary>
        /// Template for detail lines; between the lines DtalWrite writes, only the line number, the
        /// amount and one code differ.
        /// </summary>
        com.Dtal Dtal1 = new com.Dtal();

		/// <summary>
		/// Fills the header and detail templates with zero defaults before init reads settings, so
		/// AZUKARI and NYUKIN already hold parseable numbers if ClientGet later fails.
		/// </summary>
		public frmReceipt()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			// 
			InitializeComponent();

            HeadInit();
            DtalInit();
            init();

		}


        /// <summary>
        /// Reads path, slip number, operator name, environment flags and register lines through one
        /// IniLib, GetPath first because every later read takes Path, then sets the captions and
        /// visibility of the point and change controls.
        /// </summary>
        public void init()
        {
            windowWidth = this.plFill.Width;
            windowHeight = this.plFill.Height;

            iWidth = windowWidth / 6;
            iHeight = windowHeight / 8;

//DSプログラムパス
            com.IniLib iniLib = new com.IniLib();
            Path = iniLib.GetPath();
//伝票Ｎｏ
            iniLib.DenNoRead(Path);
            DenNo = iniLib.DenNo;
//担当者

            iniLib.NowTantoRead(Path);
            TantoName = iniLib.TantoName;

            iniLib.EnvRead(Path);                               //環境ファイル
            PointSiyo = iniLib.PointSiyo;
            GenkinInit = iniLib.GenkinInit;
            Turisen = iniLib.Turisen;

            iniLib.Corp2Open(Path);                     //レジ情報
            Corp2 = iniLib.Corp2;

            iniLib = null;

            // This block and the next switch on the same PointSiyo values; a new mode needs a
            // branch in both and in PrintJob2.
            if (PointSiyo == 1)
            {
                this.button_Point.Text = "ﾎﾟｲﾝﾄ引";
                this.button_Point.Visible = true;
                this.label_Point.Visible = true;
            }
            else if (PointSiyo == 2)
            {
                this.button_Point.Text = "ﾌﾟﾘﾍﾟ引";
                this.button_Point.Visible = true;
                this.label_Point.Visible = true;
            }
            else
            {
                this.button_Point.Text = "";
                this.button_Point.Visible = false;
                this.label_Point.Visible = false;
            }

            if (PointSiyo == 1)
            {
                this.label_PointZan0.Text = "ﾎﾟｲﾝﾄ残";
                this.label_PointZan0.Visible = true;
                this.label_PointZan.Visible = true;
            }
            else if (PointSiyo == 2)
            {
                this.label_PointZan0.Text = "ﾌﾟﾘﾍﾟ残";
                this.label_PointZan0.Visible = true;
                this.label_PointZan.Visible = true;
            }
            else
            {
                this.label_PointZan0.Text = "";
                this.label_PointZan0.Visible = false;
                this.label_PointZan.Visible = false;
            }

            // button_Oturi and label_Oturi0 share the same position, so exactly one of them is
            // visible.
            if (Turisen == 1)
            {
                this.button_Oturi.Visible = true;
                this.label_Oturi0.Visible = false;
            }
            else
            {
                this.button_Oturi.Visible = false;
                this.label_Oturi0.Visible = true;
            }
        }

        /// <summary>
        /// Recomputes change and payment from AZUKARI, Point and Nebiki and refreshes every amount
        /// label; runs on load and after each entry. The #,### format gives an empty string for
        /// zero, so zero amounts show as blank labels.
        /// </summary>
        public void disp()                                  //画面表示
        {
            int i = 0;

            this.label_Seikyu.Text = (Seikyu - NyukinZumi).ToString("#,###");
            this.label_Point.Text = Point.ToString("#,###");                        //ポイント引
            // Every assignment to AZUKARI in this form stores a formatted int, so the parse here
            // does not meet other text.
            i = int.Parse(Head1.AZUKARI);
            this.label_Genkin.Text = i.ToString("#,###");                            //預り金
            this.label_Nebiki.Text = Nebiki.ToString("#,###");                      //入金値引（②，③）

            if (! InFg)
            {
                // Change is whatever exceeds the outstanding amount: outstanding 3000 with 5000
                // received and no deductions gives 2000, while 1000 received gives -2000, which
                // counts as no change below.
                Oturi = i + Point + Nebiki - (Seikyu - NyukinZumi);
            }

            // With change, the payment is everything taken in minus the change, so the example
            // stores 5000 + 0 + 0 - 2000 = 0003000 in NYUKIN; without change, the whole 1000 of
            // the other example is stored.
            if (Oturi > 0)                                                      //お釣り（④計算値）
            {
                this.button_Oturi.Text = "お釣";
                this.label_Oturi.Text = Oturi.ToString("#,###");
                f = (i + Point + Nebiki - Oturi) < 0 ? "000000" : "0000000";
                Head1.NYUKIN = (i + Point + Nebiki - Oturi).ToString(f);
            }
            else                                                                //お釣り（④）0
            {
                this.button_Oturi.Text = "";
                this.label_Oturi.Text = "";
                f = (i + Point + Nebiki) < 0 ? "000000" : "0000000";
                Head1.NYUKIN = (i + Point + Nebiki).ToString(f);
            }
            // NYUKIN is parsed back so the label shows exactly the value that the files and the
            // receipt will use.
            this.label_Nyukin.Text = int.Parse(Head1.NYUKIN).ToString("#,###");      //入金＝御買上(①−②＋③+④‘ または0)

            this.label_PointZan.Text = PointZan.ToString("#,###");                //ポイント残
        }

        /// <summary>
        /// Reads the customer's record at byte offset (KBAN - 1) * (ClientLen + 2), so KBAN 3
        /// starts two records in, and parses the 8 bytes at offset 226 of the record as the
        /// balance. Any failure, such as a missing file or a non-numeric KBAN, is shown in a
        /// message box and leaves PointZan at 0.
        /// </summary>
        public void ClientGet()                                 //client.txt読み込み（ポイント残）
        {
            PointZan = 0;
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(Path+"/client.txt",System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.Read);

                byte[] bytes = new byte[com.MyLib.ClientLen+2];

                fs.Seek((int.Parse(KBAN)-1)*(com.MyLib.ClientLen+2),System.IO.SeekOrigin.Begin);
                // A read at or past the end of the file returns 0 bytes and leaves the balance at
                // 0.
                if (fs.Read(bytes,0,com.MyLib.ClientLen+2) != 0)
                {
                    PointZan = int.Parse(System.Text.Encoding.UTF8.GetString(bytes, 226, 8).Trim());
                }

                // The starting cash is set only after the record was opened and parsed, so on any
                // failure AZUKARI keeps the zeros from HeadInit.
                if (GenkinInit == 1)
                {
                    Head1.AZUKARI = "0000000";
                }
                else
                {
                    f = (Seikyu - NyukinZumi) < 0 ? "000000" : "0000000";
                    Head1.AZUKARI = (Seikyu - NyukinZumi).ToString(f);	//預かり金(請求額)
                }

                fs.Close();
            }
            catch( System.Exception  e )
            {
                MessageBox.Show( e.Message, "エラー[ClientGet]" );
            }
        }

        /// <summary>
        /// Each default has the full width of its field, because HeadWrite concatenates the fields
        /// with no separators and a shorter value would shift every field after it.
        /// </summary>
        public void HeadInit()                                  //ヘッダ情報初期値
        {
            Head1.TENSU = "0000";                               //点数
            Head1.KINGAKU = "0000000";                          //金額
            Head1.SHOHIZEI = "00000";                           //消費税
            Head1.RITU = "000";                                 //ポイント％
            Head1.WARIBIKI = "0000000";                         //ポイント割引
            Head1.NEBIKI = "0000000";                           //値引
            Head1.AZUKARI = "0000000";                          //預かり金
            Head1.NYUKIN = "0000000";                           //入金
            Head1.YOTEIBI = "00000000";                         //予定日
            Head1.YOTEIJI = "000000";                           //予定時
        }

        public void DtalInit()                                  //明細ファイル初期値
        {
            Dtal1.TAG = "0000";                                 //ＴＡＧ
            Dtal1.SBAN = "0000";                                //商品番号
            Dtal1.BUNRUI = "8";                                 //分類
            Dtal1.BUNSEKI = "71";                               //分析
            Dtal1.ARAI = "0";                                   //荒井区分
            Dtal1.ZKBN = "0";                                   //税区分
            Dtal1.IRO = "00";                                   //色
            Dtal1.GARA = "00";                                  //柄
            Dtal1.SURYO = "00000";                              //数量
            Dtal1.KINGAKU = "0000000";                          //金額
            Dtal1.SIYO = "00";                                  //サイズ
            Dtal1.TKBN = "0";                                   //集計区分
            Dtal1.KIZU = " ";                                   //キズ
            Dtal1.SIMI = " ";                                   //シミ
            Dtal1.BTN = " ";                                    //ボタン
            Dtal1.KYU = " ";                                    //至急
            Dtal1.YOTEIBI = "00000000";                         //予定日
            Dtal1.YOTEIJI = "000000";                           //予定時
        }

        /// <summary>
        /// Copies the caller's customer fields into the header and stamps the slip number, date and
        /// time; it must run before the writes and the print, which all read these fields. Taking
        /// one DateTime.Now value keeps date and time consistent.
        /// </summary>
        public void Common()
        {
            DateTime dtime = DateTime.Now;

            Head1.KBAN = KBAN;
            Head1.KNAME = KNAME;
            //領収書ＮＯ
            Head1.DENNO = DenNo.ToString("0000000");
            //受付日
            Head1.UKEBI = dtime.ToString("yyyyMMdd");
            //受付時間
            Head1.UKEJI = dtime.ToString("HHmmss");
        }

        /// <summary>
        /// Appends one header line to head.txt: the fields in fixed order with no separators, UTF-8
        /// encoded and ended by CR LF. FileShare.None keeps other openers out while it writes; an
        /// error is shown in a message box and the caller's later steps still run.
        /// </summary>
        public void HeadWrite()
        {
            byte[] bytes = new byte[com.MyLib.HeadLen];

            try
            {
                int i;
                StringBuilder s = new StringBuilder(com.MyLib.HeadLen);
                System.IO.FileStream fs = new System.IO.FileStream(Path + "/head.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);

                i = s.Length;
                s.Remove(0, i);
                s.Append(Head1.DENNO);          //伝票Ｎｏ
                s.Append(Head1.UKEBI);          //受付日
                s.Append(Head1.UKEJI);          //受付時間
                s.Append(Head1.KBAN);           //顧客番号
                s.Append(Head1.TENSU);          //点数
                s.Append(Head1.KINGAKU);        //金額
                s.Append(Head1.SHOHIZEI);       //消費税
                s.Append(Head1.RITU);           //ポイント％
                s.Append(Head1.WARIBIKI);       //ポイント割引
                s.Append(Head1.NEBIKI);         //値引
                s.Append(Head1.AZUKARI);        //預かり金
                s.Append(Head1.NYUKIN);         //入金
                s.Append(Head1.YOTEIBI);        //予定日
                s.Append(Head1.YOTEIJI);        //予定時
                bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                fs.Write(bytes, 0, bytes.Length);
                fs.WriteByte((byte)0x0d);
                fs.WriteByte((byte)0x0a);
                fs.Close();
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "エラー[HeadWrite]");
            }
        }

        public void DtalWrite()
        {
            byte[] bytes = new byte[com.MyLib.DtalLen];

            try
            {
                int i,j;
                StringBuilder s = new StringBuilder(com.MyLib.DtalLen);
                System.IO.FileStream fs = new System.IO.FileStream(Path + "/dtal.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);

                //預かり金
                i = s.Length;
                s.Remove(0, i);
                s.Append(Head1.DENNO);          //伝票Ｎｏ
                s.Append("01");                 //明細Ｎｏ
                s.Append(Head1.UKEBI);          //受付日
                s.Append(Head1.UKEJI);          //受付時間
                s.Append(Head1.KBAN);           //顧客番号
                s.Append(Dtal1.TAG);            //TAG番号
                s.Append(Dtal1.SBAN);           //商品番号
                s.Append(Dtal1.BUNRUI);         //分類
                s.Append(Dtal1.BUNSEKI);        //分析
                s.Append(Dtal1.ARAI);           //荒井区分
                s.Append(Dtal1.ZKBN);           //税区分
                s.Append(Dtal1.IRO);            //色
                s.Append(Dtal1.GARA);           //柄
                s.Append(Dtal1.SURYO);          //数量
                // The payment is parsed and reformatted to seven characters, the width of the
                // other amount fields.
                j = int.Parse(Head1.NYUKIN);    //入金額
                f = j < 0 ? "000000" : "0000000";
                s.Append(j.ToString(f));        //金額
                s.Append(Dtal1.SIYO);           //サイズ
                s.Append(Dtal1.TKBN);           //集計区分
                s.Append(Dtal1.KIZU);           //キズ
                s.Append(Dtal1.SIMI);           //シミ
                s.Append(Dtal1.BTN);            //ボタン
                s.Append(Dtal1.KYU);            //至急
                s.Append(Dtal1.YOTEIBI);        //予定日
                s.Append(Dtal1.YOTEIJI);        //予定時
                bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                fs.Write(bytes, 0, bytes.Length);
                fs.WriteByte((byte)0x0d);
                fs.WriteByte((byte)0x0a);

                //ポイント還元
                if (Point != 0)
                {
                    i = s.Length;
                    s.Remove(0, i);
                    s.Append(Head1.DENNO);
                    s.Append("02");
                    s.Append(Head1.UKEBI);
                    s.Append(Head1.UKEJI);
                    s.Append(Head1.KBAN);
                    s.Append(Dtal1.TAG);
                    s.Append(Dtal1.SBAN);
                    s.Append(Dtal1.BUNRUI);
                    s.Append("70");
                    s.Append(Dtal1.ARAI);
                    s.Append(Dtal1.ZKBN);
                    s.Append(Dtal1.IRO);
                    s.Append(Dtal1.GARA);
                    s.Append(Dtal1.SURYO);
                    f = (Point < 0) ? "000000" : "0000000";
                    s.Append(Point.ToString(f));
                    s.Append(Dtal1.SIYO);
                    s.Append(Dtal1.TKBN);
                    s.Append(Dtal1.KIZU);
                    s.Append(Dtal1.SIMI);
                    s.Append(Dtal1.BTN);
                    s.Append(Dtal1.KYU);
                    s.Append(Dtal1.YOTEIBI);
                    s.Append(Dtal1.YOTEIJI);
                    bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                    fs.Write(bytes, 0, bytes.Length);
                    fs.WriteByte((byte)0x0d);
                    fs.WriteByte((byte)0x0a);
                }
                if (Nebiki != 0)
                {
                    //入金値引
                    i = s.Length;
                    s.Remove(0, i);
                    s.Append(Head1.DENNO);
                    s.Append("03");
                    s.Append(Head1.UKEBI);
                    s.Append(Head1.UKEJI);
                    s.Append(Head1.KBAN);
                    s.Append(Dtal1.TAG);
                    s.Append(Dtal1.SBAN);
                    s.Append(Dtal1.BUNRUI);
                    s.Append("72");
                    s.Append(Dtal1.ARAI);
                    s.Append(Dtal1.ZKBN);
                    s.Append(Dtal1.IRO);
                    s.Append(Dtal1.GARA);
                    s.Append(Dtal1.SURYO);
                    f = Nebiki < 0 ? "000000" : "0000000";
                    s.Append(Nebiki.ToString(f));
                    s.Append(Dtal1.SIYO);
                    s.Append(Dtal1.TKBN);
                    s.Append(Dtal1.KIZU);
                    s.Append(Dtal1.SIMI);
                    s.Append(Dtal1.BTN);
                    s.Append(Dtal1.KYU);
                    s.Append(Dtal1.YOTEIBI);
                    s.Append(Dtal1.YOTEIJI);
                    bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                    fs.Write(bytes, 0, bytes.Length);
                    fs.WriteByte((byte)0x0d);
                    fs.WriteByte((byte)0x0a);
                }

                fs.Close();
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "エラー[DtalWrite]");
            }
        }

        /// <summary>
        /// Updates the customer's record in place: the payment is added to two fields, then the new
        /// balance and the stamp date are written. It needs ClientGet to have loaded PointZan and
        /// Common to have set UKEBI, and each write seeks from the file start using the same record
        /// offset as ClientGet.
        /// </summary>
        public void ClientUpdate()
        {
            byte[] bytes = new byte[com.MyLib.ClientLen+2] ;

            int i;
            StringBuilder s = new StringBuilder("");

            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(Path+"/client.txt",System.IO.FileMode.Open,System.IO.FileAccess.ReadWrite,System.IO.FileShare.Read);
                fs.Seek((int.Parse(KBAN)-1)*(com.MyLib.ClientLen+2),System.IO.SeekOrigin.Begin);
                fs.Read(bytes,0,com.MyLib.ClientLen+2);
                // The payment is added to S_NYUKIN (250) and U_NYUKIN (274), as Nyukin does.
                int sNyukin = int.Parse(System.Text.Encoding.UTF8.GetString(bytes, 250, 8)) + int.Parse(Head1.NYUKIN);
                int uNyukin = int.Parse(System.Text.Encoding.UTF8.GetString(bytes, 274, 8)) + int.Parse(Head1.NYUKIN);
                // Eight characters either way, e.g. 1234 becomes 00001234 and -12 becomes
                // -0000012, so the write never runs into the neighbouring field.
                bytes = System.Text.Encoding.UTF8.GetBytes(sNyukin.ToString(sNyukin < 0 ? "0000000" : "00000000"));
                fs.Seek((int.Parse(KBAN)-1)*(com.MyLib.ClientLen+2)+250,System.IO.SeekOrigin.Begin);
                fs.Write(bytes, 0, bytes.Length);
                bytes = System.Text.Encoding.UTF8.GetBytes(uNyukin.ToString(uNyukin < 0 ? "0000000" : "00000000"));
                fs.Seek((int.Parse(KBAN)-1)*(com.MyLib.ClientLen+2)+274,System.IO.SeekOrigin.Begin);
                fs.Write(bytes, 0, bytes.Length);

                // A balance of 500 with 200 used leaves 300, written as 00000300 at offset 226.
                PointZan -= Point;
                
                f = PointZan < 0 ? "0000000" : "00000000";
                i = s.Length;
                s.Remove(0, i);
                s.Append(PointZan.ToString(f));
                fs.Seek((int.Parse(KBAN)-1)*(com.MyLib.ClientLen+2)+226,System.IO.SeekOrigin.Begin);
                bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                fs.Write(bytes, 0, bytes.Length);

                i = s.Length;
                s.Remove(0, i);
                s.Append(Head1.UKEBI);
                // UKEBI is eight characters in yyyyMMdd form, so it fills bytes 206 to 213 of the
                // record.
                fs.Seek((int.Parse(KBAN) - 1) * (com.MyLib.ClientLen+2) + 206, System.IO.SeekOrigin.Begin);
                bytes = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                fs.Write(bytes, 0, bytes.Length);

                fs.Close();
            }
            catch( System.Exception  e )
            {
                MessageBox.Show( e.Message, "エラー[ClientUpdate]" );
            }
        }

        /// <summary>
        /// Creates print.txt afresh and writes an ESC/P byte stream through escP: a quadruple-size
        /// title, the Corp2 lines, the customer name, the date, time and slip number, the payment
        /// in wide print, a breakdown, the operator name, three blank lines and a form feed. Text
        /// goes through UTF8ToSJIS, while line feeds and the form feed are written as raw bytes.
        /// </summary>
        public void PrintJob2()
        {
            int i;
            string str;
            int j, k;

            com.EscP escP = new com.EscP();
            escP.Path = Path;

            BinaryWriter bw = null;
            try
            {
                StringBuilder s = new System.Text.StringBuilder(72);
                //領収書ファイル
                bw = new System.IO.BinaryWriter(System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);
  
                // Setup commands are written first, so every later line prints with these pitches.
                escP.EscpMode(bw);
                escP.EscpInitial(bw);               //初期化
                escP.EscpAnkPitch(bw, 0);           //英数１２文字
                escP.EscpKanjiPitch(bw, 0, 0);      //漢字１２文字
                escP.EscpKanjiMode(bw);             //漢字モード
                escP.Escp4TimesSet(bw, 1);		        //４倍角指定
                i = s.Length;
                s.Remove(0, i);
                s.Append("　　領収証");
                escP.UTF8ToSJIS(bw, s.ToString());
                escP.Escp4TimesSet(bw, 0);          //４倍角解除
                escP.EscpKanjiOff(bw);              //漢字モードオフ
                bw.Write((byte)0x0a);                     //改行

                // Most lines follow one pattern: kanji mode on, converted text, kanji mode off,
                // then a raw line feed.
                for (int line = 0; line < Corp2.Count; line++)
                {
                    escP.EscpKanjiMode(bw);         //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    s.Append(Corp2[line]);
                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);          //漢字モードオフ
                    bw.Write((byte)0x0a);                 //改行
                }

                bw.Write((byte)0x0a);                     //改行

                escP.EscpKanjiMode(bw);             //漢字モード

                i = s.Length;
                s.Remove(0, i);
                s.Append(Head1.KNAME.Trim() + "　様");
                escP.UTF8ToSJIS(bw, s.ToString());

                escP.EscpKanjiOff(bw);              //漢字モードオフ
                bw.Write((byte)0x0a);                     //改行

                escP.EscpKanjiMode(bw);             //漢字モード

                i = s.Length;
                s.Remove(0, i);
                // UKEBI is sliced into year (0-3), month (4-5) and day (6-7), and UKEJI into hours
                // and minutes; both need the lengths Common gives them, otherwise Substring throws
                // and the catch below runs.
                s.Append(
                              Head1.UKEBI.Substring(0, 4)
                            + "年"
                            + Head1.UKEBI.Substring(4, 2)
                            + "月"
                            + Head1.UKEBI.Substring(6, 2)
                            + "日 "
                        );
                s.Append(
                              Head1.UKEJI.Substring(0, 2)
                            + ":"
                            + Head1.UKEJI.Substring(2, 2)
                        );
                s.Append("   ");
                s.Append(
                              "No."
                            + DenNo.ToString("#######")
                        );
                escP.UTF8ToSJIS(bw, s.ToString());
                escP.EscpKanjiOff(bw);              //漢字モードオフ
                bw.Write((byte)0x0a);                     //改行

                i = s.Length;
                s.Remove(0, i);
                s.Append("--------------------------------");
                escP.UTF8ToSJIS(bw, s.ToString());
                bw.Write((byte)0x0a);                     //改行

                escP.EscpKanjiMode(bw);             //漢字モード
                escP.EscpWide(bw, 1);               //ワイド
                i = s.Length;
                s.Remove(0, i);
                j = int.Parse(Head1.NYUKIN);

                if (j != 0)
                {
                    // Right-aligns the value in nine characters: ten spaces plus the formatted
                    // value, cut after its length + 1 characters. For 12345 the text 12,345 has
                    // length 6, so Substring(7) of the 16-character string leaves three spaces and
                    // 12,345. Each amount below uses the same step.
                    i = j.ToString("#,###,###").Length;
                    str = ("          " + j.ToString("#,###,###")).Substring(i + 1);
                    s.Append("　　御入金額" + str + "円");
                }
                else
                {
                    // With no payment, the line is filled with full-width spaces instead of an
                    // amount.
                    s.Append("　　　　　　");
                }
                escP.UTF8ToSJIS(bw, s.ToString());
                escP.EscpWide(bw, 0);               //ワイド
                escP.EscpKanjiOff(bw);              //漢字モードオフ

                bw.Write((byte)0x0a);                     //改行

                i = s.Length;
                s.Remove(0, i);
                s.Append("--------------------------------");
                escP.UTF8ToSJIS(bw, s.ToString());
                bw.Write((byte)0x0a);                     //改行

                // The breakdown heading carries the received cash when it is nonzero and stands
                // alone otherwise.
                k = int.Parse(Head1.AZUKARI);
                if (k != 0)
                {
                    escP.EscpKanjiMode(bw);             //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    i = k.ToString("#,###,###").Length;
                    str = ("          " + k.ToString("#,###,###")).Substring(i + 1);
                    s.Append("内訳" + "　" + "預り金" + str + "円");

                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);              //漢字モードオフ
                    bw.Write((byte)0x0a);                     //改行
                }
                else
                {
                    escP.EscpKanjiMode(bw);             //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    s.Append("内訳");
                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);              //漢字モードオフ
                    bw.Write((byte)0x0a);                     //改行
                }

                if (Nebiki != 0)
                {
                    escP.EscpKanjiMode(bw);             //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    i = Nebiki.ToString("#,###,###").Length;
                    str = ("          " + Nebiki.ToString("#,###,###")).Substring(i + 1);
                    s.Append("　　入金値引" + str + "円");
                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);              //漢字モードオフ
                    bw.Write((byte)0x0a);                     //改行
                }

                if (Point != 0)
                {
                    escP.EscpKanjiMode(bw);             //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    i = Point.ToString("#,###,###").Length;
                    str = ("          " + Point.ToString("#,###,###")).Substring(i + 1);
                    // The label is picked by the same PointSiyo values that init used for the
                    // on-screen captions.
                    if (PointSiyo == 1)
                        s.Append("ポイント値引" + str + "円");
                    else if (PointSiyo == 2)
                        s.Append("　プリペイド" + str + "円");
                    else
                        s.Append(str + "円");
                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);              //漢字モードオフ
                    bw.Write((byte)0x0a);                     //改行
                }

                // Only positive change is printed, matching disp, which shows zero or negative
                // change as blank.
                if (Oturi > 0)
                {
                    escP.EscpKanjiMode(bw);             //漢字モード
                    i = s.Length;
                    s.Remove(0, i);
                    i = Oturi.ToString("#,###,###").Length;
                    str = ("          " + Oturi.ToString("#,###,###")).Substring(i + 1);
                    s.Append("　　　お釣り" + str + "円");
                    escP.UTF8ToSJIS(bw, s.ToString());
                    escP.EscpKanjiOff(bw);              //漢字モードオフ
                    bw.Write((byte)0x0a);                     //改行
                }

                i = s.Length;
                s.Remove(0, i);
                s.Append("--------------------------------");
                escP.UTF8ToSJIS(bw, s.ToString());
                bw.Write((byte)0x0a);                     //改行

                escP.EscpKanjiMode(bw);             //漢字モード
                i = s.Length;
                s.Remove(0, i);
                s.Append("担当：" + TantoName);
                escP.UTF8ToSJIS(bw, s.ToString());
                escP.EscpKanjiOff(bw);              //漢字モードオフ
                bw.Write((byte)0x0a);                     //改行

                // Three line feeds and then a form feed end the page.
                bw.Write((byte)0x0a);                     //改行
                bw.Write((byte)0x0a);                     //改行
                bw.Write((byte)0x0a);                     //改行
                bw.Write((byte)0x0c);                     //改ページ
                bw.Close();
            }
            catch (System.Exception e)
            {
                // The writer is closed before the message is shown, and any error from that close
                // is ignored.
                try { if (bw != null) bw.Close(); }
                catch { }
                MessageBox.Show(e.Message, "エラー[PrintJob2]");
            }
            escP = null;
        }

        /// <summary>
        /// Disables the bottom buttons before closing so a repeated click is not handled while the
        /// form shuts; nothing is written on cancel.
        /// </summary>
        private void buttonCan_Click(object sender, System.EventArgs e)             //中止
        {
            plBottom.Enabled = false;                                   //２重コール防止
            Close();
        }

        /// <summary>
        /// Runs the payment after a Yes answer, only when NYUKIN is nonzero and only once per form.
        /// Common stamps the fields every later step reads, the stored slip number is advanced
        /// after the records are written, and PrintJob2 finishes print.txt before BlueToothOut is
        /// called with the same Path. Each step catches its own errors, so a failed write does not
        /// stop the later ones.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)      //入力
        {
            int i = 0;

            DialogResult result = MessageBox.Show("入金処理を実行しても。\r\nよろしいですか？　　　　", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result == DialogResult.Yes)                             //Ｙｅｓ
            {
                i = int.Parse(Head1.NYUKIN);

                if (i != 0)
                {
                    if (BtnSw == false)
                    {
                        BtnSw = true;

                        plBottom.Enabled = false;                       //２重コール防止

                        Common();
                        DtalWrite();
                        HeadWrite();
                        ClientUpdate();

                        {
                            com.IniLib iniLib = new com.IniLib();

                            // Only the stored number is increased; the DenNo field keeps the value
                            // already written, and PrintJob2 prints that value.
                            iniLib.DenNo = DenNo + 1;                           //伝票Ｎｏ＋１
                            iniLib.DenNoWrite(Path);                            //伝票ＮＯ更新

                            iniLib = null;                                      //ディスクリ
                        }

                        PrintJob2();
                        {
                            com.PrintLib PrintLib = new com.PrintLib();
                            PrintLib.BlueToothOut(Path);
                            PrintLib = null;
                        }

                        Close();
                    }
                }
                else
                {
                    // A zero payment, e.g. with cash, points and discount all 0, is refused and
                    // the form stays open for more entry.
                    MessageBox.Show("入金額がありません", "エラー");
                }
            }
        }

        /// <summary>
        /// Opens frmCalc with the current cash, stores the returned value as AZUKARI and clears
        /// InFg so disp recomputes the change. plFill is disabled while the dialog is up so the
        /// other entry buttons stay inactive.
        /// </summary>
        private void button_Genkin_Click(object sender, System.EventArgs e)             //預かり金
        {
            int i = 0;
            string sTitle = "";

            plFill.Enabled = false;

            sTitle = "現金";
            i = int.Parse(Head1.AZUKARI);

            com.frmCalc f = new com.frmCalc(sTitle, i, true);

            f.ShowDialog();

            i = f.NewVal;
            f.Dispose();

            this.f = i < 0 ? "000000" : "0000000";
            Head1.AZUKARI = i.ToString(this.f);
            // disp overwrites NYUKIN right after this, so the value set here lasts only until
            // then.
            Head1.NYUKIN = i.ToString(this.f);                  //入金＝預かり金
            InFg = false;

            disp();

            plFill.Enabled = true;
        }

        /// <summary>
        /// A value above PointZan is refused with a message, and Point keeps its previous value;
        /// otherwise the deduction is stored and the change recomputed.
        /// </summary>
        private void button_Point_Click(object sender, System.EventArgs e)             //ポイント
        {

            int i = 0;
            string sTitle = "";

            plFill.Enabled = false;

            sTitle = "ポイント";
            i = Point;

            com.frmCalc f = new com.frmCalc(sTitle, i, true);

            f.ShowDialog();

            i = f.NewVal;
            f.Dispose();
            f = null;

            if (i > PointZan )
            {
                MessageBox.Show("ポイント残がありません", "エラー");
            }
            else
            {
                Point = i;
                InFg = false;
                disp();
            }
            plFill.Enabled = true;
        }

        /// <summary>
        /// The record is read before the first display because disp shows PointZan and the AZUKARI
        /// that ClientGet chose.
        /// </summary>
        private void frmReceipt_Load(object sender, System.EventArgs e)
        {
            //起動時
            ClientGet();
            disp();
        }

        /// <summary>
        /// Same flow as the cash entry, but the value goes only into Nebiki, which disp adds to the
        /// payment side of the change calculation.
        /// </summary>
        private void button_Nebiki_Click(object sender, System.EventArgs e)             //入金値引
        {
            int i = 0;
            string sTitle = "";

            plFill.Enabled = false;

            sTitle = "入金値引";
            i = Nebiki;

            com.frmCalc f = new com.frmCalc(sTitle, i, true);

            f.ShowDialog();

            i = f.NewVal;
            f.Dispose();

            this.f = i < 0 ? "000000" : "0000000";
            Nebiki = i;
            InFg = false;

            disp();

            plFill.Enabled = true;
        }

        /// <summary>
        /// Splits the panel height into seven rows and places controls in rows 0, 4, 5 and 6, each
        /// 1 pixel below the row start and 2 pixels shorter than the row. At the designer height of
        /// 188, size is 26, so row 4 starts at 105, row 6 at 157, and each control is 24 high;
        /// widths and left edges stay as designed.
        /// </summary>
        private void plFill_Resize(object sender, System.EventArgs e)
        {
            //ラベルサイズ
            int size = this.plFill.Height / 7;

            this.label_Seikyu0.Height = size - 2;
            this.label_Seikyu0.Top = 1;
            this.button_Point.Height = size - 2;
            this.button_Point.Top = 1 + (size * 4);
            this.button_Genkin.Height = size - 2;
            this.button_Genkin.Top = 1 + (size * 5);
            this.button_Nebiki.Height = size - 2;
            this.button_Nebiki.Top = 1 + (size * 6);

            this.label_Seikyu.Height = size - 2;
            this.label_Seikyu.Top = 1;
            this.label_Point.Height = size - 2;
            this.label_Point.Top = 1 + (size * 4);
            this.label_Genkin.Height = size - 2;
            this.label_Genkin.Top = 1 + (size * 5);
            this.label_Nebiki.Height = size - 2;
            this.label_Nebiki.Top = 1 + (size * 6);

            this.label_PointZan0.Height = size - 2;
            this.label_PointZan0.Top = 1 + (size * 4);
            this.button_Oturi.Height = size - 2;
            this.button_Oturi.Top = 1 + (size * 6);
            this.label_Nyukin0.Height = size - 2;
            this.label_Nyukin0.Top = 1 + (size * 5);
            this.label_Oturi0.Height = size - 2;
            this.label_Oturi0.Top = 1 + (size * 6);

            this.label_PointZan.Height = size - 2;
            this.label_PointZan.Top = 1 + (size * 4);
            this.label_Nyukin.Height = size - 2;
            this.label_Nyukin.Top = 1 + (size * 5);
            this.label_Oturi.Height = size - 2;
            this.label_Oturi.Top = 1 + (size * 6);
        }

        /// <summary>
        /// Lets the operator type the change directly; setting InFg makes disp keep this value and
        /// derive the payment as cash + Point + Nebiki - change. A later cash, point or discount
        /// entry clears InFg, and the change is computed again.
        /// </summary>
        private void button_Oturi_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            string sTitle = "";

            plFill.Enabled = false;

            sTitle = "お釣り";
            i = Oturi;

            com.frmCalc f = new com.frmCalc(sTitle, i, true);

            f.ShowDialog();

            i = f.NewVal;
            f.Dispose();

            this.f = i < 0 ? "000000" : "0000000";

            Oturi = i;
            InFg = true;
            disp();

            plFill.Enabled = true;
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; base.Dispose runs in both
			// cases.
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.label_Genkin = new System.Windows.Forms.Label();
            this.label_Point = new System.Windows.Forms.Label();
            this.plTop = new System.Windows.Forms.Panel();
            this.label_Seikyu = new System.Windows.Forms.Label();
            this.label_Seikyu0 = new System.Windows.Forms.Label();
            this.label_Nebiki = new System.Windows.Forms.Label();
            this.button_Nebiki = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label_Oturi = new System.Windows.Forms.Label();
            this.label_PointZan = new System.Windows.Forms.Label();
            this.label_PointZan0 = new System.Windows.Forms.Label();
            this.button_Genkin = new System.Windows.Forms.Button();
            this.button_Point = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.label_Oturi0 = new System.Windows.Forms.Label();
            this.button_Oturi = new System.Windows.Forms.Button();
            this.label_Nyukin0 = new System.Windows.Forms.Label();
            this.label_Nyukin = new System.Windows.Forms.Label();
            this.plBottom.SuspendLayout();
            this.plFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Genkin
            // 
            this.label_Genkin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Genkin.Location = new System.Drawing.Point(70, 130);
            this.label_Genkin.Name = "label_Genkin";
            this.label_Genkin.Size = new System.Drawing.Size(50, 25);
            this.label_Genkin.Text = "0";
            this.label_Genkin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Point
            // 
            this.label_Point.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Point.Location = new System.Drawing.Point(70, 105);
            this.label_Point.Name = "label_Point";
            this.label_Point.Size = new System.Drawing.Size(50, 25);
            this.label_Point.Text = "0";
            this.label_Point.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // plTop
            // 
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(240, 40);
            // 
            // label_Seikyu
            // 
            this.label_Seikyu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Seikyu.Location = new System.Drawing.Point(70, 5);
            this.label_Seikyu.Name = "label_Seikyu";
            this.label_Seikyu.Size = new System.Drawing.Size(50, 25);
            this.label_Seikyu.Text = "0";
            this.label_Seikyu.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Seikyu0
            // 
            this.label_Seikyu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Seikyu0.Location = new System.Drawing.Point(3, 5);
            this.label_Seikyu0.Name = "label_Seikyu0";
            this.label_Seikyu0.Size = new System.Drawing.Size(60, 25);
            this.label_Seikyu0.Text = "請求金額";
            this.label_Seikyu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Nebiki
            // 
            this.label_Nebiki.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Nebiki.Location = new System.Drawing.Point(70, 153);
            this.label_Nebiki.Name = "label_Nebiki";
            this.label_Nebiki.Size = new System.Drawing.Size(50, 25);
            this.label_Nebiki.Text = "0";
            this.label_Nebiki.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_Nebiki
            // 
            this.button_Nebiki.Location = new System.Drawing.Point(3, 153);
            this.button_Nebiki.Name = "button_Nebiki";
            this.button_Nebiki.Size = new System.Drawing.Size(60, 25);
            this.button_Nebiki.TabIndex = 2;
            this.button_Nebiki.Text = "値引";
            this.button_Nebiki.Click += new System.EventHandler(this.button_Nebiki_Click);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "入力";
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
            this.buttonCan.Text = "中止";
            this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "登録";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "中止";
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // label_Oturi
            // 
            this.label_Oturi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Oturi.Location = new System.Drawing.Point(187, 153);
            this.label_Oturi.Name = "label_Oturi";
            this.label_Oturi.Size = new System.Drawing.Size(50, 25);
            this.label_Oturi.Text = "0";
            this.label_Oturi.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_PointZan
            // 
            this.label_PointZan.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_PointZan.Location = new System.Drawing.Point(187, 105);
            this.label_PointZan.Name = "label_PointZan";
            this.label_PointZan.Size = new System.Drawing.Size(50, 25);
            this.label_PointZan.Text = "0";
            this.label_PointZan.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_PointZan0
            // 
            this.label_PointZan0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_PointZan0.Location = new System.Drawing.Point(126, 105);
            this.label_PointZan0.Name = "label_PointZan0";
            this.label_PointZan0.Size = new System.Drawing.Size(60, 25);
            this.label_PointZan0.Text = "ﾎﾟｲﾝﾄ残";
            this.label_PointZan0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_Genkin
            // 
            this.button_Genkin.Location = new System.Drawing.Point(3, 128);
            this.button_Genkin.Name = "button_Genkin";
            this.button_Genkin.Size = new System.Drawing.Size(60, 25);
            this.button_Genkin.TabIndex = 1;
            this.button_Genkin.Text = "預り金";
            this.button_Genkin.Click += new System.EventHandler(this.button_Genkin_Click);
            // 
            // button_Point
            // 
            this.button_Point.Location = new System.Drawing.Point(3, 103);
            this.button_Point.Name = "button_Point";
            this.button_Point.Size = new System.Drawing.Size(60, 25);
            this.button_Point.TabIndex = 0;
            this.button_Point.Text = "ﾎﾟｲﾝﾄ引";
            this.button_Point.Click += new System.EventHandler(this.button_Point_Click);
            // 
            // plFill
            // 
            this.plFill.Controls.Add(this.label_Nyukin);
            this.plFill.Controls.Add(this.label_Nyukin0);
            this.plFill.Controls.Add(this.label_Oturi0);
            this.plFill.Controls.Add(this.button_Oturi);
            this.plFill.Controls.Add(this.label_Nebiki);
            this.plFill.Controls.Add(this.button_Nebiki);
            this.plFill.Controls.Add(this.label_Oturi);
            this.plFill.Controls.Add(this.label_PointZan);
            this.plFill.Controls.Add(this.label_PointZan0);
            this.plFill.Controls.Add(this.button_Genkin);
            this.plFill.Controls.Add(this.button_Point);
            this.plFill.Controls.Add(this.label_Genkin);
            this.plFill.Controls.Add(this.label_Point);
            this.plFill.Controls.Add(this.label_Seikyu);
            this.plFill.Controls.Add(this.label_Seikyu0);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 40);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 188);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            // 
            // label_Oturi0
            // 
            this.label_Oturi0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Oturi0.Location = new System.Drawing.Point(126, 153);
            this.label_Oturi0.Name = "label_Oturi0";
            this.label_Oturi0.Size = new System.Drawing.Size(60, 25);
            this.label_Oturi0.Text = "お釣";
            this.label_Oturi0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_Oturi
            // 
            this.button_Oturi.Location = new System.Drawing.Point(126, 153);
            this.button_Oturi.Name = "button_Oturi";
            this.button_Oturi.Size = new System.Drawing.Size(60, 25);
            this.button_Oturi.TabIndex = 11;
            this.button_Oturi.Text = "お釣";
            this.button_Oturi.Click += new System.EventHandler(this.button_Oturi_Click);
            // 
            // label_Nyukin0
            // 
            this.label_Nyukin0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Nyukin0.Location = new System.Drawing.Point(126, 128);
            this.label_Nyukin0.Name = "label_Nyukin0";
            this.label_Nyukin0.Size = new System.Drawing.Size(60, 25);
            this.label_Nyukin0.Text = "入金";
            this.label_Nyukin0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Nyukin
            // 
            this.label_Nyukin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Nyukin.Location = new System.Drawing.Point(187, 128);
            this.label_Nyukin.Name = "label_Nyukin";
            this.label_Nyukin.Size = new System.Drawing.Size(50, 25);
            this.label_Nyukin.Text = "0";
            this.label_Nyukin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmReceipt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plTop);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmReceipt";
            this.Text = "領収書印刷";
            this.Load += new System.EventHandler(this.frmReceipt_Load);
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
