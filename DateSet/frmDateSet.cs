/*
 * A Windows Forms screen for viewing and changing one stored date value. The constructor uses
 * com.IniLib to get a folder path, reads the first line of date.ini from that folder, and shows
 * characters 4–7 of it as month and day. The 納品日 button opens com.frmCalend to choose a new value,
 * and 登録 writes the current value back to the same file before closing. Every close sets ProgID to
 * "Menu1".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DateSet
{
	public class frmDateSet : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Nohinbi;
		private System.Windows.Forms.Button button_Nohinbi;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Set to "Menu1" on every close, so the caller can read it after the form has closed.
		/// </summary>
		public string ProgID;
		/// <summary>
		/// Folder that holds date.ini, filled by init; NohinbiRead and NohinbiWrite build their
		/// file path from it, so init must run before either of them.
		/// </summary>
		string Path;
		string Nohinbi;
		/// <summary>
		/// Starts as null and is only passed to and from the calendar screen; it is never read from
		/// or written to date.ini.
		/// </summary>
		string Nohinji;


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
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
			this.buttonOk = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.label_Nohinbi = new System.Windows.Forms.Label();
			this.button_Nohinbi = new System.Windows.Forms.Button();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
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
			this.menuItem2.Text = "登録";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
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
			// plBottom
			// 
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
			this.plFill.Controls.Add(this.label_Nohinbi);
			this.plFill.Controls.Add(this.button_Nohinbi);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			// 
			// label_Nohinbi
			// 
			this.label_Nohinbi.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Nohinbi.Location = new System.Drawing.Point(121, 86);
			this.label_Nohinbi.Name = "label_Nohinbi";
			this.label_Nohinbi.Size = new System.Drawing.Size(81, 25);
			this.label_Nohinbi.Text = "99月99日";
			this.label_Nohinbi.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Nohinbi
			// 
			this.button_Nohinbi.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.button_Nohinbi.Location = new System.Drawing.Point(54, 82);
			this.button_Nohinbi.Name = "button_Nohinbi";
			this.button_Nohinbi.Size = new System.Drawing.Size(60, 29);
			this.button_Nohinbi.TabIndex = 0;
			this.button_Nohinbi.Text = "納品日";
			this.button_Nohinbi.Click += new System.EventHandler(this.button_Nohinbi_Click);
			// 
			// frmDateSet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmDateSet";
			this.Text = "日付設定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDateSet_Closing);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public frmDateSet()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// init must run before disp, which formats the Nohinbi that init loads.
			this.init();
			this.disp();
		}

		public void init()
		{
			com.IniLib iniLib = new com.IniLib();

			Path = iniLib.GetPath();
			iniLib = null;

			Nohinbi = NohinbiRead();
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disables both buttons of the bottom panel before closing; the menu items stay
			// active.
			this.plBottom.Enabled = false;

			this.Close();
		}
		
		public void disp()
		{
			// Nohinbi must hold at least eight characters: characters 4–5 are shown as the month
			// and 6–7 as the day, so "00000000" shows as 00月00日.
			label_Nohinbi.Text = Nohinbi.Substring(4, 2) + "月" + Nohinbi.Substring(6, 2) + "日";
		}

		public string NohinbiRead()
		{
			string str = "";
			// Returned when the file is missing, empty or unreadable; only the first line is used.
			string ret = "00000000";

			try {
				System.IO.StreamReader hFile = new System.IO.StreamReader(Path + "/date.ini",
					System.Text.Encoding.UTF8);

				// An empty file makes ReadLine return null, so ret keeps its zeros.
				if ((str = hFile.ReadLine()) != null)
				{
					ret = str;
				}

				hFile.Close();
			}
			catch
			{
			}

			return ret;
		}

		public void NohinbiWrite(string Nohinbi)
		{
			try {
				// Passing false overwrites the file. Write errors are ignored and the screen still
				// closes.
				System.IO.StreamWriter hFile = new System.IO.StreamWriter(Path + "/date.ini",
					false, System.Text.Encoding.UTF8);

				hFile.WriteLine(Nohinbi);

				hFile.Close();
			}
			catch
			{
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// Saves whatever value is current, even one that was never changed or was reset to
			// zeros.
			this.NohinbiWrite(this.Nohinbi);
			ProgID = "Menu1";

			this.Close();
		}

		private void button_Nohinbi_Click(object sender, System.EventArgs e)
		{
			// The calendar is shown modally, and this panel stays disabled until the label has
			// been redrawn below.
			this.plFill.Enabled = false;
			com.frmCalend frmCalend = new com.frmCalend();

			frmCalend.Yoteibi = Nohinbi;
			frmCalend.Yoteiji = Nohinji;
			frmCalend.ShowDialog();

			if (frmCalend.Ret == "ok")
			{
				Nohinbi = frmCalend.Yoteibi;
				Nohinji = frmCalend.Yoteiji;
			}
			else
			{
				// Any calendar result other than "ok" resets both values to zeros, so a later 登録
				// saves "00000000".
				Nohinbi = "00000000";
				Nohinji = "000000";
			}

			frmCalend.Close();

			this.disp();
			this.plFill.Enabled = true;
		}

		private void frmDateSet_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, so cancelling also leaves ProgID as "Menu1".
			ProgID = "Menu1";
		}
	}
	
	/// <summary>
	/// デートセットのクラス
	/// </summary>
	public class DateSet
	{
		public DateSet()
		{
		}
	}
}
