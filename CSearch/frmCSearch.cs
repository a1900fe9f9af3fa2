using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

using com;

namespace CSearch
{
	/// <summary>
	/// 顧客検索. The key page shows the first-kana keys of kanakey.txt and 地区, which lists the
	/// areas of tikukey.txt; a key lists its customers (number and name from client.txt). A tap on a
	/// customer sets KBan to its 4-digit number and Ret to "ok" and closes; any other way out keeps
	/// KBan as it came in and leaves Ret "can".
	/// </summary>
	public class frmCSearch : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Button buttonDw;

		public string KBan = "";
		public string Ret = "can";

		string Path;
		int iFont = 9;

		// キー頁: 10 x 9 cells. Rows 0-4 are ｱ..ﾝ with one column per 行 (slot 40 + 5 * 行 + 段,
		// the two blanks are the unused slots 78 and 79), then 0-9, A-Z, 他, 新規 and 地区.
		const string Kana = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖ  ﾗﾘﾙﾚﾛﾜｦﾝ";
		const string Eisu = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		const int KYoko = 10;
		const int KTate = 9;
		const int TikuKey = 100;
		string[] KeyName = new string[KYoko * KTate];
		int[] KeySlot = new int[KYoko * KTate];

		// 一覧: Tate rows a page, of areas (Mode 1) or customers (Mode 2).
		const int Tate = 8;
		int Mode = 0;
		int Back = 0;
		int Page = 1;
		ArrayList Names = new ArrayList();
		ArrayList Codes = new ArrayList();

		int kWidth;
		int kHeight;
		int iWidth;
		int iHeight;

		public frmCSearch()
		{
			InitializeComponent();
			init();
		}

		public void init()
		{
			IniLib ini = new IniLib();
			Path = ini.GetPath();
			ini = null;

			for (int p = 0; p < KeySlot.Length; p++)
			{
				KeyName[p] = "";
				KeySlot[p] = -1;
			}
			for (int p = 0; p < 5 * KYoko; p++)
			{
				int s = (p % KYoko) * 5 + p / KYoko;
				if (s < Kana.Length && Kana[s] != ' ')
				{
					KeyName[p] = Kana.Substring(s, 1);
					KeySlot[p] = 40 + s;
				}
			}
			for (int q = 0; q < Eisu.Length; q++)
			{
				KeyName[5 * KYoko + q] = Eisu.Substring(q, 1);
				KeySlot[5 * KYoko + q] = q;
			}
			KeyName[86] = "他";		KeySlot[86] = 88;
			KeyName[87] = "新規";	KeySlot[87] = 99;
			KeyName[88] = "地区";	KeySlot[88] = TikuKey;
		}

		/// <summary>
		/// The 4-digit numbers of key k in an index file: its header holds key i's count at
		/// Step * i + Skip and ends with CRLF after Keys entries; then each key's numbers, 4 bytes
		/// each, and CRLF. kanakey.txt: Step 4, Skip 0, 100 keys; tikukey.txt: Step 8, Skip 4.
		/// </summary>
		ArrayList IdxRead(byte[] b, int Step, int Skip, int Keys, int k)
		{
			ArrayList list = new ArrayList();
			if (b.Length == 0) return list;
			try
			{
				int pt = Step * Keys + 2;
				for (int i = 0; i <= k; i++)
				{
					int cnt = int.Parse(Encoding.UTF8.GetString(b, Step * i + Skip, 4));
					for (int j = 0; i == k && j < cnt; j++)
					{
						list.Add(Encoding.UTF8.GetString(b, pt + j * 4, 4));
					}
					pt += cnt * 4 + 2;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー[IdxRead]");
			}
			return list;
		}

		/// <summary>A missing file reads as no bytes, so every key of it lists nothing.</summary>
		byte[] FileRead(string Name)
		{
			if (!File.Exists(Path + "/" + Name)) return new byte[0];
			return File.ReadAllBytes(Path + "/" + Name);
		}

		/// <summary>tikukey.txt's header is 8 bytes (area code, count) per area up to the CR.</summary>
		int TikuCount(byte[] b)
		{
			int n = Array.IndexOf(b, (byte)13);
			return n < 0 ? 0 : n / 8;
		}

		/// <summary>地区一覧 (Mode 1): "code (count)" per area; Codes holds the area's index.</summary>
		void TikuList()
		{
			byte[] b = FileRead("tikukey.txt");
			int Keys = TikuCount(b);
			Names.Clear();
			Codes.Clear();
			for (int i = 0; i < Keys; i++)
			{
				string s = Encoding.UTF8.GetString(b, i * 8, 8);
				Names.Add("地区 " + s.Substring(0, 4) + "  (" + int.Parse(s.Substring(4)) + "件)");
				Codes.Add(i);
			}
			Mode = 1;
			Page = 1;
		}

		/// <summary>顧客一覧 (Mode 2): number and name of each customer in the list.</summary>
		void ClientList(ArrayList list)
		{
			Names.Clear();
			Codes.Clear();
			if (list.Count > 0)
			{
				try
				{
					byte[] b = new byte[MyLib.ClientLen + 2];
					FileStream fs = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
					foreach (string s in list)
					{
						// "0000" is a place IdxMake did not fill.
						int n = int.Parse(s);
						if (n <= 0) continue;
						fs.Seek((n - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin);
						string Name = fs.Read(b, 0, MyLib.ClientLen + 2) != 0 ? Encoding.UTF8.GetString(b, 4, 45) : "";
						Names.Add(n.ToString("0000") + " " + Name.TrimEnd());
						Codes.Add(n.ToString("0000"));
					}
					fs.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "エラー[ClientList]");
				}
			}
			Mode = 2;
			Page = 1;
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Color.White);
			Font fnt = new Font("Tahoma", iFont, FontStyle.Bold);
			SolidBrush br = new SolidBrush(Color.Black);
			Pen pen = new Pen(Color.Black);

			if (Mode == 0)
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				for (int p = 0; p < KeySlot.Length; p++)
				{
					Rectangle r = new Rectangle((p % KYoko) * kWidth, (p / KYoko) * kHeight, kWidth, kHeight);
					if (KeySlot[p] < 0) continue;
					g.DrawString(KeyName[p], fnt, br, r, sf);
					g.DrawRectangle(pen, r);
				}
				return;
			}
			for (int i = 0; i < Tate; i++)
			{
				int idx = (Page - 1) * Tate + i;
				if (idx < Names.Count)
				{
					g.DrawString((string)Names[idx], fnt, br, 4, i * iHeight + iHeight / 4);
				}
				g.DrawRectangle(pen, 0, i * iHeight, iWidth, iHeight);
			}
		}

		//クリック
		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Mode == 0)
			{
				int p = (e.Y / kHeight) * KYoko + e.X / kWidth;
				if (e.X >= kWidth * KYoko || p >= KeySlot.Length || KeySlot[p] < 0) return;
				if (KeySlot[p] == TikuKey)
				{
					TikuList();
				}
				else
				{
					Back = 0;
					ClientList(IdxRead(FileRead("kanakey.txt"), 4, 0, 100, KeySlot[p]));
				}
			}
			else
			{
				int idx = (Page - 1) * Tate + e.Y / iHeight;
				if (idx >= Codes.Count) return;
				if (Mode == 1)
				{
					byte[] b = FileRead("tikukey.txt");
					Back = 1;
					ClientList(IdxRead(b, 8, 4, TikuCount(b), (int)Codes[idx]));
				}
				else
				{
					KBan = (string)Codes[idx];
					Ret = "ok";
					Close();
					return;
				}
			}
			plFill.Refresh();
		}

		//戻る: 顧客一覧 → 地区一覧 or キー頁 → 閉じる
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			if (Mode == 0)
			{
				Close();
				return;
			}
			if (Mode == 2 && Back == 1)
			{
				TikuList();
			}
			else
			{
				Mode = 0;
			}
			plFill.Refresh();
		}

		//中止
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Close();
		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			if (Mode > 0 && Page > 1)
			{
				Page--;
				plFill.Refresh();
			}
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			if (Mode > 0 && Page < (Codes.Count + Tate - 1) / Tate)
			{
				Page++;
				plFill.Refresh();
			}
		}

		//リサイズ
		private void plFill_Resize(object sender, System.EventArgs e)
		{
			// 240 x 228 gives keys of 24 x 25 and list rows of 240 x 28.
			kWidth = plFill.Width / KYoko;
			kHeight = plFill.Height / KTate;
			iWidth = plFill.Width;
			iHeight = plFill.Height / Tate;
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

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plFill = new System.Windows.Forms.Panel();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.buttonDw = new System.Windows.Forms.Button();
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
			this.menuItem1.Text = "戻る";
			this.menuItem1.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "中止";
			this.menuItem2.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plFill
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonUp);
			this.plBottom.Controls.Add(this.buttonBack);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Controls.Add(this.buttonDw);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonUp
			// 
			this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonUp.Location = new System.Drawing.Point(3, 3);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(32, 32);
			this.buttonUp.TabIndex = 0;
			this.buttonUp.TabStop = false;
			this.buttonUp.Text = "▲";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonBack.Location = new System.Drawing.Point(62, 3);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(55, 32);
			this.buttonBack.TabIndex = 1;
			this.buttonBack.TabStop = false;
			this.buttonBack.Text = "戻る";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(123, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 2;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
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
			// frmCSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmCSearch";
			this.Text = "顧客検索";
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
