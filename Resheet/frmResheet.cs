/*
 * Runs a single deposit slip from item entry to a saved and printed record. InitSeldisp must run
 * before the form is shown, because it loads Path, the tax settings and the slip and tag counters,
 * and it creates the Dtal1 rows that WashSel fills in place. After that, each button or row tap
 * changes Dtal1, dmax or the slip-level inputs and then calls Disp, which runs Keisan to renumber
 * tags and rebuild every total before both panels repaint. Dtal1[0..dmax) are the live rows, and
 * the slots after them are spare rows that WashSel can write into. Confirming runs Keisan again,
 * then Save, then the print for DenNo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using com;

namespace Resheet
{
	/// <summary>
	/// 預り伝票。ClientSel が KBAN, KNAME, Cl_P を入れて InitSeldisp を呼び、Ret0 が "ok" なら表示する。
	/// 確定で head.txt / dtal.txt / denno.ini / tagno.ini / client.txt を書いて伝票を印刷する。
	/// </summary>
	public class frmResheet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonNebiki;
		private System.Windows.Forms.Button buttonWari;
		private System.Windows.Forms.Button buttonGenkin;
		private System.Windows.Forms.Button buttonYotei;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plTotal;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonDw;

		public string KBAN = "";			// 得意先番号（4桁）
		public string KNAME = "";			// 得意先名（45バイト）
		public int Cl_P = 0;				// client.txt のレコード番号
		public string Ret0 = "can";			// InitSeldisp の結果
		public string Ret = "can";			// 確定で "ok"

		private string Path;
		private int NebikiFuka;
		private int ZeiHasu;
		private int Zeiritu;
		private int DenNo;
		/// <summary>
		/// Keisan restarts numbering here on every pass, so editing rows never shifts the first tag
		/// of the slip.
		/// </summary>
		private int TagNo;					// この伝票の最初のタグ（tagno.ini）
		private int TagSt;					// 次の空きタグ
		/// <summary>
		/// Dtal1 holds 78 slots for the whole session, and dmax counts how many of them from index
		/// 0 are real rows.
		/// </summary>
		private Dtal[] Dtal1;
		private int dmax = 0;

		// 伝票単位の入力
		private int Nebiki = 0;
		private int Ritu = 0;
		private int Genkin = 0;
		private string Yoteibi = "00000000";
		private string Yoteiji = "000000";

		// 集計
		private int Tensu, Kingaku, Waribiki, Zei, Gokei, Nyukin;

		/// <summary>
		/// Tate rows per page and Yoko width units per row; iWidth and iHeight are derived from
		/// these in plFill_Resize.
		/// </summary>
		private int Tate = 4;
		private int Yoko = 6;
		private int Now_Page = 1;
		private int iWidth;
		private int iHeight;
		private int iFont = 9;
		private int mx = 2;
		private int my = 2;

		public frmResheet()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plTop = new System.Windows.Forms.Panel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonNebiki = new System.Windows.Forms.Button();
			this.buttonWari = new System.Windows.Forms.Button();
			this.buttonGenkin = new System.Windows.Forms.Button();
			this.buttonYotei = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plTotal = new System.Windows.Forms.Panel();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonDw = new System.Windows.Forms.Button();
			this.plTop.SuspendLayout();
			this.plBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			this.menuItem2.Text = "確定";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plTop：追加 値引 割引 現金 予定
			// 
			Button[] bt = { this.buttonAdd, this.buttonNebiki, this.buttonWari, this.buttonGenkin, this.buttonYotei };
			string[] cap = { "追加", "値引", "割引", "現金", "予定" };
			for (int i = 0; i < bt.Length; i++)
			{
				bt[i].Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
				bt[i].Location = new System.Drawing.Point(2 + i * 46, 2);
				bt[i].Size = new System.Drawing.Size(44, 28);
				bt[i].TabStop = false;
				bt[i].Text = cap[i];
				this.plTop.Controls.Add(bt[i]);
			}
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonNebiki.Click += new System.EventHandler(this.buttonNebiki_Click);
			this.buttonWari.Click += new System.EventHandler(this.buttonWari_Click);
			this.buttonGenkin.Click += new System.EventHandler(this.buttonGenkin_Click);
			this.buttonYotei.Click += new System.EventHandler(this.buttonYotei_Click);
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 32);
			// 
			// plFill：明細
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 32);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 132);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
			// 
			// plTotal：合計欄
			// 
			this.plTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plTotal.Location = new System.Drawing.Point(0, 164);
			this.plTotal.Name = "plTotal";
			this.plTotal.Size = new System.Drawing.Size(240, 64);
			this.plTotal.Paint += new System.Windows.Forms.PaintEventHandler(this.plTotal_Paint);
			// 
			// plBottom：▲ 中止 確定 ▼
			// 
			this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonUp.Location = new System.Drawing.Point(3, 3);
			this.buttonUp.Size = new System.Drawing.Size(32, 32);
			this.buttonUp.TabStop = false;
			this.buttonUp.Text = "▲";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(62, 3);
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(123, 3);
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "確定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDw.Location = new System.Drawing.Point(205, 3);
			this.buttonDw.Size = new System.Drawing.Size(32, 32);
			this.buttonDw.TabStop = false;
			this.buttonDw.Text = "▼";
			this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
			this.plBottom.Controls.Add(this.buttonUp);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonDw);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// frmResheet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plTotal);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmResheet";
			this.Text = "預り伝票";
			this.Resize += new System.EventHandler(this.frmResheet_Resize);
			this.plTop.ResumeLayout(false);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 設定と伝票番号・タグ番号を読み、WashSel で品物を選ばせる。選ばれれば Ret0 = "ok"。
		/// </summary>
		public void InitSeldisp()
		{
			IniLib il = new IniLib();
			Path = il.GetPath();
			il.EnvRead(Path);
			NebikiFuka = il.NebikiFuka;
			ZeiHasu = il.ZeiHasu;
			Zeiritu = il.Zeiritu;
			il.DenNoRead(Path);
			DenNo = il.DenNo;
			il.TagNoRead(Path);
			TagNo = il.TagNo;
			// TagSt starts equal to TagNo, so a slip with no tagged rows writes the unchanged tag
			// number back to tagno.ini.
			TagSt = TagNo;

			// RePrint は１伝票80行まで：値引・割引の２行を残す
			Dtal1 = new Dtal[78];
			// Each slot is filled in advance with zero-valued fields, because WashSel writes into
			// these objects and int.Parse is later run on their numeric strings.
			for (int i = 0; i < Dtal1.Length; i++)
			{
				Dtal1[i] = DtalZero();
			}
			WashOpen();
			// The slip counts as opened only if WashSel added at least one row.
			Ret0 = dmax > 0 ? "ok" : "can";
			this.Text = KNAME.Trim();
			Keisan();
		}

		private static Dtal DtalZero()
		{
			Dtal d = new Dtal();
			d.TAG = "0000";
			d.SBAN = "0000";
			d.BUNRUI = "0";
			d.BUNSEKI = "00";
			d.ARAI = "0";
			d.ZKBN = "0";
			d.IRO = "00";
			d.GARA = "00";
			d.SURYO = "00000";
			d.TANKA = "0000000";
			d.KINGAKU = "0000000";
			d.SIYO = "00";
			d.TKBN = "0";
			d.KIZU = " ";
			d.SIMI = " ";
			d.BTN = " ";
			d.KYU = " ";
			d.YOTEIBI = "00000000";
			d.YOTEIJI = "000000";
			d.SNAME = "";
			return d;
		}

		/// <summary>
		/// 品物選択。dmax 行目から追加させる。WashSel の中止は dmax 0 で返るので、そのときは元の行のまま。
		/// </summary>
		private void WashOpen()
		{
			WashSel.frmWashSel w = new WashSel.frmWashSel();
			w.KNAME = KNAME;
			w.Cl_P = Cl_P;
			w.dmax = dmax;
			w.TagSt = TagSt;
			// The same array is passed, so rows that WashSel adds land directly in Dtal1.
			w.Dtal1 = Dtal1;
			w.ShowDialog();
			// TagSt は続く Keisan が行から求め直す
			if (w.dmax > 0)
			{
				dmax = w.dmax;
			}
			w.Dispose();
		}

		// 点数：WashSel のタグの数え方（分類1で仕様0なら1点、他は数量×仕様）
		private static int Ten(Dtal d)
		{
			// Rows with a quantity of 0 or less count no points, whatever their SIYO value.
			if (int.Parse(d.SURYO) <= 0)
			{
				return 0;
			}
			if (d.BUNRUI.Equals("1") && int.Parse(d.SIYO) == 0)
			{
				return 1;
			}
			// Quantity 2 with SIYO 3 gives 6 points; a BUNRUI other than 1 with SIYO 0 gives 0.
			return int.Parse(d.SURYO) * int.Parse(d.SIYO);
		}

		/// <summary>
		/// 集計。合計 = 小計 + 外税 - 値引 - 割引。入金は現金のうち合計までで、残りが釣銭。
		/// タグのある行は TagNo から点数ずつ振り直す（WashSel と同じく 9999 の次は 1）。
		/// 行の修正で点数が変わっても重ならず、TagSt は使ったタグの次になる。
		/// </summary>
		private void Keisan()
		{
			int Kazei = 0;
			Tensu = 0;
			Kingaku = 0;
			TagSt = TagNo;
			for (int i = 0; i < dmax; i++)
			{
				// Rows with TAG 0000 keep no tag but still add to Tensu and Kingaku.
				if (int.Parse(Dtal1[i].TAG) != 0)
				{
					Dtal1[i].TAG = TagSt.ToString("0000");
					TagSt += Ten(Dtal1[i]);
					// Example: TagNo 9998 and a 3-point row tag that row 9998 and move TagSt to
					// 10001, which this step turns into 2.
					if (TagSt > 9999)
					{
						TagSt = TagSt - 9999;
					}
				}
				Tensu += Ten(Dtal1[i]);
				Kingaku += int.Parse(Dtal1[i].KINGAKU);
				// Only rows with ZKBN 2 are taxed on top, so rows with any other ZKBN add to the
				// subtotal but not to Kazei.
				if (Dtal1[i].ZKBN.Equals("2"))
				{
					Kazei += int.Parse(Dtal1[i].KINGAKU);
				}
			}
			// Integer division drops the fraction: 1999 at 10% gives a discount of 199.
			Waribiki = Kingaku * Ritu / 100;
			// 外税の端数：RePrint と同じく 0 切捨て、1 は +0.5、2 は +0.9 して切捨て
			Zei = (Kazei * Zeiritu + (ZeiHasu == 1 ? 50 : ZeiHasu == 2 ? 90 : 0)) / 100;
			Gokei = Kingaku + Zei - Nebiki - Waribiki;
			// Cash above the total is not counted as payment; plTotal_Paint shows the excess as
			// change.
			Nyukin = Genkin < Gokei ? Genkin : Gokei;
		}

		// 固定長の数字（負数は "-" ＋ 1桁少ない0詰め："-000150"）
		private static string Fmt(int v, int keta)
		{
			// The zero count is one less for negative values, so that "-" plus the digits still
			// fills keta characters.
			return v.ToString(new string('0', v < 0 ? keta - 1 : keta));
		}

		private static void RecWrite(FileStream fs, string rec)
		{
			byte[] b = Encoding.UTF8.GetBytes(rec + "\r\n");
			fs.Write(b, 0, b.Length);
		}

		/// <summary>
		/// 保存：dtal.txt（品物行、値引 5/82、割引 6/81）、head.txt、denno.ini、tagno.ini、client.txt の順。
		/// </summary>
		private void Save()
		{
			DateTime Now = DateTime.Now;
			string Denno = DenNo.ToString("0000000");
			string Ukebi = Now.ToString("yyyyMMdd");
			string Ukeji = Now.ToString("HHmmss");
			int Eda = 0;

			// Two extra slots follow the item rows, for the slip discount (5/82) and the
			// percentage discount (6/81), both stored as negative amounts.
			Dtal[] d = new Dtal[dmax + 2];
			Array.Copy(Dtal1, d, dmax);
			d[dmax] = DtalZero();
			d[dmax].BUNRUI = "5";
			d[dmax].BUNSEKI = "82";
			d[dmax].KINGAKU = Fmt(-Nebiki, 7);
			d[dmax + 1] = DtalZero();
			d[dmax + 1].BUNRUI = "6";
			d[dmax + 1].BUNSEKI = "81";
			d[dmax + 1].KINGAKU = Fmt(-Waribiki, 7);

			FileStream fs = new FileStream(Path + "/dtal.txt", FileMode.Append, FileAccess.Write, FileShare.None);
			for (int i = 0; i < d.Length; i++)
			{
				// 値引・割引の行は 0 円なら書かない
				if (i >= dmax && int.Parse(d[i].KINGAKU) == 0)
				{
					continue;
				}
				// Eda counts only the lines actually written, so a skipped zero discount line
				// leaves no gap in the numbering.
				Eda++;
				RecWrite(fs, Denno + Eda.ToString("00") + Ukebi + Ukeji + KBAN + d[i].TAG + d[i].SBAN
					+ d[i].BUNRUI + d[i].BUNSEKI + d[i].ARAI + d[i].ZKBN + d[i].IRO + d[i].GARA + d[i].SURYO
					+ d[i].KINGAKU + d[i].SIYO + d[i].TKBN + d[i].KIZU + d[i].SIMI + d[i].BTN + d[i].KYU
					+ d[i].YOTEIBI + d[i].YOTEIJI);
			}
			fs.Close();

			fs = new FileStream(Path + "/head.txt", FileMode.Append, FileAccess.Write, FileShare.None);
			RecWrite(fs, Denno + Ukebi + Ukeji + KBAN + Fmt(Tensu, 4) + Fmt(Kingaku, 7) + Fmt(Zei, 5)
				+ Fmt(Ritu, 3) + Fmt(Waribiki, 7) + Fmt(Nebiki, 7) + Fmt(Genkin, 7) + Fmt(Nyukin, 7)
				+ Yoteibi + Yoteiji);
			fs.Close();

			IniLib il = new IniLib();
			// The stored counter moves to the next slip number, while this form's DenNo field
			// keeps the saved number for the print call.
			il.DenNo = DenNo + 1;
			il.DenNoWrite(Path);
			// TagSt is the tag after the last one Keisan used, so the next slip continues from
			// there.
			il.TagNo = TagSt;
			il.TagNoWrite(Path);

			// 得意先：最終訪問日、請求・入金（DenMtn の伝票削除がちょうど戻す）
			byte[] buf = new byte[MyLib.ClientLen];
			fs = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
			// Records are ClientLen bytes apart plus 2 more, with Cl_P counted from 1; the same
			// offset is used again for the write-back.
			fs.Seek((Cl_P - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin);
			fs.Read(buf, 0, MyLib.ClientLen);
			MyLib.StrToBytes(buf, 206, Ukebi, 8);
			int[] pos = { 242, 250, 266, 274 };
			int[] kin = { Gokei, Nyukin, Gokei, Nyukin };
			for (int i = 0; i < pos.Length; i++)
			{
				// Each 8-character field is read as an integer and the slip's value is added to
				// it: the total goes into offsets 242 and 266, and the payment into 250 and 274.
				int v = int.Parse(Encoding.UTF8.GetString(buf, pos[i], 8).Trim()) + kin[i];
				MyLib.StrToBytes(buf, pos[i], Fmt(v, 8), 8);
			}
			fs.Seek((Cl_P - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin);
			fs.Write(buf, 0, MyLib.ClientLen);
			fs.Close();
		}

		private void Disp()
		{
			Keisan();
			plFill.Refresh();
			plTotal.Refresh();
		}

		private int Calc(string Msg, int iVal)
		{
			frmCalc f = new frmCalc(Msg, iVal, true);
			f.ShowDialog();
			iVal = f.NewVal;
			f.Dispose();
			return iVal;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// The top panel is disabled while WashSel is open, so its buttons cannot be pressed
			// again until the dialog has returned.
			plTop.Enabled = false;
			WashOpen();
			// 追加した行の見える最終頁へ
			Now_Page = (dmax + Tate - 1) / Tate;
			if (Now_Page < 1)
			{
				Now_Page = 1;
			}
			Disp();
			plTop.Enabled = true;
		}

		private void buttonNebiki_Click(object sender, System.EventArgs e)
		{
			// 値引不可の設定では伝票値引もできない（Setting、DenMtn と同じ）
			if (NebikiFuka == 1)
			{
				MessageBox.Show("値引できません", "エラー");
				return;
			}
			Nebiki = Calc("値引", Nebiki);
			Disp();
		}

		private void buttonWari_Click(object sender, System.EventArgs e)
		{
			Ritu = Calc("割引（％）", Ritu);
			Disp();
		}

		private void buttonGenkin_Click(object sender, System.EventArgs e)
		{
			Genkin = Calc("現金", Genkin);
			Disp();
		}

		private void buttonYotei_Click(object sender, System.EventArgs e)
		{
			frmCalend f = new frmCalend();
			f.ShowDialog();
			if (f.Ret == "ok")
			{
				Yoteibi = f.Yoteibi;
				Yoteiji = f.Yoteiji;
				// The button caption shows the two 2-character parts that follow the first four
				// characters of Yoteibi.
				buttonYotei.Text = Yoteibi.Substring(4, 2) + "/" + Yoteibi.Substring(6, 2);
			}
			else
			{
				// Closing the calendar without ok clears any planned date set before.
				Yoteibi = "00000000";
				Yoteiji = "000000";
				buttonYotei.Text = "予定";
			}
			f.Dispose();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// An empty slip cannot be confirmed, and nothing is written.
			if (dmax == 0)
			{
				return;
			}
			plBottom.Enabled = false;
			// Keisan runs again so that the tags and totals written by Save match the current
			// rows.
			Keisan();
			try
			{
				Save();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー[Save]");
				plBottom.Enabled = true;
				return;
			}
			new RePrint.Denpyo().DenpyoPrint(DenNo, false);
			Ret = "ok";
			Close();
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Ret = "can";
			Close();
		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			if (Now_Page > 1)
			{
				Now_Page--;
				plFill.Refresh();
			}
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			// The last page is ceil(dmax / Tate), so with 8 rows and Tate 4 the form stops at page
			// 2.
			if (Now_Page < (dmax + Tate - 1) / Tate)
			{
				Now_Page++;
				plFill.Refresh();
			}
		}

		/// <summary>
		/// 行をタップ：Setting で修正（ok）、削除（del）、そのまま（can）。写しを渡すので中止では元のまま。
		/// </summary>
		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The row index combines the page with the tapped row: page 2 and a tap in the second
			// row (Tate 4) gives index 5.
			int i = (Now_Page - 1) * Tate + e.Y / iHeight;
			// Taps below the last drawn row, or on an empty row, are ignored.
			if (e.Y / iHeight >= Tate || i >= dmax)
			{
				return;
			}
			Setting.frmSetting Set = new Setting.frmSetting();
			Set.Dtal1 = new Dtal();
			// Every public field of Dtal is copied one by one into a new object, so Setting edits
			// this copy and not Dtal1[i].
			foreach (System.Reflection.FieldInfo fi in typeof(Dtal).GetFields())
			{
				fi.SetValue(Set.Dtal1, fi.GetValue(Dtal1[i]));
			}
			Set.Dtal1.KBAN = KBAN;
			Set.UpdateFlg = true;
			Set.ShowDialog();
			if (Set.Ret == "ok")
			{
				Dtal1[i] = Set.Dtal1;
			}
			else if (Set.Ret == "del")
			{
				// 後ろの行を詰め、空いた枠は WashSel が書き込めるよう末尾に回す
				Dtal d = Dtal1[i];
				// Example: dmax 5 and deleting index 1 moves rows 2 to 4 down to 1 to 3, and the
				// removed object becomes slot 4.
				Array.Copy(Dtal1, i + 1, Dtal1, i, dmax - i - 1);
				dmax--;
				Dtal1[dmax] = d;
				// When deleting leaves the current page empty it steps back: with Tate 4, dmax 4
				// and page 2, it goes back to page 1.
				if (Now_Page > 1 && (Now_Page - 1) * Tate >= dmax)
				{
					Now_Page--;
				}
			}
			Set.Dispose();
			Disp();
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Color.White);
			Font f = new Font("Tahoma", iFont, FontStyle.Bold);
			SolidBrush b = new SolidBrush(Color.Black);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			FileLib fl = new FileLib();
			string s;

			for (int r = 0; r < Tate; r++)
			{
				int i = (Now_Page - 1) * Tate + r;
				if (i >= dmax)
				{
					break;
				}
				Dtal d = Dtal1[i];
				int y = my + r * iHeight;
				// タグ "1-234"（タグ無しや数量0は空白）
				if (int.Parse(d.TAG) != 0 && int.Parse(d.SURYO) > 0)
				{
					// A tag of 1234 is drawn as 1-234.
					g.DrawString(d.TAG.Substring(0, 1) + "-" + d.TAG.Substring(1, 3), f, b, mx, y);
				}
				// 品名・色・柄（WashSel と同じ）
				s = d.SNAME.Trim();
				string Iro = fl.IroGet(Path, int.Parse(d.IRO));
				string Gara = fl.GaraGet(Path, int.Parse(d.GARA));
				if (!Iro.Equals(""))
				{
					s = s + "・" + Iro;
				}
				if (!Gara.Equals(""))
				{
					s = s + "・" + Gara;
				}
				g.DrawString(s, f, b, iWidth, y);
				// Ten is evaluated again for drawing, so a row with 0 points shows no point count.
				if (Ten(d) != 0)
				{
					g.DrawString(Ten(d).ToString("##,###") + "点", f, b, iWidth * 3, y + iHeight / 2, sf);
				}
				// The amount is right-aligned to the row's right edge, minus the margin mx.
				g.DrawString(int.Parse(d.KINGAKU).ToString("#,###,##0"), f, b, iWidth * Yoko - mx, y + iHeight / 2, sf);
				g.DrawRectangle(new Pen(Color.Black), 0, r * iHeight, iWidth * Yoko - 1, iHeight);
			}
		}

		private void plTotal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Color.FromArgb(255, 255, 192));
			Font f = new Font("Tahoma", iFont, FontStyle.Bold);
			SolidBrush b = new SolidBrush(Color.Black);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			string[] Name = { "点数", "小計", "値引", "割引", "外税", "合計", "現金", "釣銭" };
			// Change is cash minus payment: a total of 1800 with cash 2000 gives 200, and with
			// cash 1000 it gives 0.
			int[] Val = { Tensu, Kingaku, Nebiki, Waribiki, Zei, Gokei, Genkin, Genkin - Nyukin };
			int h = plTotal.Height / 4;
			int w = plTotal.Width / 2;
			for (int i = 0; i < Name.Length; i++)
			{
				// The eight values fill a grid of 2 columns by 4 rows: even indexes go on the
				// left, and i/2 picks the row.
				int x = (i % 2) * w;
				int y = (i / 2) * h;
				g.DrawString(Name[i], f, b, x + mx, y + 1);
				g.DrawString(Val[i].ToString("#,###,##0"), f, b, x + w - mx, y + 1, sf);
			}
			g.DrawLine(new Pen(Color.Black), 0, 0, plTotal.Width, 0);
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			iWidth = plFill.Width / Yoko;
			// MouseUp and Paint divide and multiply by these values, so they depend on this
			// handler having run.
			iHeight = plFill.Height / Tate;
		}

		private void frmResheet_Resize(object sender, System.EventArgs e)
		{
			// Integer division makes the threshold 400: a height of 400 uses the larger font, and
			// 399 keeps 9.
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
