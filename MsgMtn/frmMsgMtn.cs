/*
 * Edits one customer's message file, msg{KBAN}.txt under the data path from IniLib. Load reads it
 * as UTF-8 into the text box, 登録 overwrites it with the box's text, and 削除 deletes it after a
 * Yes/No check. KBAN and KNAME must be set after construction and before the form loads. A failed
 * read leaves the box empty and the form open; a failed write or delete is shown in a message box
 * and the form still closes.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace MsgMtn
{
	/// <summary>
	/// 伝言保守（顧客ごとの伝言 msg{KBAN}.txt を編集・削除する）
	/// </summary>
	public class frmMsgMtn : System.Windows.Forms.Form
	{
		/// <summary>
		/// 顧客番号・顧客名。表示の前に設定する。
		/// </summary>
		public string KBAN;
		public string KNAME;

		private string Path;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.TextBox text_Msg;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		public frmMsgMtn()
		{
			InitializeComponent();

			com.IniLib lib = new com.IniLib();
			Path = lib.GetPath();
			lib = null;
		}

		private void frmMsgMtn_Load(object sender, System.EventArgs e)
		{
			// KBAN・KNAME は生成後に設定されるので、表示はここで行う
			label_Name.Text = KNAME.Trim() + "　様";
			text_Msg.Text = "";
			// A missing file just leaves the box empty.
			if (File.Exists(Path + "/msg" + KBAN + ".txt"))
			{
				try
				{
					StreamReader sr = new StreamReader(Path + "/msg" + KBAN + ".txt", System.Text.Encoding.UTF8);
					text_Msg.Text = sr.ReadToEnd();
					sr.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "エラー[MsgRead]");
				}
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
			try
			{
				// false overwrites the whole file, and an empty box still writes an empty file
				// rather than deleting it.
				StreamWriter sw = new StreamWriter(Path + "/msg" + KBAN + ".txt", false, System.Text.Encoding.UTF8);
				sw.Write(text_Msg.Text);
				sw.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー[MsgWrite]");
			}
			Close();
		}

		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// Button2 makes No the default, so a careless tap does not delete.
			DialogResult result = MessageBox.Show("伝言を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes)
			{
				try
				{
					File.Delete(Path + "/msg" + KBAN + ".txt");
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "エラー[MsgDelete]");
				}
				Close();
			}
			// Reached on No, re-enabling the buttons disabled above; after Yes the form is already
			// closing.
			plBottom.Enabled = true;
		}

		private void text_Msg_GotFocus(object sender, System.EventArgs e)
		{
			// 入力中だけキーボードを出す
			inputPanel1.Enabled = true;
		}

		private void text_Msg_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonDel = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.label_Name = new System.Windows.Forms.Label();
			this.text_Msg = new System.Windows.Forms.TextBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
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
			this.buttonOk.Location = new System.Drawing.Point(153, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 2;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "登録";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonDel
			// 
			this.buttonDel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDel.Location = new System.Drawing.Point(93, 3);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(55, 32);
			this.buttonDel.TabIndex = 1;
			this.buttonDel.TabStop = false;
			this.buttonDel.Text = "削除";
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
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
			// plBottom（下側はキーボードの分を空けておく）
			// 
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonDel);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 138);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 130);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.text_Msg);
			this.plFill.Controls.Add(this.label_Name);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 138);
			// 
			// label_Name
			// 
			this.label_Name.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Name.Location = new System.Drawing.Point(3, 3);
			this.label_Name.Name = "label_Name";
			this.label_Name.Size = new System.Drawing.Size(234, 22);
			// 
			// text_Msg
			// 
			this.text_Msg.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.text_Msg.Location = new System.Drawing.Point(3, 28);
			this.text_Msg.Multiline = true;
			this.text_Msg.Name = "text_Msg";
			this.text_Msg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.text_Msg.Size = new System.Drawing.Size(234, 107);
			this.text_Msg.TabIndex = 0;
			this.text_Msg.GotFocus += new System.EventHandler(this.text_Msg_GotFocus);
			this.text_Msg.LostFocus += new System.EventHandler(this.text_Msg_LostFocus);
			// 
			// frmMsgMtn
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmMsgMtn";
			this.Text = "伝言保守";
			this.Load += new System.EventHandler(this.frmMsgMtn_Load);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
