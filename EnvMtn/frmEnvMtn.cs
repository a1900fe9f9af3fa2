/*
 * Loads settings through IniLib into the text array Val, shows seven rows a page on a painted
 * panel, lets a tapped row be edited in the calculator or frmMojiInput, and on 登録 writes every row
 * back. Item, Fld and Val share one row index: init fills Fld by reflection on Item's names and
 * reads each value as text. The Load handler may close the form before it shows, when a password
 * is set and the entry fails. Every close sets ProgID to "Menu5", which frmMenu5 pairs with
 * "EnvMtn".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using com;

namespace EnvMtn
{
	/// <summary>
	/// 環境設定。env.ini・exchhost.ini・exchpath.ini・meisyo.ini・pw.ini・datapath.ini の値を
	/// 一覧で表示し、タップで変更、登録で書き込む。
	/// </summary>
	public class frmEnvMtn : System.Windows.Forms.Form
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
		/// Set only in frmEnvMtn_Closing, to "Menu5".
		/// </summary>
		public string ProgID;
		private int windowWidth;
		private int windowHeight;
		private int iWidth;
		private int iHeight;
		/// <summary>
		/// Set by frmEnvMtn_Resize: 11 when the form is at least 400 high (Height / 80 &gt; 4),
		/// otherwise 9; a 268-high form gives 268 / 80 = 3, so 9.
		/// </summary>
		private int iFont = 9;

		//クラス　変数宣言
		private int  Yoko = 6;
		private int  Tate = 7;
		/// <summary>
		/// Text margin in pixels from a row's left and top edges, and from the right edge for the
		/// value.
		/// </summary>
		private int mx = 2;
		private int my = 2;
		/// <summary>
		/// 1-based; row i of the page is item (Now_Page - 1) * Tate + i.
		/// </summary>
		private int Now_Page = 1;
		private string Path;
		private IniLib il;

		// 一行に一項目：IniLib のフィールド名と名称。int のフィールドは電卓、それ以外は文字入力。
		// ExchPath と DataPath は IniLib にフィールドがなく、GetExchPath・GetPath の値を持つ。
		private string[,] Item = {
			{"Interface",		"ｲﾝﾀｰﾌｪｰｽ"},
			{"TankaDisp",		"単価表示"},
			{"Denpyo1",			"預かり伝票発行"},
			{"Denpyo2",			"店頭用控え発行"},
			{"Denpyo3",			"口分伝票発行"},
			{"ZeiHasu",			"消費税端数"},
			{"WaribikiHoho",	"割引方法"},
			{"PointSiyo",		"ポイント使用"},
			{"Ryoritu",			"料率"},
			{"UtizeiDisp",		"内税表示"},
			{"YoteiDisp",		"予定日表示"},
			{"ComX",			"通信ポート"},
			{"NebikiHoho",		"値引方法"},
			{"Dengon",			"伝言表示"},
			{"GenkinInit",		"現金支払初期値表示"},
			{"Turisen",			"釣銭線表示"},
			{"NyukinNebiki",	"入値値引問合"},
			{"ZanDisp",			"残高表示"},
			{"TagPrint",		"タグ印字"},
			{"NebikiFuka",		"値引不可"},
			{"WaribikiHasu",	"割引端数"},
			{"Zeiritu",			"税率"},
			{"ExchIP",			"データ交信相手ＩＰアドレス"},
			{"ExchPort",		"データ交信相手ポート番号"},
			{"ExchPath",		"データ交換パス"},
			{"DataPath",		"データパス"},
			{"KizuName",		"傷部分称"},
			{"SimiName",		"しみ部分称"},
			{"BotanName",		"ボタン部分称"},
			{"Pw",				"パスワード"}
		};
		private FieldInfo[] Fld;
		private string[] Val;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmEnvMtn()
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
			this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			// 
			// menuItem1
			// 
			this.mainMenu1.MenuItems.Add(menuItem1);
			this.mainMenu1.MenuItems.Add(menuItem2);
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "登録";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// frmEnvMtn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmEnvMtn";
			this.Text = "環境設定";
			this.Load += new System.EventHandler(this.frmEnvMtn_Load);
			this.Resize += new System.EventHandler(this.frmEnvMtn_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmEnvMtn_Closing);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every value is read into Val as text: an int field as its number, a missing line of a
		/// text file as "". Fld holds each row's IniLib field, null for ExchPath and DataPath.
		/// </summary>
		public void init()
		{
			// The four reads fill il's fields, so they must run before the loop below reads them
			// by reflection.
			il   = new IniLib();
			Path = il.GetPath();
			il.EnvRead(Path);
			il.GetExchHost(Path);
			il.GetMeisyo(Path);
			il.GetPw(Path);

			// One entry per Item row, 30 in all.
			Val = new string[Item.GetLength(0)];
			Fld = new FieldInfo[Val.Length];
			for(int i=0;i<Val.Length;i++){
				Fld[i] = typeof(IniLib).GetField(Item[i,0]);
				if(Fld[i] != null){
					Val[i] = Convert.ToString(Fld[i].GetValue(il));
				}
				else if(Item[i,0].Equals("ExchPath")){
					Val[i] = il.GetExchPath(Path);
				}
				else{
					// Any row without a public IniLib field that is not ExchPath lands here and
					// shows the data path.
					Val[i] = Path;
				}
			}
		}

		/// <summary>
		/// Runs before the form shows. With a password in pw.ini, a wrong entry or 中止 closes the
		/// screen at once.
		/// </summary>
		private void frmEnvMtn_Load(object sender, System.EventArgs e)
		{
			// With no password, or only blanks, the screen opens with no prompt.
			if(il.Pw == null || il.Pw.Trim().Equals("")){
				return;
			}
			MojiInput.frmMojiInput Moji1 = new MojiInput.frmMojiInput();
			Moji1.Text  = "環境設定";
			Moji1.Moji  = "";
			Moji1.PwFlg = true;
			Moji1.disp();
			Moji1.ShowDialog();
			string Moji = Moji1.Moji;
			string KBN  = Moji1.Ret;
			Moji1.Dispose();

			// Moji comes back padded to 15 with spaces.
			if(!Moji.Trim().Equals(il.Pw.Trim())){
				// 中止 closes without the error message; only a confirmed wrong entry shows it.
				if(KBN.Equals("ok")){
					MessageBox.Show("パスワードが違います","エラー");
				}
				this.Close();
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false ;
			this.Close();
		}

		/// <summary>
		/// Puts every value back into il and writes all the files to the data path in use. A new
		/// data path is written to datapath.ini only when it changed, and takes effect at the next
		/// start.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false ;
			string ExchPath = "";
			string DataPath = Path;
			for(int i=0;i<Val.Length;i++){
				if(Fld[i] == null){
					if(Item[i,0].Equals("ExchPath")) ExchPath = Val[i];
					else DataPath = Val[i];
				}
				else if(Fld[i].FieldType == typeof(int)){
					// For int rows Val holds text from Convert.ToString in init or from the
					// calculator's NewVal.
					Fld[i].SetValue(il, int.Parse(Val[i]));
				}
				else{
					Fld[i].SetValue(il, Val[i]);
				}
			}
			// All of these go to the data path read at init, even when DataPath was changed on
			// this screen.
			il.EnvWrite(Path);
			il.SetExchHost(Path);
			il.SetExchPath(Path, ExchPath);
			il.SetMeisyo(Path);
			il.SetPw(Path);
			// != on strings compares contents, so retyping the same path leaves datapath.ini
			// alone.
			if(DataPath != Path){
				il.SetPath(DataPath);
			}
			this.Close();
		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			if(Now_Page > 1){
				Now_Page--;
				plFill.Refresh();
			}
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			// Page count rounded up: 30 rows at 7 a page gives (30 + 6) / 7 = 5 pages, the last
			// holding 2 rows.
			if(Now_Page < (Val.Length + (Tate-1) )/Tate){
				Now_Page++;
				plFill.Refresh();
			}
		}

		/// <summary>
		/// A tap on a row opens the calculator for a number and frmMojiInput for a text (masked
		/// for the password). 中止 in either keeps the old value.
		/// </summary>
		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int i = (Now_Page-1)*Tate + e.Y/iHeight;
			// With a 228-high panel iHeight is 32, so a tap at y 224 to 227 gives row 7 and is
			// ignored.
			if(e.Y/iHeight >= Tate || i >= Val.Length){
				return;
			}
			if(Fld[i] != null && Fld[i].FieldType == typeof(int)){
				com.frmCalc f = new com.frmCalc(Item[i,1], int.Parse(Val[i]), true);
				f.ShowDialog();
				Val[i] = f.NewVal.ToString();
				f.Dispose();
			}
			else{
				MojiInput.frmMojiInput Moji1 = new MojiInput.frmMojiInput();
				Moji1.Text  = Item[i,1];
				Moji1.Moji  = Val[i];
				Moji1.PwFlg = Item[i,0].Equals("Pw");
				Moji1.disp();
				Moji1.ShowDialog();
				if(Moji1.Ret.Equals("ok")){
					// Trim drops the padding that frmMojiInput adds, and with it any leading or
					// trailing blanks typed on purpose.
					Val[i] = Moji1.Moji.Trim();
				}
				Moji1.Dispose();
			}
			plFill.Refresh();
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(System.Drawing.Color.White);
			Font font1 = new Font("Tahoma", iFont, FontStyle.Bold);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			String tmp;

			for(int i =0;i<Tate;i++){
				int idx = (Now_Page-1)*Tate + i;
				if(idx < Val.Length){
					// 名称を上段に、値を下段の右寄せに。パスワードは＊で隠す。
					g.DrawString(Item[idx,1] , font1, new SolidBrush(Color.Black),mx, (my + i * iHeight ));
					// The mask has one asterisk per character, so it shows the password's length.
					tmp = Item[idx,0].Equals("Pw") ? new String('*', Val[idx].Length) : Val[idx];
					// Far alignment makes the text end at the given x, 2 pixels in from the row's
					// right edge (238 on a 240 panel).
					g.DrawString(tmp , font1, new SolidBrush(Color.Black),iWidth*Yoko - mx, (my + i * iHeight + iHeight/2 ),sf);
					g.DrawRectangle(new Pen(Color.Black),0,i*iHeight,iWidth * Yoko,iHeight);
				}
			}
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight= plFill.Height;
			// A 240x228 panel gives cells 40 wide and 32 high.
			iWidth = windowWidth  / Yoko;
			iHeight= windowHeight / Tate;
		}

		private void frmEnvMtn_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Set on every close: 登録, 中止, or a wrong password.
			ProgID = "Menu5";
		}

		private void frmEnvMtn_Resize(object sender, System.EventArgs e)
		{
			if(Height /80 >4){
				iFont = 11;
			}
			else{
				iFont = 9;
			}
		}
	}
}
