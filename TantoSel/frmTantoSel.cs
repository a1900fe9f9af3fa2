/*
 * Shows a list of eight person records from tanto.txt, lets the user pick one with a tap or the
 * arrow keys, and writes the choice back to the file. The file has a 19-byte header record for the
 * current person, then one 19-byte record per person: a 2-byte code, a 15-byte name and CR LF.
 * init creates the file if it is missing and loads the current index, and disp loads the names.
 * Drawing goes to an off-screen bitmap in vg_Paint, and the panel's Paint handler copies that
 * bitmap to the screen. Each change of selection redraws the bitmap and then calls Refresh.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;
using System.Text;

using com;

namespace TantoSel
{
	/// <summary>
	/// frmTantoSel の概要の説明です。
	/// </summary>
	public class frmTantoSel : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Off-screen bitmap that vg draws into; g holds the Graphics from the panel's last Paint
		/// event.
		/// </summary>
		Image offImg;
		Graphics vg;
		Graphics g;

		int windowWidth;
		int windowHeight;

		int iFont      = 9;

		/// <summary>
		/// The panel is split into Yoko column units across and Tate rows down; Tate matches
		/// Tanto_Max, so the eight rows fill the height.
		/// </summary>
		int Yoko       = 6;
		int Tate       = 8;

		int iWidth;
		int iHeight;

		int Tanto_Max  = 8;
		/// <summary>
		/// Now_P is the current person and Sel_P the highlighted row, both 0-based, with -1 for
		/// none.
		/// </summary>
		int Now_P      = -1;
		int Sel_P      = -1;

		string Path;

		Tanto[] Tanto1;

		public string ProgID;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonMei;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
	
		public frmTantoSel()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			init();
			// init runs before the controls are built, so Tanto1 already exists when docking fires
			// plFill_Resize and vg_Paint reads the names.
			InitializeComponent();

			disp();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonMei = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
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
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "名称";
			this.menuItem2.Click += new System.EventHandler(this.buttonMei_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(3, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "戻る";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plFill
			// 
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseDown);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonMei);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonMei
			// 
			this.buttonMei.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonMei.Location = new System.Drawing.Point(123, 3);
			this.buttonMei.Name = "buttonMei";
			this.buttonMei.Size = new System.Drawing.Size(55, 32);
			this.buttonMei.TabIndex = 2;
			this.buttonMei.TabStop = false;
			this.buttonMei.Text = "名称";
			this.buttonMei.Click += new System.EventHandler(this.buttonMei_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(63, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "確定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// frmTantoSel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmTantoSel";
			this.Text = "担当者選択";
			this.Resize += new System.EventHandler(this.frmTantoSel_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTantoSel_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTantoSel_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void init()
		{
			IniLib il = new IniLib();
			Path      = il.GetPath();
			// The file is created first, so it exists before NowTantoRead is given Path.
			TantoExists();
			il.NowTantoRead(Path);
			// Converts the 1-based number to a row index, e.g. 3 becomes 2.
			Now_P     = il.TantoNo - 1;
			Sel_P     = Now_P;
			il = null;

			Tanto1 = new Tanto[Tanto_Max];
			for(int i=0 ; i<Tanto_Max ; i++)
			{
				Tanto1[i] = new Tanto();
			}
		}

		public void disp()
		{
			TantoRead();
			// Layout may already have drawn the rows, before the names were read.
			if(vg != null) vg_Paint();
		}

		public void TantoExists()
		{
			FileInfo fi = new FileInfo(Path + "/tanto.txt");
			if(!fi.Exists)
			{
				TantoMake();
			}
		}

		public void TantoRead()
		{
			try
			{
				byte[] b = new byte[19];
				int inum = 0;
				FileStream fs = new FileStream(Path + "/tanto.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				// Skips the header record; record k then starts at byte 19*(k+1).
				fs.Seek(19, System.IO.SeekOrigin.Begin);
				while(fs.Read(b,0,19) != 0)
				{
					Tanto1[inum].CODE = System.Text.Encoding.UTF8.GetString(b, 0, 2);
					Tanto1[inum].NAME = System.Text.Encoding.UTF8.GetString(b, 2, 15);
					inum++;
					if(inum >= Tanto_Max)
					{
						break;
					}
				}
				fs.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"エラー[TantoRead]");
			}
		}

		public void TantoWrite()
		{
			try
			{
				byte[] b = new byte[19];
				string w1;
				FileStream fs = new FileStream(Path + "/tanto.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
				if(Sel_P >= 0 && Sel_P < Tanto_Max)
				{
					// Skips the header record and this record's 2-byte code, e.g. Sel_P 0 seeks to
					// byte 21 and Sel_P 2 to byte 59.
					fs.Seek(2+((Sel_P+1)*19), System.IO.SeekOrigin.Begin);
					w1 = Tanto1[Sel_P].NAME.Trim();
					// Trimmed, the name fits 15 bytes (frmTantoMei checks that), so the cut at 15
					// bytes falls in the padding: "担当" plus 13 spaces is 19 bytes.
					b  = System.Text.Encoding.UTF8.GetBytes(w1.PadRight(15,' '));
					fs.Write(b,0,15);
				}
				fs.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"エラー[TantoWrite]");
			}
		}

		public void TantoDelete()
		{
			try
			{
				byte[] b = new byte[19];
				string w1;
				FileStream fs = new FileStream(Path + "/tanto.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
				if(Sel_P >= 0 && Sel_P < Tanto_Max)
				{
					fs.Seek(2+((Sel_P+1)*19), System.IO.SeekOrigin.Begin);
					// Only the name bytes are overwritten; the code stays. "空き" is 6 bytes in
					// UTF-8, plus 13 spaces gives 19, so the 15 bytes written end in padding.
					w1 = "空き";
					b  = System.Text.Encoding.UTF8.GetBytes(w1.PadRight(15,' '));
					fs.Write(b,0,15);
				}
				fs.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"エラー[TantoDelete]");
			}
		}

		public void TantoMake()
		{
			try
			{
				byte[] b = new byte[19];
				string w1;
				// Create truncates any existing file and writes one header plus Tanto_Max records,
				// 9 × 19 = 171 bytes.
				FileStream fs = new FileStream(Path + "/tanto.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
				w1 = "01";
				b  = System.Text.Encoding.UTF8.GetBytes(w1);
				fs.Write(b,0,2);
				w1 = "担当";
				b  = System.Text.Encoding.UTF8.GetBytes(w1.PadRight(15,' '));
				fs.Write(b,0,15);
				fs.WriteByte(13);
				fs.WriteByte(10);
				for(int idx=0 ; idx<Tanto_Max ; idx++)
				{
					w1 = (idx+1).ToString("00");
					b  = System.Text.Encoding.UTF8.GetBytes(w1);
					fs.Write(b,0,2);
					w1 = "担当";
					b  = System.Text.Encoding.UTF8.GetBytes(w1.PadRight(15,' '));
					fs.Write(b,0,15);
					fs.WriteByte(13);
					fs.WriteByte(10);
				}
				fs.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"エラー[TantoMake]");
			}
		}

		public void NowTantoSet()
		{
			try
			{
				byte[] b = new byte[19];
				string w1;
				FileStream fs = new FileStream(Path + "/tanto.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
				if(Sel_P >= 0 && Sel_P < Tanto_Max)
				{
					// Rewrites the header record with the 1-based code and the selected name, e.g.
					// Sel_P 4 writes "05".
					fs.Seek(0, System.IO.SeekOrigin.Begin);
					w1 = (Sel_P+1).ToString("00");
					b  = System.Text.Encoding.UTF8.GetBytes(w1);
					fs.Write(b,0,2);
					w1 = Tanto1[Sel_P].NAME.Trim();
					b  = System.Text.Encoding.UTF8.GetBytes(w1.PadRight(15,' '));
					fs.Write(b,0,15);
				}
				fs.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"エラー[NowTantoSet]");
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// Sel_P stays -1 only while nothing has been selected, so OK does nothing until a row
			// is picked.
			if(Sel_P != -1)
			{
				DialogResult result = MessageBox.Show("選択の担当者を設定しても。\r\nよろしいですか？　　　　",
					"確認",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					Now_P = Sel_P;
					NowTantoSet();
					Close();
				}
			}
			plBottom.Enabled = true;
		}

		private void buttonMei_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if(Sel_P != -1)
			{
				TantoMei.frmTantoMei fm = new TantoMei.frmTantoMei();
				fm.Tanto1 = Tanto1[Sel_P];
				fm.disp();
				fm.ShowDialog();
				// Takes back whatever the dialog holds, but the file is written only when Ret is
				// "ok".
				Tanto1[Sel_P] = fm.Tanto1;
				string ret    = fm.Ret;
				fm.Dispose();
				if(ret.Equals("ok"))
				{
					TantoWrite();
					Now_P = Sel_P;
					// A renamed person also becomes the current person, so the header gets the new
					// name.
					NowTantoSet();
					vg_Paint();
					plFill.Refresh();
				}
			}
			plBottom.Enabled = true;
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			// Only copies the bitmap; all row drawing is done in vg_Paint.
			g.DrawImage(offImg, 0, 0);
		}

		private void vg_Paint()
		{
			Color col;
			col = new Color();

			vg.Clear(Color.White);

			Font	fo = new Font("Tahoma", (float)iFont, FontStyle.Bold);

			for(int idx=0 ; idx<Tanto_Max ; idx++)
			{
				// The selected row is filled pale green, the others white.
				if(idx == Sel_P)
				{
					col = Color.FromArgb(128, 255, 192);
				}
				else
				{
					col = Color.FromArgb(255, 255, 255);
				}
				using(SolidBrush br = new SolidBrush(col)) vg.FillRectangle(br,
					0,
					idx*iHeight,
					iWidth*Yoko,
					iHeight);

				// A star at half a column marks the current person; the name starts one column in.
				if(idx == Now_P)
				{
					using(SolidBrush br = new SolidBrush(Color.Black)) vg.DrawString("☆",
						fo,
						br,
						(float)(iWidth/2),
						(float)(idx*iHeight+iHeight/4));
				}
				using(SolidBrush br = new SolidBrush(Color.Black)) vg.DrawString(Tanto1[idx].NAME,
					fo,
					br,
					(float)iWidth,
					(float)(idx*iHeight+iHeight/4));

				using(Pen pen = new Pen(Color.Black)) vg.DrawRectangle(pen,
					0,
					idx*iHeight,
					iWidth*Yoko,
					iHeight);
			}
			fo.Dispose();
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth  = plFill.Width;
			windowHeight = plFill.Height;

			// With the panel at 240×228, iWidth is 40 and iHeight is 28, so row 3 spans y 84 to
			// 112.
			iWidth       = windowWidth  / Yoko;
			iHeight      = windowHeight / Tate;

			if(offImg != null)
			{
				offImg.Dispose();
			}
			// The bitmap is rebuilt at the new size, and the old one and its Graphics are disposed
			// before they are replaced.
			offImg = new Bitmap(windowWidth, windowHeight);

			if(vg != null)
			{
				vg.Dispose();
			}
			vg = Graphics.FromImage(offImg);

			vg_Paint();

		}

		private void frmTantoSel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(offImg != null)
			{
				offImg.Dispose();
			}

			if(vg != null)
			{
				vg.Dispose();
			}
			if(g != null)
			{
				g.Dispose();
			}
			// Set on every close, whichever of Cancel, OK or the menu closed the form.
			ProgID = "Menu1";
		}

		private void frmTantoSel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Up)
			{
				if(Sel_P > 0)
				{
					Sel_P = Sel_P - 1;
					vg_Paint();
					plFill.Refresh();
				}
			}
			if(e.KeyCode == Keys.Down)
			{
				// From -1, Down selects row 0; Up stops at row 0 and Down at the last row.
				if(Sel_P < Tanto_Max - 1)
				{
					Sel_P = Sel_P + 1;
					vg_Paint();
					plFill.Refresh();
				}
			}
			if(e.KeyCode == Keys.Return)
			{
				buttonOk_Click(sender, e);
			}

		}

		private void frmTantoSel_Resize(object sender, System.EventArgs e)
		{
			// Integer division: a height of 400 or more gives 11-point text, and 320 gives 4, so 9
			// points. The new size shows at the next vg_Paint.
			if(this.Height/80 > 4)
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
			// The row comes from Y alone, e.g. Y 100 with iHeight 28 gives row 3; taps below the
			// last row are ignored.
			int p = e.Y / iHeight;
			if(p < Tanto_Max)
			{
				Sel_P = p;
				vg_Paint();
				plFill.Refresh();
			}
		}

	}
}
