/*
 * A Windows Forms payment-entry screen for a single client record. On load it reads the client's
 * balances from a fixed-length record in client.txt and proposes a payment amount. The operator
 * can then adjust the payment, cash received, point or prepaid deduction and discount through a
 * calculator dialog; each handler recomputes the linked amounts and calls disp. Register does the
 * following in order: stamps slip data into Head1, appends detail rows to dtal.txt and a header
 * row to head.txt, adds the payment into the client record, saves the next slip number, and builds
 * a receipt in print.txt for a Bluetooth printer. Head1 and Dtal1 hold the zero-padded string
 * fields that the writers and the receipt share, while the integer fields hold the working
 * amounts. The caller must set KBAN, KNAME and Cl_P before the form is shown, because the Load
 * handler uses them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Nyukin
{
    /// <summary>
    /// frmNyukin の概要の説明です。
    /// </summary>
    public class frmNyukin : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
		#region 共通変数
		/// <summary>
		/// Client code, copied into Head1.KBAN by Common and written into every header and detail
		/// row.
		/// </summary>
		public string KBAN; //得意先
		/// <summary>
		/// Client name, shown as the window title on load and printed on the receipt through
		/// Head1.KNAME.
		/// </summary>
		public string KNAME; //得意先名
		/// <summary>
		/// 1-based record number in client.txt: record n starts at byte (n-1)*(ClientLen+2), so it
		/// must be set before the form loads.
		/// </summary>
		public int Cl_P; //請求先ポインタ
		private string Path; //INIファイルのパス
		private string TantoName; //担当者名
		/// <summary>
		/// 1 shows point deduction, 2 shows prepaid deduction; any other value hides both the
		/// button and the balance label.
		/// </summary>
		private int PointSiyo; //ポイント使用 0=なし 1=ポイント
		private int GenkinInit = 0; //預り金初期化 0=残額 1=初期化
		/// <summary>
		/// 1 shows the change button, any other value shows a plain caption instead; init decides
		/// which value is used.
		/// </summary>
		private int Turisen; //お釣り  0=表示なし 1=ボタン表示
		private int NyukinNebiki = 0; //入金値引き 0=非表示 1=表示
		private int S_Zenkai = 0; //請求額
		private int S_Uriage = 0; //締後売上
		private int S_Nyukin = 0; //締後入金
		/// <summary>
		/// Outstanding balance, computed in ClientGet as S_Zenkai + S_Uriage - S_Nyukin.
		/// </summary>
		private int Seikyu = 0; //現在残額
		private int PointZan = 0; //ポイント残
		private int U_Uriage = 0; //今月売上
		private int U_Nyukin = 0; //今月入金
		/// <summary>
		/// Payment discount; it is part of the registered total and becomes detail row 03 when
		/// non-zero.
		/// </summary>
		private int Nebiki = 0; //値引き
		/// <summary>
		/// Points or prepaid credit applied to this payment. It is capped by PointZan when entered,
		/// written as detail row 02, and subtracted from the stored balance by ClientUpdate.
		/// </summary>
		private int Point = 0;
		/// <summary>
		/// Payment amount; at registration Head1.NYUKIN becomes Syukin + Point + Nebiki.
		/// </summary>
		private int Syukin = 0;
		/// <summary>
		/// Change: cash received minus Syukin, clamped at zero by the handlers that set it.
		/// </summary>
		private int Oturi = 0;
		/// <summary>
		/// This month's sales minus this month's payments, set in ClientGet.
		/// </summary>
		private int Misyu = 0;
		/// <summary>
		/// Slip number read from settings; after a registration the stored setting becomes DenNo+1.
		/// </summary>
		private int DenNo; //伝票番号
		/// <summary>
		/// Set on the first confirmed registration with a non-zero amount, so later clicks do
		/// nothing.
		/// </summary>
		private bool BtnSw; //登録済みフラグ
		/// <summary>
		/// Shared scratch format string; every user sets it immediately before formatting.
		/// </summary>
		private string f; //書式
		#endregion
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Seikyu;
		private System.Windows.Forms.Label label_S_Nyukin;
		private System.Windows.Forms.Label label_S_Uriage;
		private System.Windows.Forms.Label label_S_Zenkai;
		private System.Windows.Forms.Label label_Seikyu0;
		private System.Windows.Forms.Label label_S_Nyukin0;
		private System.Windows.Forms.Label label_S_Uriage0;
		private System.Windows.Forms.Label label_S_Zenkai0;
		private System.Windows.Forms.Label label_Genkin;
		private System.Windows.Forms.Label label_Point;
		private System.Windows.Forms.Button button_Genkin;
		private System.Windows.Forms.Button button_Point;
		#region リサイズ対応…
		/// <summary>
		/// These defaults are replaced in init from plFill's actual size.
		/// </summary>
		private int windowWidth = 480; //フォームの幅
		private int windowHeight = 640; //フォームの高さ
		private int iWidth = 78; //標準の幅
		private int iHeight = 56; //標準の高さ
		#endregion
		private System.Windows.Forms.Label label_U_Nyukin;
		private System.Windows.Forms.Label label_U_Nyukin0;
		private System.Windows.Forms.Label label_U_Uriage;
		private System.Windows.Forms.Label label_U_Uriage0;
		private System.Windows.Forms.Label label_Oturi;
		private System.Windows.Forms.Label label_PointZan;
		private System.Windows.Forms.Label label_PointZan0;
		private System.Windows.Forms.Label label_Nebiki;
		private System.Windows.Forms.Button button_Nebiki;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Button button_Oturi;
		private System.Windows.Forms.Label label_Oturi0;
		
		#region リスト
		/// <summary>
		/// Company information lines loaded by init and printed one per line at the top of the
		/// receipt.
		/// </summary>
		private System.Collections.ArrayList Corp2 =new System.Collections.ArrayList();
		#endregion
		#region クラスの宣言
		/// <summary>
		/// Header fields kept as fixed-width strings: HeadInit zero-fills them, Common adds slip
		/// data, and the handlers set AZUKARI and NYUKIN.
		/// </summary>
		private com.Head Head1 =new com.Head();
		/// <summary>
		/// Detail-row template; DtalWrite supplies the row number, code and amount for each row.
		/// </summary>
		private com.Dtal Dtal1 =new com.Dtal();
		#endregion
		private System.Windows.Forms.Label label_Nyukin;
		private System.Windows.Forms.Button button_Nyukin;
		
		//---------------------------------------------------------
        public frmNyukin()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
			InitializeComponent();
			// Head1 and Dtal1 are filled before init, so every field has a parseable value before
			// disp or the writers use it.
			HeadInit(); //ヘッダーデータ初期化
			DtalInit(); //明細データ初期化
			// init sets Path, which ClientGet needs later in the Load handler.
			init(); //初期化（画面リサイズを含む）
        }
        //---------------------------------------------------------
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
		//---------------------------------------------------------
		//---------------------------------------------------------
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.button_Nyukin = new System.Windows.Forms.Button();
			this.label_Genkin = new System.Windows.Forms.Label();
			this.button_Genkin = new System.Windows.Forms.Button();
			this.label_Nyukin = new System.Windows.Forms.Label();
			this.label_Oturi0 = new System.Windows.Forms.Label();
			this.button_Oturi = new System.Windows.Forms.Button();
			this.label_Nebiki = new System.Windows.Forms.Label();
			this.button_Nebiki = new System.Windows.Forms.Button();
			this.label_Oturi = new System.Windows.Forms.Label();
			this.label_PointZan = new System.Windows.Forms.Label();
			this.label_PointZan0 = new System.Windows.Forms.Label();
			this.button_Point = new System.Windows.Forms.Button();
			this.label_U_Nyukin = new System.Windows.Forms.Label();
			this.label_U_Nyukin0 = new System.Windows.Forms.Label();
			this.label_U_Uriage = new System.Windows.Forms.Label();
			this.label_U_Uriage0 = new System.Windows.Forms.Label();
			this.label_Point = new System.Windows.Forms.Label();
			this.label_Seikyu = new System.Windows.Forms.Label();
			this.label_S_Nyukin = new System.Windows.Forms.Label();
			this.label_S_Uriage = new System.Windows.Forms.Label();
			this.label_S_Zenkai = new System.Windows.Forms.Label();
			this.label_Seikyu0 = new System.Windows.Forms.Label();
			this.label_S_Nyukin0 = new System.Windows.Forms.Label();
			this.label_S_Uriage0 = new System.Windows.Forms.Label();
			this.label_S_Zenkai0 = new System.Windows.Forms.Label();
			this.plTop = new System.Windows.Forms.Panel();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			this.menuItem2.Text = "登録";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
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
			this.buttonOk.Text = "登録";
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
			// plFill
			// 
			this.plFill.Controls.Add(this.button_Nyukin);
			this.plFill.Controls.Add(this.label_Genkin);
			this.plFill.Controls.Add(this.button_Genkin);
			this.plFill.Controls.Add(this.label_Nyukin);
			this.plFill.Controls.Add(this.label_Oturi0);
			this.plFill.Controls.Add(this.button_Oturi);
			this.plFill.Controls.Add(this.label_Nebiki);
			this.plFill.Controls.Add(this.button_Nebiki);
			this.plFill.Controls.Add(this.label_Oturi);
			this.plFill.Controls.Add(this.label_PointZan);
			this.plFill.Controls.Add(this.label_PointZan0);
			this.plFill.Controls.Add(this.button_Point);
			this.plFill.Controls.Add(this.label_U_Nyukin);
			this.plFill.Controls.Add(this.label_U_Nyukin0);
			this.plFill.Controls.Add(this.label_U_Uriage);
			this.plFill.Controls.Add(this.label_U_Uriage0);
			this.plFill.Controls.Add(this.label_Point);
			this.plFill.Controls.Add(this.label_Seikyu);
			this.plFill.Controls.Add(this.label_S_Nyukin);
			this.plFill.Controls.Add(this.label_S_Uriage);
			this.plFill.Controls.Add(this.label_S_Zenkai);
			this.plFill.Controls.Add(this.label_Seikyu0);
			this.plFill.Controls.Add(this.label_S_Nyukin0);
			this.plFill.Controls.Add(this.label_S_Uriage0);
			this.plFill.Controls.Add(this.label_S_Zenkai0);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			// 
			// button_Nyukin
			// 
			this.button_Nyukin.Location = new System.Drawing.Point(126, 55);
			this.button_Nyukin.Name = "button_Nyukin";
			this.button_Nyukin.Size = new System.Drawing.Size(60, 25);
			this.button_Nyukin.TabIndex = 41;
			this.button_Nyukin.Text = "入金額";
			this.button_Nyukin.Click += new System.EventHandler(this.button_Nyukin_Click);
			// 
			// label_Genkin
			// 
			this.label_Genkin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_Genkin.Location = new System.Drawing.Point(187, 80);
			this.label_Genkin.Name = "label_Genkin";
			this.label_Genkin.Size = new System.Drawing.Size(50, 25);
			this.label_Genkin.Text = "0";
			this.label_Genkin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Genkin
			// 
			this.button_Genkin.Location = new System.Drawing.Point(126, 80);
			this.button_Genkin.Name = "button_Genkin";
			this.button_Genkin.Size = new System.Drawing.Size(60, 25);
			this.button_Genkin.TabIndex = 1;
			this.button_Genkin.Text = "預り金";
			this.button_Genkin.Click += new System.EventHandler(this.button_Genkin_Click);
			// 
			// label_Nyukin
			// 
			this.label_Nyukin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nyukin.Location = new System.Drawing.Point(187, 55);
			this.label_Nyukin.Name = "label_Nyukin";
			this.label_Nyukin.Size = new System.Drawing.Size(50, 25);
			this.label_Nyukin.Text = "0";
			this.label_Nyukin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Oturi0
			// 
			this.label_Oturi0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Oturi0.Location = new System.Drawing.Point(126, 108);
			this.label_Oturi0.Name = "label_Oturi0";
			this.label_Oturi0.Size = new System.Drawing.Size(60, 25);
			this.label_Oturi0.Text = "お釣り";
			this.label_Oturi0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Oturi
			// 
			this.button_Oturi.Location = new System.Drawing.Point(126, 108);
			this.button_Oturi.Name = "button_Oturi";
			this.button_Oturi.Size = new System.Drawing.Size(60, 25);
			this.button_Oturi.TabIndex = 23;
			this.button_Oturi.Text = "お釣";
			this.button_Oturi.Click += new System.EventHandler(this.button_Oturi_Click);
			// 
			// label_Nebiki
			// 
			this.label_Nebiki.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nebiki.Location = new System.Drawing.Point(187, 3);
			this.label_Nebiki.Name = "label_Nebiki";
			this.label_Nebiki.Size = new System.Drawing.Size(50, 25);
			this.label_Nebiki.Text = "0";
			this.label_Nebiki.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Nebiki
			// 
			this.button_Nebiki.Location = new System.Drawing.Point(126, 3);
			this.button_Nebiki.Name = "button_Nebiki";
			this.button_Nebiki.Size = new System.Drawing.Size(60, 25);
			this.button_Nebiki.TabIndex = 2;
			this.button_Nebiki.Text = "値引";
			this.button_Nebiki.Click += new System.EventHandler(this.button_Nebiki_Click);
			// 
			// label_Oturi
			// 
			this.label_Oturi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Oturi.Location = new System.Drawing.Point(187, 108);
			this.label_Oturi.Name = "label_Oturi";
			this.label_Oturi.Size = new System.Drawing.Size(50, 25);
			this.label_Oturi.Text = "0";
			this.label_Oturi.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_PointZan
			// 
			this.label_PointZan.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_PointZan.Location = new System.Drawing.Point(70, 108);
			this.label_PointZan.Name = "label_PointZan";
			this.label_PointZan.Size = new System.Drawing.Size(50, 25);
			this.label_PointZan.Text = "0";
			this.label_PointZan.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_PointZan0
			// 
			this.label_PointZan0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_PointZan0.Location = new System.Drawing.Point(4, 108);
			this.label_PointZan0.Name = "label_PointZan0";
			this.label_PointZan0.Size = new System.Drawing.Size(60, 25);
			this.label_PointZan0.Text = "ﾎﾟｲﾝﾄ残";
			this.label_PointZan0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Point
			// 
			this.button_Point.Location = new System.Drawing.Point(126, 30);
			this.button_Point.Name = "button_Point";
			this.button_Point.Size = new System.Drawing.Size(60, 25);
			this.button_Point.TabIndex = 0;
			this.button_Point.Text = "ﾎﾟｲﾝﾄ引";
			this.button_Point.Click += new System.EventHandler(this.button_Point_Click);
			// 
			// label_U_Nyukin
			// 
			this.label_U_Nyukin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_U_Nyukin.Location = new System.Drawing.Point(70, 153);
			this.label_U_Nyukin.Name = "label_U_Nyukin";
			this.label_U_Nyukin.Size = new System.Drawing.Size(50, 25);
			this.label_U_Nyukin.Text = "0";
			this.label_U_Nyukin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_U_Nyukin0
			// 
			this.label_U_Nyukin0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_U_Nyukin0.Location = new System.Drawing.Point(4, 153);
			this.label_U_Nyukin0.Name = "label_U_Nyukin0";
			this.label_U_Nyukin0.Size = new System.Drawing.Size(60, 25);
			this.label_U_Nyukin0.Text = "当月入金";
			this.label_U_Nyukin0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_U_Uriage
			// 
			this.label_U_Uriage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_U_Uriage.Location = new System.Drawing.Point(70, 133);
			this.label_U_Uriage.Name = "label_U_Uriage";
			this.label_U_Uriage.Size = new System.Drawing.Size(50, 25);
			this.label_U_Uriage.Text = "0";
			this.label_U_Uriage.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_U_Uriage0
			// 
			this.label_U_Uriage0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_U_Uriage0.Location = new System.Drawing.Point(4, 133);
			this.label_U_Uriage0.Name = "label_U_Uriage0";
			this.label_U_Uriage0.Size = new System.Drawing.Size(60, 25);
			this.label_U_Uriage0.Text = "当月売上";
			this.label_U_Uriage0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Point
			// 
			this.label_Point.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Point.Location = new System.Drawing.Point(187, 30);
			this.label_Point.Name = "label_Point";
			this.label_Point.Size = new System.Drawing.Size(50, 25);
			this.label_Point.Text = "0";
			this.label_Point.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Seikyu
			// 
			this.label_Seikyu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Seikyu.Location = new System.Drawing.Point(70, 80);
			this.label_Seikyu.Name = "label_Seikyu";
			this.label_Seikyu.Size = new System.Drawing.Size(50, 25);
			this.label_Seikyu.Text = "0";
			this.label_Seikyu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Nyukin
			// 
			this.label_S_Nyukin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Nyukin.Location = new System.Drawing.Point(70, 55);
			this.label_S_Nyukin.Name = "label_S_Nyukin";
			this.label_S_Nyukin.Size = new System.Drawing.Size(50, 25);
			this.label_S_Nyukin.Text = "0";
			this.label_S_Nyukin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Uriage
			// 
			this.label_S_Uriage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Uriage.Location = new System.Drawing.Point(70, 30);
			this.label_S_Uriage.Name = "label_S_Uriage";
			this.label_S_Uriage.Size = new System.Drawing.Size(50, 25);
			this.label_S_Uriage.Text = "0";
			this.label_S_Uriage.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Zenkai
			// 
			this.label_S_Zenkai.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Zenkai.Location = new System.Drawing.Point(70, 5);
			this.label_S_Zenkai.Name = "label_S_Zenkai";
			this.label_S_Zenkai.Size = new System.Drawing.Size(50, 25);
			this.label_S_Zenkai.Text = "0";
			this.label_S_Zenkai.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Seikyu0
			// 
			this.label_Seikyu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Seikyu0.Location = new System.Drawing.Point(3, 80);
			this.label_Seikyu0.Name = "label_Seikyu0";
			this.label_Seikyu0.Size = new System.Drawing.Size(60, 25);
			this.label_Seikyu0.Text = "現在残額";
			this.label_Seikyu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Nyukin0
			// 
			this.label_S_Nyukin0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Nyukin0.Location = new System.Drawing.Point(3, 55);
			this.label_S_Nyukin0.Name = "label_S_Nyukin0";
			this.label_S_Nyukin0.Size = new System.Drawing.Size(60, 25);
			this.label_S_Nyukin0.Text = "今回入金";
			this.label_S_Nyukin0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Uriage0
			// 
			this.label_S_Uriage0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Uriage0.Location = new System.Drawing.Point(3, 30);
			this.label_S_Uriage0.Name = "label_S_Uriage0";
			this.label_S_Uriage0.Size = new System.Drawing.Size(60, 25);
			this.label_S_Uriage0.Text = "締後売上";
			this.label_S_Uriage0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_S_Zenkai0
			// 
			this.label_S_Zenkai0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_S_Zenkai0.Location = new System.Drawing.Point(3, 5);
			this.label_S_Zenkai0.Name = "label_S_Zenkai0";
			this.label_S_Zenkai0.Size = new System.Drawing.Size(60, 25);
			this.label_S_Zenkai0.Text = "請求額";
			this.label_S_Zenkai0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// plTop
			// 
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// frmNyukin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmNyukin";
			this.Text = "入金処理";
			this.Load += new System.EventHandler(this.frmNyukin_Load);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//---------------------------------------------------------
		//---------------------------------------------------------
		//初期化（画面リサイズを含む）
		public void init()
		{
#region リサイズ対応…
			// The panel's current size sets the base cell sizes: the width is divided into sixths
			// and the height into eighths.
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;
			iWidth = windowWidth/6; //標準の幅
			iHeight = windowHeight/8; //標準の高さ
#endregion
			com.IniLib Ini1=new com.IniLib();
			// GetPath has to come first because every later settings read takes Path.
			Path=Ini1.GetPath(); //アプリケーション情報の取得
			Ini1.DenNoRead(Path);
			DenNo=Ini1.DenNo; //伝票番号（INIﾌｧｲﾙ用）
			Ini1.NowTantoRead(Path);
			TantoName=Ini1.TantoName; //担当者名（INIﾌｧｲﾙ用）
			Ini1.EnvRead(Path);
			PointSiyo=Ini1.PointSiyo; //ポイント使用（INIﾌｧｲﾙ用）
			GenkinInit=Ini1.GenkinInit; //預り金初期化（INIﾌｧｲﾙ用）
			Turisen=Ini1.Turisen; //お釣り（INIﾌｧｲﾙ用）
// Overrides the setting just read, so the change display below always takes its caption branch.
Turisen=0; //IPHONEでは釣銭操作がないので表示しない（機能せずぐちゃぐちゃするので機能しないようにしておく）
			NyukinNebiki=Ini1.NyukinNebiki; //入金値引き（INIﾌｧｲﾙ用）
			Ini1.Corp2Open(Path); //会社情報（フォームに変更）
			Corp2=Ini1.Corp2;
			Ini1=null;
			#region ポイント表示非表示
			// The deduction button's caption follows the mode; with PointSiyo 0 or any other value
			// the button and its amount are hidden.
			if (this.PointSiyo==1)
			{
				this.button_Point.Text="ﾎﾟｲﾝﾄ引";
				this.button_Point.Visible=true;
				this.label_Point.Visible=true;
			}
			else if (this.PointSiyo==2)
			{
				this.button_Point.Text="ﾌﾟﾘﾍﾟ引";
				this.button_Point.Visible=true;
				this.label_Point.Visible=true;
			}
			else
			{
				this.button_Point.Text="";
				this.button_Point.Visible=false;
				this.label_Point.Visible=false;
			}
			#endregion
			#region ポイント残表示非表示
			// The balance caption follows the same three-way choice as the deduction button.
			if (this.PointSiyo==1)
			{
				this.label_PointZan0.Text="ﾎﾟｲﾝﾄ残";
				this.label_PointZan0.Visible=true;
				this.label_PointZan.Visible=true;
			}
			else if (this.PointSiyo==2)
			{
				this.label_PointZan0.Text="ﾌﾟﾘﾍﾟ残";
				this.label_PointZan0.Visible=true;
				this.label_PointZan.Visible=true;
			}
			else
			{
				this.label_PointZan0.Text="";
				this.label_PointZan0.Visible=false;
				this.label_PointZan.Visible=false;
			}
			#endregion
			#region お釣り表示非表示
			// button_Oturi and label_Oturi0 share one position, so exactly one of the two is
			// visible.
			if (this.Turisen==1)
			{
				this.button_Oturi.Visible=true;
				this.label_Oturi0.Visible=false;
			}
			else
			{
				this.button_Oturi.Visible=false;
				this.label_Oturi0.Visible=true;
			}
			#endregion
			#region 入金値引き表示
			// The discount button and its amount are shown only when the discount setting is 1.
			if (this.NyukinNebiki==1)
			{
				this.button_Nebiki.Visible=true;
				this.label_Nebiki.Visible=true;
			}
			else
			{
				this.button_Nebiki.Visible=false;
				this.label_Nebiki.Visible=false;
			}
			#endregion
		}
		//---------------------------------------------------------
		//画面表示（数値）
		public void disp()
		{
			// The "#,###" format prints nothing for zero, so zero amounts appear as blank labels;
			// negative values keep their minus sign.
			this.label_S_Zenkai.Text=S_Zenkai.ToString("#,###");
			this.label_S_Uriage.Text=S_Uriage.ToString("#,###");
			this.label_S_Nyukin.Text=S_Nyukin.ToString("#,###");
			this.label_Seikyu.Text=Seikyu.ToString("#,###");
			this.label_PointZan.Text=PointZan.ToString("#,###");
			this.label_U_Uriage.Text=U_Uriage.ToString("#,###");
			this.label_U_Nyukin.Text=U_Nyukin.ToString("#,###");
			this.label_Nebiki.Text=Nebiki.ToString("#,###");
			this.label_Point.Text=Point.ToString("#,###");
			this.label_Nyukin.Text=Syukin.ToString("#,###");
			// Cash received exists only as the padded string in Head1.AZUKARI and is parsed back
			// on every refresh.
			this.label_Genkin.Text=(int.Parse(Head1.AZUKARI)).ToString("#,###");
			// Change is displayed only when positive; otherwise the caption and the value are both
			// blanked.
			if (Oturi>0)
			{
				this.button_Oturi.Text="お釣";
				this.label_Oturi.Text=Oturi.ToString("#,###");
			}
			else
			{
				this.button_Oturi.Text="";
				this.label_Oturi.Text="";
			}
		}
		//---------------------------------------------------------
		//顧客データ取得
		public void ClientGet()
		{
			// Totals are reset first, so an empty read or a parse failure leaves zeros rather than
			// stale values.
			S_Zenkai=0;
			S_Uriage=0;
			S_Nyukin=0;
			Seikyu=0;
			U_Uriage=0;
			U_Nyukin=0;
			Misyu=0;
			PointZan=0;
			// Declared outside the try so that the catch can close it.
			System.IO.FileStream Client=null;
			try
			{
				Client=new System.IO.FileStream(Path+"/client.txt",
					System.IO.FileMode.Open,
					System.IO.FileAccess.Read,
                    System.IO.FileShare.Read);
				// A record is ClientLen plus two bytes long.
				byte[] buffer=new byte[com.MyLib.ClientLen+2];
				// Example: Cl_P 3 seeks to byte 2*(ClientLen+2).
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2), System.IO.SeekOrigin.Begin); //請求先ポインタの位置に移動
				// If the read returns no bytes, parsing is skipped and every total stays zero.
				if (Client.Read(buffer, 0, (com.MyLib.ClientLen+2)) != 0)
				{
					// Fields are read by byte offset: 226 point balance, 234 billed, 242 sales
					// since closing, 250 payments since closing, 266 and 274 this month's sales
					// and payments.
					S_Zenkai=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 234, 8).Trim()); //前回請求額
					S_Uriage=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 242, 8).Trim()); //締後売上
					S_Nyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 250, 8).Trim()); //締後入金
					// Example: billed 10,000, sales after closing 2,000 and payments after closing
					// 3,000 give 9,000.
					Seikyu=S_Zenkai+S_Uriage-S_Nyukin; //請求額
					U_Uriage=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 266, 8).Trim()); //今月売上
					U_Nyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 274, 8).Trim()); //今月入金
					Misyu=U_Uriage-U_Nyukin; //売掛金残
					PointZan=int.Parse(System.Text.Encoding.UTF8.GetString(buffer, 226, 8).Trim()); //ポイント残
				}

				// The proposal leaves out sales after closing; with the numbers above it is 10,000
				// - 3,000 = 7,000.
				Syukin=S_Zenkai-S_Nyukin; //入金額算出
// Clamped at zero, so a credit balance proposes no payment.
if (Syukin < 0)Syukin=0; //IPHONEではﾏｲﾅｽ値引ができない
				// GenkinInit 1 starts cash received at zero. Otherwise cash received starts equal
				// to the proposed payment, so the change starts at zero.
				if (GenkinInit==1)
				{
					Head1.AZUKARI="0000000";
				}
				else
				{
					// Negatives get one fewer zero, so a minus sign plus six digits keeps the
					// string at seven characters, the same as seven digits.
					f=Syukin<0 ? "000000":"0000000";
					Head1.AZUKARI=Syukin.ToString(f); //預り金
				}
				Oturi=0;
				Nebiki=0;
				Point=0;
				f=Misyu<0 ? "000000":"0000000";
				// Stored on the template only; DtalWrite takes the row amount from Head1.NYUKIN.
				Dtal1.KINGAKU=Misyu.ToString(f);
				Client.Close();
			}
			catch(Exception e)
			{
				// Any I/O or parse failure ends here. Totals not yet parsed stay zero, and Syukin
				// and AZUKARI keep their earlier values.
				if (Client!=null) Client.Close();
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[ClientGet]");
			}
		}	
		//---------------------------------------------------------
		//ヘッダーデータ初期化
		public void HeadInit()
		{
			// Zero-filled fixed-width strings keep the header layout and let int.Parse on AZUKARI
			// and NYUKIN succeed before any entry is made.
			Head1.TENSU="0000";
			Head1.KINGAKU="0000000";
			Head1.SHOHIZEI="00000";
			Head1.RITU="000";
			Head1.WARIBIKI="0000000";
			Head1.NEBIKI="0000000";
			Head1.AZUKARI="0000000";
			Head1.NYUKIN="0000000";
			Head1.YOTEIBI="00000000";
			Head1.YOTEIJI="000000";
		}
		//---------------------------------------------------------
		//明細データ初期化
		public void DtalInit()
		{
			// The fields set here are shared unchanged by rows 01, 02 and 03.
			Dtal1.TAG="0000";
			Dtal1.SBAN="0000";
			Dtal1.BUNRUI="8"; //入金
			Dtal1.BUNSEKI="71"; //入金
			Dtal1.ARAI="0"; //掛売のみ
			Dtal1.ZKBN="0";
			Dtal1.IRO="00";
			Dtal1.GARA="00";
			Dtal1.SURYO="00000";
			Dtal1.KINGAKU="0000000";
			Dtal1.SIYO="00";
			Dtal1.TKBN="0";
			Dtal1.KIZU=" "; //通常0
			Dtal1.SIMI=" "; //通常1
			Dtal1.BTN=" ";
			Dtal1.KYU=" ";
			Dtal1.YOTEIBI="00000000";
			Dtal1.YOTEIJI="000000";
		}
		//---------------------------------------------------------
		//ヘッダー・明細共通変数の変更
		public void Common()
		{
			// The time is read once, so UKEBI and UKEJI come from the same instant.
			System.DateTime Now=System.DateTime.Now;
			Head1.KBAN=KBAN; //得意先コード
			Head1.KNAME=KNAME; //得意先名
			// Zero-padded to seven digits, e.g. 123 becomes 0000123.
			Head1.DENNO=DenNo.ToString("0000000"); //伝票番号（画面表示）
			Head1.UKEBI=Now.ToString("yyyyMMdd"); //伝票日付
			Head1.UKEJI=Now.ToString("HHmmss"); //伝票時刻
		}
		//---------------------------------------------------------
		//ヘッダーデータの書込み
		public bool HeadWrite()
		{
			// Reassigned below to the encoded record, so this initial buffer is never written.
			byte[] Array=new byte[com.MyLib.HeadLen];
			try
			{
				int L;
				StringBuilder Sb=new StringBuilder(com.MyLib.HeadLen);
				// Append adds the record at the end of the file; FileShare.None keeps other
				// openers out while it is open.
				System.IO.FileStream Head=new System.IO.FileStream(Path+"/head.txt",
					System.IO.FileMode.Append,
					System.IO.FileAccess.Write,
                    System.IO.FileShare.None);
				L=Sb.Length;
				Sb.Remove(0, L); //クリア
				// Fields are joined with no separators, so each field's width decides where the
				// next one starts.
				Sb.Append(Head1.DENNO);
				Sb.Append(Head1.UKEBI);
				Sb.Append(Head1.UKEJI);
				Sb.Append(Head1.KBAN);
				Sb.Append(Head1.TENSU);
				Sb.Append(Head1.KINGAKU);
				Sb.Append(Head1.SHOHIZEI);
				Sb.Append(Head1.RITU);
				Sb.Append(Head1.WARIBIKI);
				Sb.Append(Head1.NEBIKI);
				Sb.Append(Head1.AZUKARI);
				Sb.Append(Head1.NYUKIN);
				Sb.Append(Head1.YOTEIBI);
				Sb.Append(Head1.YOTEIJI);
				// The record's byte length depends on every field keeping its fixed width.
				Array=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
				Head.Write(Array, 0, Array.Length);
				Head.WriteByte(0x0D); //ﾌｧｲﾙに出力CR
				Head.WriteByte(0x0A); //ﾌｧｲﾙに出力LF
				Head.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[HeadWrite]");
				// false makes buttonOk_Click stop before the client update, the slip-number save
				// and the receipt.
				return false;
			}
			return true;
		}
		//---------------------------------------------------------
		//明細データの書込み
		public bool DtalWrite()
		{
			byte[] Array=new byte[com.MyLib.DtalLen];
			try
			{
				int L, I;
				StringBuilder Sb=new StringBuilder(com.MyLib.DtalLen);
				System.IO.FileStream Dtal=new System.IO.FileStream(Path+"/dtal.txt",
					System.IO.FileMode.Append,
					System.IO.FileAccess.Write,
					System.IO.FileShare.None);
				L=Sb.Length;
				Sb.Remove(0, L); //クリア
				// Row 01 carries the whole registered amount under the code set in DtalInit.
				Sb.Append(Head1.DENNO);
				Sb.Append("01"); //行番号
				Sb.Append(Head1.UKEBI);
				Sb.Append(Head1.UKEJI);
				Sb.Append(Head1.KBAN);
				Sb.Append(Dtal1.TAG);
				Sb.Append(Dtal1.SBAN);
				Sb.Append(Dtal1.BUNRUI);
				Sb.Append(Dtal1.BUNSEKI);
				Sb.Append(Dtal1.ARAI);
				Sb.Append(Dtal1.ZKBN);
				Sb.Append(Dtal1.IRO);
				Sb.Append(Dtal1.GARA);
				Sb.Append(Dtal1.SURYO);
				// The amount is re-formatted from its parsed value, so a negative total also keeps
				// seven characters.
				I=int.Parse(Head1.NYUKIN);
				f=I<0 ? "000000":"0000000";
				Sb.Append(I.ToString(f));
				Sb.Append(Dtal1.SIYO);
				Sb.Append(Dtal1.TKBN);
				Sb.Append(Dtal1.KIZU);
				Sb.Append(Dtal1.SIMI);
				Sb.Append(Dtal1.BTN);
				Sb.Append(Dtal1.KYU);
				Sb.Append(Dtal1.YOTEIBI);
				Sb.Append(Dtal1.YOTEIJI);
				Array=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
				Dtal.Write(Array, 0, Array.Length);
				Dtal.WriteByte(0x0D); //ﾌｧｲﾙに出力CR
				Dtal.WriteByte(0x0A); //ﾌｧｲﾙに出力LF
				// Row 02 uses code 70 and the Point amount. Example: a payment of 7,000 with 500
				// points gives row 01 of 7,500 and row 02 of 500.
				if (Point!=0)
				{
					L=Sb.Length;
					Sb.Remove(0, L); //クリア
					Sb.Append(Head1.DENNO);
					Sb.Append("02"); //行番号
					Sb.Append(Head1.UKEBI);
					Sb.Append(Head1.UKEJI);
					Sb.Append(Head1.KBAN);
					Sb.Append(Dtal1.TAG);
					Sb.Append(Dtal1.SBAN);
					Sb.Append(Dtal1.BUNRUI);
					Sb.Append("70"); //イベント登録
					Sb.Append(Dtal1.ARAI);
					Sb.Append(Dtal1.ZKBN);
					Sb.Append(Dtal1.IRO);
					Sb.Append(Dtal1.GARA);
					Sb.Append(Dtal1.SURYO);
					f=Point<0 ? "000000":"0000000";
					Sb.Append(Point.ToString(f));
					Sb.Append(Dtal1.SIYO);
					Sb.Append(Dtal1.TKBN);
					Sb.Append(Dtal1.KIZU);
					Sb.Append(Dtal1.SIMI);
					Sb.Append(Dtal1.BTN);
					Sb.Append(Dtal1.KYU);
					Sb.Append(Dtal1.YOTEIBI);
					Sb.Append(Dtal1.YOTEIJI);
					Array=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Dtal.Write(Array, 0, Array.Length);
					Dtal.WriteByte(0x0D); //ﾌｧｲﾙに出力CR
					Dtal.WriteByte(0x0A); //ﾌｧｲﾙに出力LF
				}
				// Row 03 uses code 72 and the discount amount; it is written only when the
				// discount is non-zero.
				if (Nebiki!=0)
				{
					L=Sb.Length;
					Sb.Remove(0, L); //クリア
					Sb.Append(Head1.DENNO);
					Sb.Append("03"); //行番号
					Sb.Append(Head1.UKEBI);
					Sb.Append(Head1.UKEJI);
					Sb.Append(Head1.KBAN);
					Sb.Append(Dtal1.TAG);
					Sb.Append(Dtal1.SBAN);
					Sb.Append(Dtal1.BUNRUI);
					Sb.Append("72"); //入金値引
					Sb.Append(Dtal1.ARAI);
					Sb.Append(Dtal1.ZKBN);
					Sb.Append(Dtal1.IRO);
					Sb.Append(Dtal1.GARA);
					Sb.Append(Dtal1.SURYO);
					f=Nebiki<0 ? "000000":"0000000";
					Sb.Append(Nebiki.ToString(f));
					Sb.Append(Dtal1.SIYO);
					Sb.Append(Dtal1.TKBN);
					Sb.Append(Dtal1.KIZU);
					Sb.Append(Dtal1.SIMI);
					Sb.Append(Dtal1.BTN);
					Sb.Append(Dtal1.KYU);
					Sb.Append(Dtal1.YOTEIBI);
					Sb.Append(Dtal1.YOTEIJI);
					Array=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Dtal.Write(Array, 0, Array.Length);
					Dtal.WriteByte(0x0D); //ﾌｧｲﾙに出力CR
					Dtal.WriteByte(0x0A); //ﾌｧｲﾙに出力LF
				}
				// All rows for one slip go through this single open stream.
				Dtal.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[DtalWrite]");
				return false;
			}
			return true;
		}
		//---------------------------------------------------------
		//取引先データ（締後入金，今月入金，ポイント残，最終日付）更新
		public void ClientUpdate()
		{
			// The record is read again here, so the payment is added to what the file holds now
			// rather than to the values read at load.
			byte[] buff1=new byte[com.MyLib.ClientLen+2];
			byte[] buff2=new byte[com.MyLib.ClientLen+2];
			StringBuilder Sb=new StringBuilder("");
			int l;
			int sNyukin=0;
			int uNyukin=0;
			try
			{
				// ReadWrite with FileShare.Read lets others read the file but not write it during
				// the update.
				System.IO.FileStream Client=new System.IO.FileStream(Path+"/client.txt",
					System.IO.FileMode.Open,
					System.IO.FileAccess.ReadWrite,
                    System.IO.FileShare.Read);
				try
				{
					Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2), System.IO.SeekOrigin.Begin); //請求先ポインタの位置に移動
					Client.Read(buff1, 0, com.MyLib.ClientLen+2);
					// Same offsets as ClientGet: 250 after-closing payments, 274 this month's
					// payments, 226 point balance.
					sNyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 250, 8).Trim()); //締後入金
					uNyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 274, 8).Trim()); //今月入金
					PointZan=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 226, 8).Trim()); //ポイント残
					
					// Example: 3,000 already paid after closing plus a 7,500 payment gives 10,500,
					// written as 00010500.
					sNyukin +=int.Parse(Head1.NYUKIN); //締後入金の算出
					uNyukin +=int.Parse(Head1.NYUKIN); //今月入金の算出
					// Points used are subtracted from the balance just read from the file.
					PointZan -=Point;
					// Eight characters per field: eight digits, or a minus sign and seven digits.
					f=sNyukin<0 ? "0000000":"00000000";
					l=Sb.Length;
					Sb.Remove(0, l); //クリア
					Sb.Append(sNyukin.ToString(f)); //締後入金
					// Each value overwrites only its own bytes in the record; the other bytes stay
					// untouched.
					Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+250, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が250の位に移動
					buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Client.Write(buff2, 0, buff2.Length); //250の位へ8byte書込み
					f=uNyukin<0 ? "0000000":"00000000";
					l=Sb.Length;
					Sb.Remove(0, l); //クリア
					Sb.Append(uNyukin.ToString(f)); //今月入金
					Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+274, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が274の位に移動
					buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Client.Write(buff2, 0, buff2.Length); //274の位へ8byte書込み

					f=PointZan<0 ? "0000000":"00000000";
					l=Sb.Length;
					Sb.Remove(0, l); //クリア
					Sb.Append(PointZan.ToString(f)); //ポイント残を取引先マスターに書込み
					Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+226, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が226の位置に移動
					buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Client.Write(buff2, 0, buff2.Length); //226の位へ8byte書込み
					
					l=Sb.Length;
					Sb.Remove(0, l);//クリア
					Sb.Append(Head1.UKEBI); //伝票日付
					// The slip date is written at offset 206.
					Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+206, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が206の位置に移動
					buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
					Client.Write(buff2, 0, buff2.Length); //206の位へ8byte書込み
				}
				catch(Exception ex)
				{
					// Errors after the open are reported here, and the finally block still closes
					// the file.
					System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[ClientUpdate : Rewrite]");
				}
				finally
				{
					Client.Close();
				}
			}
			catch(Exception e)
			{
				// Reached only when the file cannot be opened.
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[ClientUpdate : Open]");
			}
		}	
		//---------------------------------------------------------
		//取引先データ（締後入金）更新
		public void xxClientUpdate()
		{
			byte[] buff1=new byte[com.MyLib.ClientLen+2];
			byte[] buff2=new byte[com.MyLib.ClientLen+2];
			StringBuilder Sb=new StringBuilder("");
			int l;
			int sNyukin=0;
			int uNyukin=0;
			try
			{
				System.IO.FileStream Client=new System.IO.FileStream(Path+"/client.txt",
					System.IO.FileMode.Open,
					System.IO.FileAccess.ReadWrite,
                    System.IO.FileShare.Read);
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2), System.IO.SeekOrigin.Begin); //請求先ポインタの位置に移動
				Client.Read(buff1, 0, com.MyLib.ClientLen+2);
				sNyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 250, 8).Trim()); //締後入金
				uNyukin=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 274, 8).Trim()); //今月入金
				PointZan=int.Parse(System.Text.Encoding.UTF8.GetString(buff1, 226, 8).Trim()); //ポイント残
				
				sNyukin +=int.Parse(Head1.NYUKIN); //締後入金の算出
				uNyukin +=int.Parse(Head1.NYUKIN); //今月入金の算出
				PointZan -=Point;
				f=sNyukin<0 ? "0000000":"00000000";
				l=Sb.Length;
				Sb.Remove(0, l); //クリア
				Sb.Append(sNyukin.ToString(f)); //締後入金
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+250, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が250の位に移動
				buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
				// Writes the after-closing payment total at offset 250.
				Client.Write(buff2, 0, buff2.Length); //250の位へ8byte書込み

				f=uNyukin<0 ? "0000000":"00000000";
				l=Sb.Length;
				Sb.Remove(0, l); //クリア
				Sb.Append(uNyukin.ToString(f)); //今月入金
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+274, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が274の位に移動
				buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());

				f=PointZan<0 ? "0000000":"00000000";
				l=Sb.Length;
				Sb.Remove(0, l); //クリア
				Sb.Append(PointZan.ToString(f)); //ポイント残
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+226, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が226の位置に移動
				buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());

				l=Sb.Length;
				Sb.Remove(0, l); //クリア
				Sb.Append(Head1.UKEBI); //伝票日付
				Client.Seek((Cl_P-1)*(com.MyLib.ClientLen+2)+206, System.IO.SeekOrigin.Begin); //請求先ポインタの位置が206の位置に移動
				buff2=System.Text.Encoding.UTF8.GetBytes(Sb.ToString());
				Client.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[ClientUpdate]");
			}
		}	
		/*---------------------------------------------------------*/
		//領収証の印刷（No.文字間隔大,顧客文字間隔大）
		public bool PrintJob2()
		{
			// Builds the receipt as bytes in print.txt; the caller sends the file to the printer
			// only when this returns true.
			int L;
			string S="";
			int Sa, Sa2;
			com.EscP EscPPrint=new com.EscP();
			EscPPrint.Path=this.Path;
			System.IO.BinaryWriter PrintFile=null; //10/02/02追加
			//------印刷設定------
			try
			{
				StringBuilder sbWork=new StringBuilder(72);
				// File.Create replaces any earlier print.txt.
				PrintFile=new System.IO.BinaryWriter(System.IO.File.Create(Path+"/print.txt"), Encoding.ASCII);
				EscPPrint.EscpMode(PrintFile);
				EscPPrint.EscpInitial(PrintFile);
				EscPPrint.EscpAnkPitch(PrintFile, 0);
				EscPPrint.EscpKanjiPitch(PrintFile, 0, 0);
				EscPPrint.EscpKanjiMode(PrintFile);
				EscPPrint.Escp4TimesSet(PrintFile, 1);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				// The title is written between Escp4TimesSet(1) and Escp4TimesSet(0).
				sbWork.Append("　　領収証");
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.Escp4TimesSet(PrintFile, 0);
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A); //改行
				PrintFile.Write((byte)0x0A);
				
				// One receipt line per entry in Corp2.
				for (int j=0;j < Corp2.Count;j++)
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					sbWork.Append(Corp2[j]);
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				EscPPrint.EscpKanjiMode(PrintFile);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append("                      ");
				// "#######" drops leading zeros, e.g. 0000123 prints as No.123.
				sbWork.Append("No."+int.Parse(Head1.DENNO).ToString("#######"));
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A);
				EscPPrint.EscpKanjiMode(PrintFile);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append(Head1.KNAME.Trim()+"　様");
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A);
				EscPPrint.EscpKanjiMode(PrintFile);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				// UKEBI is eight digits in yyyyMMdd form and UKEJI six digits in HHmmss form, both
				// from Common; only the hours and minutes are printed.
				sbWork.Append(Head1.UKEBI.Substring(0, 4)+"年"+Head1.UKEBI.Substring(4, 2)+"月"+Head1.UKEBI.Substring(6, 2) + "日 ");
				DateTime Now=DateTime.ParseExact(
					Head1.UKEBI,
					"yyyyMMdd",
					null);
				// The day of the week comes from the current culture's abbreviation.
				sbWork.Append("(" + Now.ToString("ddd") + ") ");
				sbWork.Append(Head1.UKEJI.Substring(0,2)+":"+Head1.UKEJI.Substring(2,2));
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A);
				
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append("--------------------------------");
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				PrintFile.Write((byte)0x0A);
				
				EscPPrint.EscpKanjiMode(PrintFile);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				// A zero payment prints a blank caption instead of the amount title.
				Sa=int.Parse(Head1.NYUKIN);
				if (Sa!=0)
				{
					sbWork.Append("　　御入金額");
				}
				else
				{
					sbWork.Append("　　　　　　");
				}
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A);
				
				EscPPrint.EscpWide(PrintFile, 1);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				Sa=int.Parse(Head1.NYUKIN);
				if (Sa!=0)
				{
					// Right-aligns into ten characters. For 12,345 the formatted text is 6 long
					// and the padded string 18 long, so Substring(8) keeps the last 10.
					Sa2=Sa.ToString("#,###,###").Length;
					S="           \\"+Sa.ToString("#,###,###");
					S=S.Substring(Sa2+1+1);
					sbWork.Append("  "+S+"-");
				}
				else
				{
					sbWork.Append("  ");
				}
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpWide(PrintFile, 0);
				PrintFile.Write((byte)0x0A);
				//罫線
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append("--------------------------------");
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				PrintFile.Write((byte)0x0A);
				// When cash received is non-zero it is printed on the breakdown heading.
				// Substring(Sa2+1) leaves nine characters, e.g. 500 becomes six spaces followed by
				// 500.
				Sa=int.Parse(Head1.AZUKARI);
				if (Sa!=0)
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					Sa2=Sa.ToString("#,###,###").Length;
					S="          "+Sa.ToString("#,###,###");
					S=S.Substring(Sa2+1);
					sbWork.Append("内訳　預り金"+S+"円");
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				else
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					sbWork.Append("内訳");
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				// Same nine-character alignment as above, printed only when the discount is
				// non-zero.
				if (Nebiki!=0)
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					Sa2=Nebiki.ToString("#,###,###").Length;
					S="          "+Nebiki.ToString("#,###,###");
					S=S.Substring(Sa2+1);
					sbWork.Append("　　入金値引"+S+"円");
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				if (Point!=0)
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					Sa2=Point.ToString("#,###,###").Length;
					S="          "+Point.ToString("#,###,###");
					S=S.Substring(Sa2+1);
					// The caption matches the mode chosen for the screen; with any other mode only
					// the amount is printed.
					if (PointSiyo==1)
					{
						sbWork.Append("ポイント値引"+S+"円");
					}
					else if (PointSiyo==2)
					{
						sbWork.Append("　プリペイド"+S+"円");
					}
					else
					{
						sbWork.Append(S+"円");
					}
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				// Change is printed only when positive, matching disp.
				if (Oturi>0)
				{
					EscPPrint.EscpKanjiMode(PrintFile);
					L=sbWork.Length;
					sbWork.Remove(0, L);//クリア
					Sa2=Oturi.ToString("#,###,###").Length;
					S="          "+Oturi.ToString("#,###,###");
					S=S.Substring(Sa2+1);
					sbWork.Append("　　　お釣り"+S+"円");
					EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
					EscPPrint.EscpKanjiOff(PrintFile);
					PrintFile.Write((byte)0x0A);
				}
				//罫線
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append("--------------------------------");
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				PrintFile.Write((byte)0x0A);
				EscPPrint.EscpKanjiMode(PrintFile);
				L=sbWork.Length;
				sbWork.Remove(0, L);//クリア
				sbWork.Append("担当："+TantoName);
				EscPPrint.UTF8ToSJIS(PrintFile, sbWork.ToString());
				EscPPrint.EscpKanjiOff(PrintFile);
				PrintFile.Write((byte)0x0A);
				//改行
				PrintFile.Write((byte)0x0A);
				PrintFile.Write((byte)0x0A);
				PrintFile.Write((byte)0x0A);

				// 0x0C is a form feed and ends the page.
				PrintFile.Write((byte)0x0C); //ページ送り
				PrintFile.Close();
			}
			catch(Exception e)
			{
				// On failure, the writer is closed with any close error ignored, so the original
				// message is the one shown.
				try {
                    if (PrintFile != null)
                    {
                        PrintFile.Close();
                    }
                }
				catch{}
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[PrintJob2]");
				return false;
			}
			EscPPrint=null;
			return true;
		}
		//---------------------------------------
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the bottom panel blocks a second click while the form closes.
			this.plBottom.Enabled=false;
			this.Close();
		}
		#region「登録」ボタンをクリックした時のイベント処理
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			int I=0;
			System.Windows.Forms.DialogResult result=System.Windows.Forms.MessageBox.Show(
				"入金処理を実行しても。\r\nよろしいですか？　　　　",
				"確認",
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Question,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
			if (result==System.Windows.Forms.DialogResult.Yes)
			{
				// Example: payment 6,500 + points 500 + discount 0 gives NYUKIN 7,000.
				f=(Syukin+Point+Nebiki)<0 ? "000000":"0000000";
				Head1.NYUKIN=(Syukin+Point+Nebiki).ToString(f); //入金額
				I=int.Parse(Head1.NYUKIN);
				// A zero total is refused with a message, and nothing is written.
				if (I!=0)
				{
					// BtnSw blocks a second registration if the button or the menu item fires
					// again before the form closes.
					if (!BtnSw)
					{
					   BtnSw=true;
						this.plBottom.Enabled=false;
						// Common must run first, because it stamps DENNO, UKEBI and UKEJI, which
						// the detail rows, the header, the client update and the receipt all use.
						// Each write step catches and shows its own errors; when the detail or
						// the header cannot be written, nothing more is saved or printed.
						Common();
						// The detail is written before the header, so when only the header write
						// fails, the detail rows remain in dtal.txt.
						if (!DtalWrite() || !HeadWrite())
						{
							this.Close();
							return;
						}
						// ClientUpdate shows its own errors and returns nothing, so the steps
						// below run either way.
						ClientUpdate();
						//伝票番号
						com.IniLib Ini1=new com.IniLib(); //伝票番号（INIﾌｧｲﾙを変更）
						// The next slip number is saved before printing, so a print failure does
						// not hold it back.
						Ini1.DenNo=DenNo+1;
						Ini1.DenNoWrite(Path);
						Ini1=null;
						// The receipt is built from Head1, so it has to follow Common and the
						// NYUKIN assignment above. BlueToothOut is then called with the same Path
						// that print.txt was written under, and only when it was written.
						if (PrintJob2())
						{
							com.PrintLib PrintLib1=new com.PrintLib(); //BlueToothプリンター追加
							PrintLib1.BlueToothOut(Path);
							PrintLib1=null;
						}
						this.Close();
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("入金額がありません", "エラー");
				}
			}
		}
		#endregion
		private void button_Genkin_Click(object sender, System.EventArgs e)
		{
			int I=0;
			string S="";
			// The panel stays disabled while the calculator dialog is open.
			this.plFill.Enabled=false;
			S="預り金";
			I=int.Parse(Head1.AZUKARI); //預り金を変数に代入
			com.frmCalc frmCalc=new com.frmCalc(S, I, true);
			frmCalc.ShowDialog();
			// NewVal is read once ShowDialog returns.
			I=frmCalc.NewVal; //入力した預り金を代入
			frmCalc.Dispose();
			f=I<0 ? "000000":"0000000";
			Head1.AZUKARI=I.ToString(f); //預り金
			// Example: 10,000 received against a 7,000 payment gives 3,000 change; less than the
			// payment gives 0.
			Oturi=int.Parse(Head1.AZUKARI)-Syukin;
			if(Oturi<0)Oturi=0;
			disp();
			this.plFill.Enabled=true;
		}
		private void button_Point_Click(object sender, System.EventArgs e)
		{
			int I=0;
			string S="";
			this.plFill.Enabled=false;
			S="ポイント";
			I=Point; //ポイントを変数に代入
			com.frmCalc frmCalc=new com.frmCalc(S, I, true);
			frmCalc.ShowDialog();
			I=frmCalc.NewVal; //入力したポイントを代入
			frmCalc.Dispose();
			frmCalc=null;
			// An amount above the stored balance is rejected, and Point keeps its old value.
			if(I>PointZan)
			{
				System.Windows.Forms.MessageBox.Show("ポイント残がありません", "エラー");
			}
			else
			{
				Point=I;
				// Resets the payment to the proposed amount minus deductions, replacing any amount
				// typed earlier; e.g. 10,000 - 3,000 - 500 = 6,500.
				Syukin=S_Zenkai-S_Nyukin-(Point+Nebiki);
				if(Syukin<0)Syukin=0;
				Oturi=int.Parse(Head1.AZUKARI)-Syukin;
				if(Oturi<0)Oturi=0;
				disp();
			}
			this.plFill.Enabled=true;
		}
		
		private void frmNyukin_Load(object sender, System.EventArgs e)
		{
			// Runs after the constructor, once init has set Path and the caller has set Cl_P and
			// KNAME.
			ClientGet();
			disp();
			this.Text=KNAME;
		}

		private void button_Nebiki_Click(object sender, System.EventArgs e)
		{
			int I=0;
			string S="";
			this.plFill.Enabled=false;
			S="入金値引";
			I=Nebiki; //値引きを変数に代入
			com.frmCalc frmCalc=new com.frmCalc(S, I, true);
			frmCalc.ShowDialog();
			I=frmCalc.NewVal; //入力した値引きを代入
			frmCalc.Dispose();
			// The discount is not checked against any balance; instead the payment below is
			// clamped at zero.
			Nebiki=I;
			Syukin=S_Zenkai-S_Nyukin-(Point+Nebiki);
			if(Syukin<0)Syukin=0;
			Oturi=int.Parse(Head1.AZUKARI)-Syukin;
			if(Oturi<0)Oturi=0;
			disp();
			this.plFill.Enabled=true;
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			// The panel is split into seven equal rows. Example: height 188 gives H 26, so row 3
			// labels sit at 1+78+5=84 with height 24.
			int H=plFill.Height/7;
			label_S_Zenkai0.Height=H-2;
			// Row 0 uses 6, the same value as 1+H*0+5.
			label_S_Zenkai0.Top=6;
			label_S_Zenkai.Height=H-2;
			label_S_Zenkai.Top=6;
			label_S_Uriage0.Height=H-2;
			label_S_Uriage0.Top=1+H+5;
			label_S_Uriage.Height=H-2;
			label_S_Uriage.Top=1+H+5;
			label_S_Nyukin0.Height=H-2;
			label_S_Nyukin0.Top=1+H*2+5;
			label_S_Nyukin.Height=H-2;
			label_S_Nyukin.Top=1+H*2+5;
			label_Seikyu0.Height=H-2;
			label_Seikyu0.Top=1+H*3+5;
			label_Seikyu.Height=H-2;
			label_Seikyu.Top=1+H*3+5;
			label_PointZan0.Height=H-2;
			label_PointZan0.Top=1+H*4+5;
			label_PointZan.Height=H-2;
			label_PointZan.Top=1+H*4+5;
			label_U_Uriage0.Height=H-2;
			label_U_Uriage0.Top=1+H*5+5;
			label_U_Uriage.Height=H-2;
			label_U_Uriage.Top=1+H*5+5;
			label_U_Nyukin0.Height=H-2;
			label_U_Nyukin0.Top=1+H*6+5;
			label_U_Nyukin.Height=H-2;
			label_U_Nyukin.Top=1+H*6+5;

			// The right column uses rows 0 to 4, and each button sits 5 pixels above its value
			// label.
			button_Nebiki.Height=H-2;
			button_Nebiki.Top=1;
			label_Nebiki.Height=H-2;
			label_Nebiki.Top=6;
			button_Point.Height=H-2;
			button_Point.Top=1+H;
			label_Point.Height=H-2;
			label_Point.Top=1+H+5;
			button_Nyukin.Height=H-2;
			button_Nyukin.Top=1+H*2;
			label_Nyukin.Height=H-2;
			label_Nyukin.Top=1+H*2+5;
			button_Genkin.Height=H-2;
			button_Genkin.Top=1+H*3;
			label_Genkin.Height=H-2;
			label_Genkin.Top=1+H*3+5;
			button_Oturi.Height=H-2;
			button_Oturi.Top=1+H*4;
			label_Oturi0.Height=H-2;
			label_Oturi0.Top=1+H*4+5;
			label_Oturi.Height=H-2;
			label_Oturi.Top=1+H*4+5;
		}

		private void button_Oturi_Click(object sender, System.EventArgs e)
		{
			int I=0;
			string S="";
			this.plFill.Enabled=false;
			S="お釣り";
			I=Oturi; //お釣りを変数に代入
			com.frmCalc frmCalc=new com.frmCalc(S, I, true);
			frmCalc.ShowDialog();
			I=frmCalc.NewVal; //入力したお釣りを代入
			frmCalc.Dispose();
			Oturi=I;
			// This works backwards from the change: payment = cash received - change, e.g. 10,000
			// - 3,000 = 7,000.
			Syukin=int.Parse(Head1.AZUKARI)-Oturi;
			if(Syukin<0)Syukin=0;
			disp();
			this.plFill.Enabled=true;
		}

		private void button_Nyukin_Click(object sender, System.EventArgs e)
		{
			int I=0;
			string S="";
			this.plFill.Enabled=false;
			S="入金額";
			I=Syukin; //入金額を変数に代入
			com.frmCalc frmCalc=new com.frmCalc(S, I, true);
			frmCalc.ShowDialog();
			I=frmCalc.NewVal; //入力した入金額を代入
			frmCalc.Dispose();
			Syukin=I;
			f=Syukin<0 ? "000000":"0000000";
			// Cash received is set equal to the new payment, so the change computed below comes
			// out 0.
			Head1.AZUKARI=Syukin.ToString(f);
			Oturi=int.Parse(Head1.AZUKARI)-Syukin;
			if(Oturi<0)Oturi=0;
			disp();
			this.plFill.Enabled=true;
		}
    }
}
