/*
 * Shows three stored message texts in stacked panels, lets the user pick one, edit it through a
 * separate dialog, and print it as a notice for one customer. All files live under the directory
 * from IniLib: fuzai1.txt to fuzai3.txt hold the texts, fuzaino.ini holds the selection,
 * client.txt holds the customer records, and print.txt receives the printer data. The constructor
 * loads everything, so KBAN and KNAME must be set by the caller after construction but before
 * printing. Printing writes the visit date into the customer record, saves the selection, builds
 * print.txt and hands the directory to PrintLib.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using com;

namespace Fuzai
{
	/// <summary>
	/// 不在票印刷
	/// </summary>
	public class frmFuzai : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used as a 1-based record number into client.txt, so it must parse as an int; KNAME is
		/// printed trimmed with an honorific appended.
		/// </summary>
		public string KBAN;
		public string KNAME;

		/// <summary>
		/// Base directory from IniLib; every file name here is joined to it with "/".
		/// </summary>
		private string Path;
		private string TantoName;
		/// <summary>
		/// Index i holds the text of file fuzai(i+1).txt, so panel, array index and file number
		/// differ by one throughout.
		/// </summary>
		private System.Windows.Forms.TextBox[] textarea1;
		/// <summary>
		/// Each entry is printed on its own line under the title.
		/// </summary>
		private System.Collections.ArrayList Corp2 = new System.Collections.ArrayList();
		/// <summary>
		/// Today is yyyyMMdd and Jikan is HHmmss, both set once by Common during init.
		/// </summary>
		private string Today;
		private string Jikan;
		/// <summary>
		/// Zero-based selected panel, -1 meaning none; fuzaino.ini stores it 1-based.
		/// </summary>
		private int Sel_P = -1;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonMent;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		public frmFuzai()
		{
			//
			// Windows Form Designer support を必要とします。
			//
			InitializeComponent();

			// disp reads Sel_P, so it can only run after init has set it.
			init();
			disp();
		}

		public void init()
		{
			string text;
			IniLib lib = new IniLib();

			Path = lib.GetPath();
			lib.NowTantoRead(Path);
			TantoName = lib.TantoName;
			lib.Corp2Open(Path);
			Corp2 = lib.Corp2;
			lib = null;

			// A missing or unreadable fuzaino.ini yields 1, so the first panel is selected by
			// default.
			Sel_P = FuzaiNoRead() - 1;

			text = "いつも御利用頂き誠にありがとうございます。";
			text += "本日、お伺いしましたが御不在でしたので、";
			text += "次回、お伺いさせて頂きます。";
			
			textarea1 = new TextBox[3];
			textarea1[0] = this.textBox1;
			textarea1[1] = this.textBox2;
			textarea1[2] = this.textBox3;

			// Read-only here; the texts change only through the maintenance dialog.
			for (int i = 0; i < 3; i++)
			{
				textarea1[i].ReadOnly = true;
			}

			// An existing file is loaded; a missing one gets the default text and is written out,
			// so all three files exist afterwards.
			for (int i = 0; i < 3; i++)
			{
				if (FuzaiExists(i + 1) == true)
				{
					FuzaiRead(i + 1);
				}
				else
				{
					textarea1[i].Text = text;
					FuzaiWrite(i + 1);
				}
			}

			// The date and time are fixed when the form opens, so the print shows that moment
			// rather than when OK is clicked.
			Common();
		}

		/// <summary>
		/// Values of Sel_P outside 0..2 match no case and leave the panel colours unchanged.
		/// </summary>
		public void disp()
		{
			switch (Sel_P)
			{
				case 0:
					panel1.BackColor = System.Drawing.Color.Blue;
					panel2.BackColor = System.Drawing.Color.White;
					panel3.BackColor = System.Drawing.Color.White;
					break;

				case 1:
					panel1.BackColor = System.Drawing.Color.White;
					panel2.BackColor = System.Drawing.Color.Blue;
					panel3.BackColor = System.Drawing.Color.White;
					break;

				case 2:
					panel1.BackColor = System.Drawing.Color.White;
					panel2.BackColor = System.Drawing.Color.White;
					panel3.BackColor = System.Drawing.Color.Blue;
					break;
			}
		}

		/// <summary>
		/// Only the first line is parsed; any failure, including non-numeric text, is swallowed and
		/// 1 is returned.
		/// </summary>
		public int FuzaiNoRead()
		{
			string Str;
			int tmp = 1;

			try
			{
				StreamReader stFile = new StreamReader(Path + "/fuzaino.ini", System.Text.Encoding.UTF8);
				if ((Str = stFile.ReadLine()) != null)
				{
					tmp = int.Parse(Str);
				}
				stFile.Close();
			}
			catch
			{ }

			return tmp;
		}

		public void FuzaiNoWrite(int No)
		{
			try
			{
				// FileMode.Create replaces any earlier content; the number is written as UTF-8
				// text followed by CR LF.
				FileStream stFile = new FileStream(Path + "/fuzaino.ini", FileMode.Create, FileAccess.Write, FileShare.None);
				stFile.Write(System.Text.Encoding.UTF8.GetBytes(No.ToString()), 0, System.Text.Encoding.UTF8.GetBytes(No.ToString()).Length);
				stFile.WriteByte(0x0D);
				stFile.WriteByte(0x0A);
				stFile.Close();
			}
			catch
			{ }
		}
		
		public bool FuzaiExists(int No)
		{
			// For No 2 this checks Path + "/fuzai2.txt".
			FileInfo info = new FileInfo(Path + "/fuzai" + No.ToString() + ".txt");
			return info.Exists;
		}

		public void FuzaiRead(int No)
		{
			try
			{
				StreamReader stFile = new StreamReader(Path + "/fuzai" + No.ToString() + ".txt", System.Text.Encoding.UTF8);
				textarea1[No - 1].Text = stFile.ReadToEnd();
				stFile.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "エラー[FuzaiRead]");
			}
		}

		public void FuzaiWrite(int No)
		{
			try
			{
				// The false argument overwrites rather than appends.
				StreamWriter stFile = new StreamWriter(Path + "/fuzai" + No.ToString() + ".txt", false, System.Text.Encoding.UTF8);
				stFile.Write(textarea1[No - 1].Text);
				stFile.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "エラー[FuzaiWrite]");
			}
		}

		/// <summary>
		/// client.txt holds fixed-length records of ClientLen + 2 bytes; for KBAN "3" the record
		/// starts at 2 * (ClientLen + 2), and the eight bytes of Today overwrite it from byte 206
		/// of that record.
		/// </summary>
		public void ClientUpdate()
		{
			FileStream stFile = null;
			byte[] RecA = new byte[MyLib.ClientLen + 2];
			byte[] RecB = new byte[MyLib.ClientLen + 2];
			StringBuilder sb = new StringBuilder("");

			try
			{
				// FileShare.Read lets other readers open the file while this one writes.
				stFile = new FileStream(Path + "/client.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

				try
				{
					// データ読込
					stFile.Seek((int.Parse(KBAN) - 1) * (MyLib.ClientLen + 2), SeekOrigin.Begin);
					stFile.Read(RecA, 0, MyLib.ClientLen + 2);

					// データ編集（顧客訪問日）
					int length = sb.Length;
					sb.Remove(0, length);
					sb.Append(Today);

					// データ書込
					stFile.Seek((int.Parse(KBAN) - 1) * (MyLib.ClientLen + 2) + 206, SeekOrigin.Begin);
					RecB = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
					stFile.Write(RecB, 0, RecB.Length);
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message, "エラー[ClientUpdate : Rewrite]");
				}
				finally
				{
					// Runs whether or not the rewrite failed, so the handle is released before any
					// open error could matter.
					stFile.Close();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "エラー[ClientUpdate : Open]");
			}
		}

		/// <summary>
		/// Builds the page in order: enlarged title, Corp2 lines, blank line, customer name, visit
		/// date and time, rule, selected text, rule, staff name, then four line feeds and a form
		/// feed.
		/// </summary>
		public void PrintJob2(int No)
		{
			int length;
			EscP escp = new EscP();
			escp.Path = Path;

			System.IO.BinaryWriter bw = null;
			try
			{
				StringBuilder sb = new StringBuilder(72);

				// File.Create replaces any earlier print.txt.
				bw = new BinaryWriter(File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);

				escp.EscpMode(bw);
				escp.EscpInitial(bw);
				escp.EscpAnkPitch(bw, 0);
				escp.EscpKanjiPitch(bw, 0, 0);
				escp.EscpKanjiMode(bw);
				// Enlargement is switched on here and off again after the title, so only the title
				// is enlarged.
				escp.Escp4TimesSet(bw, 1);

				length = sb.Length;
				sb.Remove(0, length);
				sb.Append("　　不在票");
				escp.UTF8ToSJIS(bw, sb.ToString());

				escp.Escp4TimesSet(bw, 0);
				escp.EscpKanjiOff(bw);

				// A byte, so BinaryWriter sends the one line feed and no NULs after it.
				bw.Write((byte)0x0A);

				for (int i = 0; i < Corp2.Count; i++)
				{
					escp.EscpKanjiMode(bw);
					length = sb.Length;
					sb.Remove(0, length);
					sb.Append(Corp2[i]);
					escp.UTF8ToSJIS(bw, sb.ToString());
					escp.EscpKanjiOff(bw);
					bw.Write((byte)0x0A);
				}

				bw.Write((byte)0x0A);

				escp.EscpKanjiMode(bw);
				length = sb.Length;
				sb.Remove(0, length);
				sb.Append(KNAME.Trim() + "　様");
				escp.UTF8ToSJIS(bw, sb.ToString());
				escp.EscpKanjiOff(bw);
				bw.Write((byte)0x0A);

				escp.EscpKanjiMode(bw);
				length = sb.Length;
				sb.Remove(0, length);
				sb.Append("訪問日 ");
				// Characters 0-3 of Today give the year, 4-5 the month and 6-7 the day; only hour
				// and minute are taken from Jikan, so 093015 prints as 09:30.
				sb.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日 ");
				sb.Append(Jikan.Substring(0,2) + ":" + Jikan.Substring(2,2));
				escp.UTF8ToSJIS(bw, sb.ToString());
				escp.EscpKanjiOff(bw);
				bw.Write((byte)0x0A);

				length = sb.Length;
				sb.Remove(0, length);
				// The rule lines are sent without kanji mode around them.
				sb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw, sb.ToString());
				bw.Write((byte)0x0A);

				escp.EscpKanjiMode(bw);
				length = sb.Length;
				sb.Remove(0, length);
				sb.Append(textarea1[No - 1].Text);
				escp.UTF8ToSJIS(bw, sb.ToString());
				escp.EscpKanjiOff(bw);
				bw.Write((byte)0x0A);

				length = sb.Length;
				sb.Remove(0, length);
				sb.Append("--------------------------------");
				escp.UTF8ToSJIS(bw, sb.ToString());
				bw.Write((byte)0x0A);

				escp.EscpKanjiMode(bw);
				length = sb.Length;
				sb.Remove(0, length);
				sb.Append("担当：" + TantoName);
				escp.UTF8ToSJIS(bw, sb.ToString());
				escp.EscpKanjiOff(bw);
				bw.Write((byte)0x0A);

				bw.Write((byte)0x0A);
				bw.Write((byte)0x0A);
				bw.Write((byte)0x0A);
				bw.Write((byte)0x0A);
				bw.Write((byte)0x0C);
				bw.Close();
			}
			catch (Exception e)
			{
				// Closing here releases the file after a failure; a close error is ignored so the
				// message still appears.
				try
				{
					if (bw != null) bw.Close();
				}
				catch
				{}

				MessageBox.Show(e.Message, "エラー[PrintJob2]");
			}

			escp = null;
		}

		public void Common()
		{
			DateTime time = DateTime.Now;
			Today = time.ToString("yyyyMMdd");
			Jikan = time.ToString("HHmmss");
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the buttons stops a second click while the form closes.
			this.plBottom.Enabled = false;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Buttons stay disabled through confirmation and printing and are re-enabled only when
			// the user cancels.
			this.plBottom.Enabled = false;

			DialogResult ret = MessageBox.Show("不在票を印刷します。\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if (ret == DialogResult.OK)
			{
				// The visit date is recorded and the selection saved before printing. An error in
				// the first only shows a message, one in the second is ignored, and printing still
				// goes ahead.
				ClientUpdate();
				FuzaiNoWrite(Sel_P + 1);
				PrintJob2(Sel_P + 1);

				// ブルートゥ－ス送信
				PrintLib lib = new PrintLib();
				// Called after print.txt has been written under Path.
				lib.BlueToothOut(Path);
				lib = null;

				this.Close();
			}

			this.plBottom.Enabled = true;
		}

		private void panel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Sel_P = 0;
			disp();
		}

		private void panel2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Sel_P = 1;
			disp();
		}

		private void panel3_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Sel_P = 2;
			disp();
		}

		/// <summary>
		/// Opens the edit dialog for the selected text; the result is saved to its file only when
		/// the dialog reports "ok".
		/// </summary>
		private void buttonMent_Click(object sender, System.EventArgs e)
		{
			this.plBottom.Enabled = false;

			if (Sel_P != -1)
			{
				FuzaiMei.frmFuzaiMei form = new FuzaiMei.frmFuzaiMei();
				form.textarea1 = textarea1[Sel_P];
				form.disp();
				form.ShowDialog();
				// The box reference is taken back from the dialog before it is disposed.
				textarea1[Sel_P] = form.textarea1;
				string ret = form.Ret;
				form.Dispose();

				if (ret.Equals("ok"))
				{
					FuzaiWrite(Sel_P + 1);
					disp();
				}
			}

			this.plBottom.Enabled = true;
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			// Splits the area into thirds, dropping any remainder: 228 gives 76 per panel, and 230
			// also gives 76.
			int hei = this.plFill.Height / 3;
			this.panel1.Height = hei;
			this.panel2.Height = hei;
			this.panel3.Height = hei;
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

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonMent = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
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
			// menuItem2
			// 
			this.menuItem2.Text = "印刷";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(93, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "印刷";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonMent
			// 
			this.buttonMent.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonMent.Location = new System.Drawing.Point(153, 3);
			this.buttonMent.Name = "buttonMent";
			this.buttonMent.Size = new System.Drawing.Size(55, 32);
			this.buttonMent.TabIndex = 2;
			this.buttonMent.TabStop = false;
			this.buttonMent.Text = "保守";
			this.buttonMent.Click += new System.EventHandler(this.buttonMent_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonMent);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(33, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.panel2);
			this.plFill.Controls.Add(this.panel3);
			this.plFill.Controls.Add(this.panel1);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.textBox2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 76);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 76);
			this.panel2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseUp);
			// 
			// textBox2
			// 
			this.textBox2.Dock = System.Windows.Forms.DockStyle.Right;
			this.textBox2.Location = new System.Drawing.Point(33, 0);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(207, 76);
			this.textBox2.TabIndex = 0;
			this.textBox2.Text = "textBox2";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.textBox3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 152);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(240, 76);
			this.panel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseUp);
			// 
			// textBox3
			// 
			this.textBox3.Dock = System.Windows.Forms.DockStyle.Right;
			this.textBox3.Location = new System.Drawing.Point(33, 0);
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(207, 76);
			this.textBox3.TabIndex = 0;
			this.textBox3.Text = "textBox3";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 76);
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.textBox1.Location = new System.Drawing.Point(33, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(207, 76);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "textBox1";
			// 
			// frmFuzai
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmFuzai";
			this.Text = "不在票印刷";
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
