/*
 * Edits a caller's TextBox through a copy: disp copies textarea1 into the memo box, 登録 copies the
 * memo back and sets Ret to "ok", and 中止 leaves textarea1 untouched. The caller must set textarea1
 * and call disp before showing the form, since disp reads textarea1.Text.
 */
using System;
using System.Windows.Forms;

namespace FuzaiMei
{
	/// <summary>
	/// 文章保守（不在票・伝票メッセージの文章を編集する）
	/// </summary>
	public class frmFuzaiMei : System.Windows.Forms.Form
	{
		/// <summary>
		/// 呼出し元のテキスト。disp() の前に設定する。このフォームの Controls には入れない
		/// （入れるとフォームの Dispose で一緒に破棄される）。
		/// </summary>
		public TextBox textarea1;
		/// <summary>
		/// "ok"：登録、"can"：中止（閉じ方によらず null にはならない）
		/// </summary>
		public string Ret = "can";

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.TextBox text_Memo;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		public frmFuzaiMei()
		{
			InitializeComponent();
		}

		public void disp()
		{
			text_Memo.Text = textarea1.Text;
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Ret = "can";
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// The only write to textarea1, so any close other than 登録 leaves the caller's text as
			// it was.
			textarea1.Text = text_Memo.Text;
			Ret = "ok";
			Close();
		}

		private void text_Memo_GotFocus(object sender, System.EventArgs e)
		{
			// 入力中だけキーボードを出す
			inputPanel1.Enabled = true;
		}

		private void text_Memo_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.text_Memo = new System.Windows.Forms.TextBox();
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
			// plBottom（下側はキーボードの分を空けておく）
			// 
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 138);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 130);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.text_Memo);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 138);
			// 
			// text_Memo
			// 
			this.text_Memo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.text_Memo.Location = new System.Drawing.Point(3, 3);
			this.text_Memo.Multiline = true;
			this.text_Memo.Name = "text_Memo";
			this.text_Memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.text_Memo.Size = new System.Drawing.Size(234, 132);
			this.text_Memo.TabIndex = 0;
			this.text_Memo.GotFocus += new System.EventHandler(this.text_Memo_GotFocus);
			this.text_Memo.LostFocus += new System.EventHandler(this.text_Memo_LostFocus);
			// 
			// frmFuzaiMei
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmFuzaiMei";
			this.Text = "文章保守";
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
