/*
 * Lets the user view three stored message texts, pick one of them and save that choice. It keeps
 * each text in memo1.txt to memo3.txt and the chosen number in memono.ini, all under a folder
 * obtained from com.IniLib. The constructor calls init and then disp: init loads the saved choice
 * and the texts, and disp paints the chosen panel blue. Tapping a panel changes the choice. The
 * maintenance button edits the chosen text in another form and saves it when that form reports
 * "ok". The set button writes the choice after a confirmation. Every close sets ProgID to "Menu1".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;


namespace Memo
{
	/// <summary>
	/// frmMemo の概要の説明です。
	/// </summary>
	public class frmMemo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox[] textarea1;
		private System.ComponentModel.IContainer components;
		public string ProgID;

		/// <summary>
		/// Zero-based index of the chosen slot; -1 means nothing is chosen, and the maintenance
		/// button checks for that.
		/// </summary>
		private int Sel_P = -1;
		/// <summary>
		/// Folder holding memono.ini and the memoN.txt files, set in init before any file access.
		/// </summary>
		private string Path;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox text_Memo2;
		private System.Windows.Forms.Panel plMemo2;
		private System.Windows.Forms.Panel plMemo3;
		private System.Windows.Forms.TextBox text_Memo3;
		private System.Windows.Forms.TextBox text_Memo1;
		private System.Windows.Forms.Panel plMemo1;
		private System.Windows.Forms.Button buttonMent;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		public frmMemo()
		{
			//
			// Windows フォーム デザイナ対応のため
			//
			InitializeComponent();

			init();
			disp();
		}

		public void init(){
			string memo;

			com.IniLib inilib = new com.IniLib();
			Path = inilib.GetPath();
			inilib = null;

			// The stored number is one-based; for example, a file holding "2" gives Sel_P 1, which
			// highlights the second panel.
			Sel_P = MemoNoRead() -1 ;

			memo = "毎度ありがとうございます。";

			// Maps slot index i to its text box, so methods taking a one-based No use index No -
			// 1.
			textarea1 = new TextBox[3];
			textarea1[ 0 ] = text_Memo1 ;
			textarea1[ 1 ] = text_Memo2 ;
			textarea1[ 2 ] = text_Memo3 ;

			// The boxes are read-only, so text changes only through the maintenance dialog.
			for( int i = 0; i < 3 ; i++ ){
				textarea1[i].ReadOnly = true;
			}

			for ( int i = 0; i < 3 ; i++ ){
				if( MemoExists( i + 1) ) {
					MemoRead( i + 1) ;
				}
				else {
					// A missing file gets the default text and is written at once, so the next
					// start reads it back.
					textarea1[ i ].Text = memo;
					MemoWrite( i + 1) ;
				}
			}

		}

		public void disp(){

			// Only 0, 1 and 2 change the colors; any other value, such as -1, leaves the panels
			// unchanged.
			switch( Sel_P ){
				case 0 :
					plMemo1.BackColor = Color.Blue;
					plMemo2.BackColor = Color.White;
					plMemo3.BackColor = Color.White;
					break;
				case 1 :
					plMemo1.BackColor = Color.White;
					plMemo2.BackColor = Color.Blue;
					plMemo3.BackColor = Color.White;
					break;
				case 2 :
					plMemo1.BackColor = Color.White;
					plMemo2.BackColor = Color.White;
					plMemo3.BackColor = Color.Blue;
					break;
			}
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
			this.text_Memo2 = new System.Windows.Forms.TextBox();
			this.plMemo2 = new System.Windows.Forms.Panel();
			this.plMemo3 = new System.Windows.Forms.Panel();
			this.text_Memo3 = new System.Windows.Forms.TextBox();
			this.text_Memo1 = new System.Windows.Forms.TextBox();
			this.plMemo1 = new System.Windows.Forms.Panel();
			this.buttonMent = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.plMemo2.SuspendLayout();
			this.plMemo3.SuspendLayout();
			this.plMemo1.SuspendLayout();
			this.plFill.SuspendLayout();
			this.plBottom.SuspendLayout();
			base.SuspendLayout();
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			this.menuItem2.Text = "設定";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			this.text_Memo2.Dock = System.Windows.Forms.DockStyle.Right;
			this.text_Memo2.Location = new System.Drawing.Point(33, 0);
			this.text_Memo2.Multiline = true;
			this.text_Memo2.Name = "text_Memo2";
			this.text_Memo2.Size = new System.Drawing.Size(207, 76);
			this.text_Memo2.TabIndex = 0;
			this.text_Memo2.Text = "textBox2";
			this.plMemo2.Controls.Add(this.text_Memo2);
			this.plMemo2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plMemo2.Location = new System.Drawing.Point(0, 76);
			this.plMemo2.Name = "plMemo2";
			this.plMemo2.Size = new System.Drawing.Size(240, 76);
			this.plMemo2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plMemo2_MouseUp);
			this.plMemo3.Controls.Add(this.text_Memo3);
			this.plMemo3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plMemo3.Location = new System.Drawing.Point(0, 152);
			this.plMemo3.Name = "plMemo3";
			this.plMemo3.Size = new System.Drawing.Size(240, 76);
			this.plMemo3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plMemo3_MouseUp);
			this.text_Memo3.Dock = System.Windows.Forms.DockStyle.Right;
			this.text_Memo3.Location = new System.Drawing.Point(33, 0);
			this.text_Memo3.Multiline = true;
			this.text_Memo3.Name = "text_Memo3";
			this.text_Memo3.Size = new System.Drawing.Size(207, 76);
			this.text_Memo3.TabIndex = 0;
			this.text_Memo3.Text = "textBox3";
			this.text_Memo1.Dock = System.Windows.Forms.DockStyle.Right;
			this.text_Memo1.Location = new System.Drawing.Point(33, 0);
			this.text_Memo1.Multiline = true;
			this.text_Memo1.Name = "text_Memo1";
			this.text_Memo1.Size = new System.Drawing.Size(207, 76);
			this.text_Memo1.TabIndex = 0;
			this.text_Memo1.Text = "textBox1";
			this.plMemo1.Controls.Add(this.text_Memo1);
			this.plMemo1.Dock = System.Windows.Forms.DockStyle.Top;
			this.plMemo1.Location = new System.Drawing.Point(0, 0);
			this.plMemo1.Name = "plMemo1";
			this.plMemo1.Size = new System.Drawing.Size(240, 76);
			this.plMemo1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plMemo1_MouseUp);
			this.buttonMent.Font = new System.Drawing.Font("Tahoma", 11f, System.Drawing.FontStyle.Bold);
			this.buttonMent.Location = new System.Drawing.Point(153, 3);
			this.buttonMent.Name = "buttonMent";
			this.buttonMent.Size = new System.Drawing.Size(55, 32);
			this.buttonMent.TabIndex = 2;
			this.buttonMent.TabStop = false;
			this.buttonMent.Text = "保守";
			this.buttonMent.Click += new System.EventHandler(this.buttonMent_Click);
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11f, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(93, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "設定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.plFill.Controls.Add(this.plMemo2);
			this.plFill.Controls.Add(this.plMemo3);
			this.plFill.Controls.Add(this.plMemo1);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11f, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(33, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			this.plBottom.Controls.Add(this.buttonMent);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			base.Controls.Add(this.plFill);
			base.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmMemo";
			this.Text = "伝票メッセージ設定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMemo_Closing);
			this.plMemo2.ResumeLayout(false);
			this.plMemo3.ResumeLayout(false);
			this.plMemo1.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.plBottom.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns 1 when the file is missing, empty or not a number, because the exception is
		/// swallowed and No keeps its default.
		/// </summary>
		public int MemoNoRead(){
			int No = 1;
			string dat;

			try{
				StreamReader sr = new StreamReader( Path + @"/memono.ini" , System.Text.Encoding.UTF8);

				dat = sr.ReadLine();
				if (dat != null) {
					No = Int32.Parse(dat);
				}
				sr.Close();
			}
			catch{
			}

			return No;
		}

		public void MemoNoWrite(int No){

			try{
				FileStream fs = new FileStream( Path + @"/memono.ini" ,
													FileMode.Create,
													FileAccess.Write,
													FileShare.None);

              	// Writes the number followed by CR LF; ReadLine in MemoNoRead drops the line end
              	// on the next read.
              	fs.Write(System.Text.Encoding.UTF8.GetBytes(No.ToString()),0
							,System.Text.Encoding.UTF8.GetBytes(No.ToString()).Length);

				fs.WriteByte(13);
				fs.WriteByte(10);
				fs.Close();
			}
			catch{
			}

		}

		/// <summary>
		/// 指定したメモが存在するか調べる
		/// </summary>
		public bool MemoExists(int No){
			// For example, No 2 checks memo2.txt in Path.
			System.IO.FileInfo fi = new System.IO.FileInfo( Path + @"/memo" + No.ToString() + ".txt" );

			return fi.Exists;			
		}
			
		/// <summary>
		/// メモを読み込む
		/// </summary>
		public void MemoRead(int No){
			try{
				StreamReader sr = new StreamReader( Path + @"/memo" + No.ToString() + ".txt" , System.Text.Encoding.UTF8 );

				textarea1[ No - 1 ].Text = sr.ReadToEnd();

				sr.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message, "エラー[MemoRead]" );
			}
		}

		/// <summary>
		/// メモを書き込む
		/// </summary>
		public void MemoWrite(int No){
			try{
				// The false argument overwrites the file instead of appending.
				StreamWriter sw = new StreamWriter( Path + @"/memo" + No.ToString() + ".txt" , false , System.Text.Encoding.UTF8 );

				sw.Write( textarea1[ No - 1 ].Text );
				sw.Close();
			}
			catch(Exception e){
				MessageBox.Show(e.Message, "エラー[MemoWrite]" );
			}
		}


		private void buttonCan_Click(object sender, System.EventArgs e) {
			// Disabling the button panel blocks further clicks while the form closes.
			plBottom.Enabled = false;

			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e) {
			DialogResult result;
			plBottom.Enabled = false;

			result = MessageBox.Show( "伝票メッセージを設定します。\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
			if ( result == DialogResult.OK ){
				// Saved one-based, so the next init subtracts one to restore the same slot.
				MemoNoWrite( Sel_P + 1);
				ProgID = "Menu1";
				Close();
			}

			// Re-enables the buttons after the user cancels the confirmation.
			plBottom.Enabled = true;
		}

		private void buttonMent_Click(object sender, System.EventArgs e) {
			string Ret;
			plBottom.Enabled = false;

			if( Sel_P != -1 ){
				FuzaiMei.frmFuzaiMei frm1 = new FuzaiMei.frmFuzaiMei();
				// The dialog receives the slot's own text box, and whatever box it holds
				// afterwards is put back into the slot.
				frm1.textarea1 = textarea1[ Sel_P ];
				frm1.disp();
				frm1.ShowDialog();
				textarea1[ Sel_P ] = frm1.textarea1;
				Ret = frm1.Ret;
				frm1.Dispose(); 

				// The text is saved only when the dialog reports "ok"; otherwise the file stays as
				// it was.
				if( Ret.Equals("ok") ){
					MemoWrite( Sel_P + 1 );
					disp();
				}
			}

			plBottom.Enabled = true;
		}

		private void plMemo1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			Sel_P = 0;
			disp();
		}

		private void plMemo2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			Sel_P = 1;
			disp();
		}

		private void plMemo3_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			Sel_P = 2;
			disp();
		}

		private void frmMemo_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Runs on every close, including cancel and the menu items, so callers always see
			// "Menu1".
			ProgID = "Menu1";
		}

		private void plFill_Resize(object sender, System.EventArgs e) {
			int Height;

			// For example, 228 / 3 = 76 each. plMemo2 is docked Fill, so it takes any leftover
			// pixels.
			Height = plFill.Height / 3;

			plMemo1.Height = Height;
			plMemo2.Height = Height;
			plMemo3.Height = Height;
		}
	}
}
