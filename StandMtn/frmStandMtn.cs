/*
 * Maintains an ordered list of four-character codes kept in a per-number stand file and shows five
 * entries around the selected one, with names looked up by record number in a fixed-length wash
 * file. disp loads the count, StandGet reads the codes into list_SCode, and StandRead fills the
 * five-slot window (Wash1, Pos) around Sel_P. The add, insert and delete buttons change only the
 * in-memory list and set MtnFg, and the list is written back by StandWrite when the form is closed
 * through the back button or menu. Painting and tap handling both depend on the cell sizes
 * computed on resize.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Data.SqlClient;

namespace StandMtn
{
	public class frmStandMtn : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonIns;
		private System.Windows.Forms.Button buttonAdd;
		/// <summary>
		/// Picks which stand{StandNo}.txt is read and written, so it must be set before disp is
		/// called.
		/// </summary>
		public int StandNo;
		private int iFont = 9;
		private int Yoko = 6;
		private int Tate = 8;
		/// <summary>
		/// Slot index in the window where the selected entry (Sel_P) is drawn as a tall highlighted
		/// row.
		/// </summary>
		private int Now_Sel = 2;
		private int List_Max = 5;
		private System.Collections.ArrayList list_SCode = new ArrayList();
		private Graphics g;
		private int windowWidth;
		private int windowHeight;
		private int iWidth;
		private int iHeight;
		//------------------------------
		private string Path;
		/// <summary>
		/// Treated by StandRead and StandSearch as the number of entries in list_SCode.
		/// </summary>
		private int Stand_Kensu;
		/// <summary>
		/// 1-based list position shown in slot 0; it is Sel_P - Now_Sel, so it can be zero or
		/// negative near the top of the list.
		/// </summary>
		private int Start_P;
		/// <summary>
		/// 1-based position of the selected entry; it drops to 0 after the last entry is deleted.
		/// </summary>
		private int Sel_P;
		private com.Wash [] Wash1;
		/// <summary>
		/// Record number for each slot, or 0 for a blank slot; taps and keys ignore slots where
		/// this is 0.
		/// </summary>
		private int [] Pos;
		private string Today;
		/// <summary>
		/// Set by any add, insert or delete so that closing the form saves the list.
		/// </summary>
		private bool MtnFg = false;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel plTop;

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
		private void InitializeComponent()	{
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.buttonDel = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonIns = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.plTop = new System.Windows.Forms.Panel();
			this.plBottom.SuspendLayout();
			this.plTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(3, 5);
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
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
			this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
			// 
			// buttonDel
			// 
			this.buttonDel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDel.Location = new System.Drawing.Point(155, 3);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(55, 32);
			this.buttonDel.TabIndex = 2;
			this.buttonDel.TabStop = false;
			this.buttonDel.Text = "削除";
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonDel);
			this.plBottom.Controls.Add(this.buttonIns);
			this.plBottom.Controls.Add(this.buttonAdd);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonIns
			// 
			this.buttonIns.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonIns.Location = new System.Drawing.Point(95, 3);
			this.buttonIns.Name = "buttonIns";
			this.buttonIns.Size = new System.Drawing.Size(55, 32);
			this.buttonIns.TabIndex = 1;
			this.buttonIns.TabStop = false;
			this.buttonIns.Text = "挿入";
			this.buttonIns.Click += new System.EventHandler(this.buttonIns_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonAdd.Location = new System.Drawing.Point(35, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(55, 32);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.TabStop = false;
			this.buttonAdd.Text = "追加";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "戻る";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// plTop
			// 
			this.plTop.Controls.Add(this.buttonCan);
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// frmStandMtn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmStandMtn";
			this.Text = "定番保守";
			this.Resize += new System.EventHandler(this.frmStandMtn_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStandMtn_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.plTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public frmStandMtn()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			init();
		}

		public void init()
		{
			com.IniLib a = new com.IniLib();
			Path = a.GetPath();
			a = null;
			Wash1 = new com.Wash[List_Max];
			Pos = new int[List_Max];
			for(int i=0; i<List_Max; i++){
				Wash1[i] = new com.Wash(); 
				Pos[i] = 0;
			}
			Today = com.MyLib.TodayGet();
		}

		public void disp()
		{
			com.FileLib FL = new com.FileLib();
			Stand_Kensu = FL.StandCount(Path, StandNo);
			FL = null;
			Sel_P = 1;
			StandGet();
			StandRead();
		}

		public void StandGet()
		{
			list_SCode.Clear();
			try{
				byte [] bkey = new byte [6];
				string skey;

				// Each entry is 6 bytes, four code characters plus CR LF as StandWrite writes
				// them, and only the first 4 are decoded; OpenOrCreate turns a missing file into
				// an empty list.
				FileStream fs = new FileStream(Path + @"/stand" + StandNo + ".txt", FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
				fs.Seek(0, SeekOrigin.Begin);
				while(fs.Read(bkey, 0, 6) != 0){
					skey = System.Text.Encoding.UTF8.GetString(bkey, 0, 4);
					list_SCode.Add(skey);
				}
				fs.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message, "エラー[StandGet]");
			}
		}

		public void StandRead()
		{
			int i, n;
			string SBan, Hinmei;
			byte [] ReadBuff = new Byte [com.MyLib.WashLen + 2];
			try{
				for(int j=0; j<List_Max; j++){
					Pos[j] = 0;
					Wash1[j].SBAN = "";
					Wash1[j].HINMEI = "";
				}
				// An empty list leaves every slot blank from the reset above.
				if(Stand_Kensu == 0){
					return;
				}
				FileStream fs = new FileStream(Path + @"/wash.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
				// Example: Sel_P=1 and Now_Sel=2 give Start_P=-1, so the loop below blanks slots 0
				// and 1 (i=-1, 0) and the first entry lands in slot 2.
				Start_P = Sel_P - Now_Sel;
				i = Start_P;
				n = 0;
				while(i <= 0){
					Pos[n] = 0;
					Wash1[n].SBAN = "";
					Wash1[n].HINMEI ="";
					n++;
					i++;
					if(n > List_Max - 1){
						break;
					}
				}
				// Fills the remaining slots until the list ends or the window is full; slots past
				// the end keep the blanks from the reset loop.
				while(i <= Stand_Kensu){
					int p;
					string s1, s2;
					// The stored code is used as a 1-based record number in wash.txt, and 0 leaves
					// the name blank.
					p = int.Parse((string)list_SCode[i-1]);
					s1 = "";
					s2 = "";
					if(p > 0){
						// Records are WashLen+2 bytes long, so record p starts at
						// (p-1)*(WashLen+2); bytes 0-3 hold the code and bytes 5-28 the name.
						fs.Seek((p - 1) * (com.MyLib.WashLen + 2), SeekOrigin.Begin);
						if(fs.Read(ReadBuff, 0, com.MyLib.WashLen + 2) != 0){
							s1 = System.Text.Encoding.UTF8.GetString(ReadBuff, 0, 4);
							s2 = System.Text.Encoding.UTF8.GetString(ReadBuff, 5, 24);
						}
					}
					Pos[n] = p;
					Wash1[n].SBAN = s1;
					Wash1[n].HINMEI = s2;
					n++;
					i++;
					if(n > List_Max - 1){
						break;
					}
				}
				fs.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message, "エラー[StandRead]");
			}
		}

		public int StandSearch(string SBan)
		{
			int iRtn = 0;
			if(Stand_Kensu == 0){
				return iRtn;
			}
			// Linear search that returns the 1-based position of the first match, or 0.
			for(int i=1; i<=Stand_Kensu; i++){
				if(((string)list_SCode[i-1]).Equals(SBan)){
					iRtn = i;
					break;
				}
			}
			return iRtn;
		}

		public void StandWrite()
		{
			if(Sel_P == 0){
				Sel_P = 1;
			}
			try{
				byte [] bkey = new byte [4];
				string skey;
				// FileMode.Create truncates the file, and the whole list is rewritten in order as
				// 6-byte entries matching what StandGet reads.
				FileStream fs = new FileStream(Path + @"/stand" + StandNo + ".txt", FileMode.Create, FileAccess.Write, FileShare.None);
				for(int i=0; i<list_SCode.Count; i++){
					skey = ((string)list_SCode[i]).Substring(0,4);
					bkey = System.Text.Encoding.UTF8.GetBytes(skey);
					fs.Write(bkey, 0, 4);
					fs.WriteByte(0x0d);
					fs.WriteByte(0x0a);
				}
				fs.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message, "エラー[StandWrite]");
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the top panel keeps a second click from starting another save while this
			// one runs.
			plTop.Enabled = false;
			if(MtnFg == true){
				StandWrite();
				MtnFg = false;
			}
			this.Close();
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			BunruiSel.frmBunruiSel bw = new BunruiSel.frmBunruiSel();
			// Pre-selects the current slot's code in the dialog, or 0 when the slot is blank.
			if(Wash1[Now_Sel].SBAN.Equals("")){
				bw.SBan = 0;
			}
			else{
				bw.SBan = int.Parse(Wash1[Now_Sel].SBAN);
			}
			bw.ShowDialog();
			// The dialog result is written into the selected slot, and "0000" is treated as no
			// selection.
			Wash1[Now_Sel].SBAN = bw.SBan.ToString("0000");
			bw.Dispose();
			if(Wash1[Now_Sel].SBAN.Equals("0000") == false){
				int iRtn = StandSearch(Wash1[Now_Sel].SBAN);
				// A duplicate code is not added; the user may instead jump to where it already is.
				if(iRtn > 0){
					System.Windows.Forms.DialogResult result;
					result = MessageBox.Show("既に定番に登録されています。\r\nジャンプしますか？","確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					if(result == System.Windows.Forms.DialogResult.Yes){
						Sel_P = iRtn;
						StandRead();
					}
				}
				else{
					// Appends to the end and moves the selection to the new last entry.
					list_SCode.Add(Wash1[Now_Sel].SBAN);
					Stand_Kensu++;
					Sel_P = Stand_Kensu;
					MtnFg = true;
					StandRead();
				}
			}
			plFill.Refresh();
			plBottom.Enabled = true;
		}

		private void buttonIns_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			BunruiSel.frmBunruiSel bw = new BunruiSel.frmBunruiSel();
			if(Wash1[Now_Sel].SBAN.Equals("")){
				bw.SBan = 0;
			}
			else{
				bw.SBan = int.Parse(Wash1[Now_Sel].SBAN);
			}
			bw.ShowDialog();
			Wash1[Now_Sel].SBAN = bw.SBan.ToString("0000");
			bw.Dispose();
			if(Wash1[Now_Sel].SBAN.Equals("0000") == false){
				int iRtn = StandSearch(Wash1[Now_Sel].SBAN);
				if(iRtn > 0){
					System.Windows.Forms.DialogResult result;
					result = MessageBox.Show("既に定番に登録されています。\r\nジャンプしますか？","確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					if(result == System.Windows.Forms.DialogResult.Yes){
						Sel_P = iRtn;
						StandRead();
					}
				}
				else{
					// Inserts before the selected entry (index Sel_P-1), so the new code takes
					// position Sel_P and becomes the selection; with an empty list it goes in at
					// index 0.
					list_SCode.Insert(Sel_P > 0 ? Sel_P - 1 : 0, Wash1[Now_Sel].SBAN);
					Stand_Kensu++;
					if(Sel_P == 0){
						Sel_P = 1;
					}
					MtnFg = true;
					StandRead();
				}
			}
			plFill.Refresh();
			plBottom.Enabled = true;
		}

		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			if(Stand_Kensu > 0){
				System.Windows.Forms.DialogResult result;
				result = MessageBox.Show("この預り品を定番から削除します。\r\nよろしいですか？","確認",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2);
				if(result == System.Windows.Forms.DialogResult.Yes){
					// If the last entry was removed, the selection moves to the new last one; when
					// the list becomes empty, Sel_P is 0.
					list_SCode.RemoveAt(Sel_P - 1);
					Stand_Kensu--;
					if(Sel_P > Stand_Kensu){
						Sel_P = Stand_Kensu;
					}
					MtnFg = true;
					StandRead();
					plFill.Refresh();
				}
			}
			plBottom.Enabled = true;
		}

		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			g.Clear(Color.White);
			Font font1 = new Font("Tahoma", iFont, FontStyle.Bold);
			for(int i=0; i<Now_Sel; i++){
				g.FillRectangle(new SolidBrush(Color.White), 0, i*iHeight, iWidth*Yoko, iHeight);
				g.DrawString(Wash1[i].HINMEI, font1, new SolidBrush(Color.Black), 10, i*iHeight);
				g.DrawRectangle(new Pen(Color.Black), 0, i*iHeight, iWidth*Yoko, iHeight);
			}
			// The selected row spans the height left after the other four rows; with Tate=8 and
			// List_Max=5 it is 4 rows tall.
			g.FillRectangle(new SolidBrush(Color.FromArgb(128, 255, 192)), 0, Now_Sel*iHeight, iWidth*Yoko, iHeight*Tate - iHeight*(List_Max-1));
			g.DrawString(Wash1[Now_Sel].HINMEI, font1, new SolidBrush(Color.Black), 10, Now_Sel*iHeight);
			g.DrawRectangle(new Pen(Color.Black), 0, Now_Sel*iHeight, iWidth*Yoko, iHeight*Tate - iHeight*(List_Max-1));
			// Rows below the selection are anchored to the bottom: slot i is drawn at y =
			// iHeight*(Tate+i-List_Max), so slot 3 is at 6 rows and slot 4 at 7 rows.
			for(int i=Now_Sel+1; i<List_Max; i++){
				g.FillRectangle(new SolidBrush(Color.White), 0, iHeight*Tate + (i-List_Max)*iHeight, iWidth*Yoko, iHeight);
				g.DrawString(Wash1[i].HINMEI, font1, new SolidBrush(Color.Black), 10, iHeight*Tate + (i-List_Max)*iHeight);
				g.DrawRectangle(new Pen(Color.Black), 0, iHeight*Tate + (i-List_Max)*iHeight, iWidth    *Yoko, iHeight);
			}
		}

		private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x = e.X;
			int y = e.Y;
			// A tap on a row above the selection selects that slot's entry.
			if(x < iWidth*Yoko && y < iHeight*Now_Sel){
				int n = y / iHeight;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
			// A tap inside the tall selected row advances to the next entry and wraps from the
			// last entry back to the first.
			if(x < iWidth*Yoko && y > iHeight*Now_Sel && y < iHeight*Tate - iHeight*(List_Max-Now_Sel-1)){
				if(Sel_P < Stand_Kensu){
					Sel_P++;
				}
				else{
					Sel_P = 1;
				}
				StandRead();
				plFill.Refresh();
			}
			if(x < iWidth*Yoko && y > iHeight*Tate - iHeight*(List_Max-Now_Sel-1) && y < iHeight*Tate){
				// Example: y between 6 and 7 rows down gives n=3, and y between 7 and 8 rows gives
				// n=4.
				int n = (y - (iHeight*Tate - iHeight*(List_Max-Now_Sel-1))) / iHeight + Now_Sel + 1;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth  = plFill.Width;
			windowHeight = plFill.Height;
			// Divides the panel into Yoko columns and Tate rows, and rows are drawn iWidth*Yoko
			// wide.
			iWidth = windowWidth / Yoko;
			iHeight = windowHeight / Tate;
		}

		private void frmStandMtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int n;
			// Each arrow key jumps to a fixed slot (Up 1, Down 3, Left 0, Right 4) and does
			// nothing when that slot is blank.
			if(e.KeyCode == Keys.Up){
				n = 1;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
			if(e.KeyCode == Keys.Down){
				n = 3;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
			if(e.KeyCode == Keys.Left){
				n = 0;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
			if(e.KeyCode == Keys.Right){
				n = 4;
				if(Pos[n] > 0){
					Sel_P = Start_P + n;
					StandRead();
					plFill.Refresh();
				}
			}
		}

		private void frmStandMtn_Resize(object sender, System.EventArgs e)
		{
			// A form height of 400 pixels or more selects the 11-point font, which takes effect on
			// the next paint.
			if(this.Height / 80 > 4){
				iFont = 11;
			}
			else{
				iFont = 9;
			}
		}
	}
}
