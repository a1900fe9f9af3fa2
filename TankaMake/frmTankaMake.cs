/*
 * Makes sure tanka.txt has one 2000-byte block for every customer counted in client.txt, appending
 * zero bytes only where the file is shorter. The form reads the data path when it is built, asks
 * for confirmation, extends the file while showing progress in label3, and then closes. ProgID is
 * set when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TankaMake
{
	/// <summary>
	/// 単価作成。tanka.txt（顧客ごとに1000品目 x 2バイト）を client.txt の顧客数分まで
	/// 0 で埋めて伸ばす。すでにある単価はそのまま残す。
	/// </summary>
	public class frmTankaMake : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		public string ProgID;
		private string Path;

		public frmTankaMake()
		{
			InitializeComponent();
			init();
		}
		public void init()
		{
			com.IniLib ini = new com.IniLib();
			Path = ini.GetPath();
			ini = null;
			label1.Text = "単価表を作成します。";
			label2.Text = "よろしいですか？";
			label3.Text = "";
		}
		/// <summary>
		/// Customer c owns bytes (c-1)*2000 to c*2000-1. Every customer in client.txt whose block
		/// is missing or cut short gets zeros (no customer price) up to the end of its block;
		/// bytes already in the file are not written.
		/// </summary>
		public void TankaFileMake()
		{
			com.FileLib fl = new com.FileLib();
			int ClientSu = fl.ClientCount(Path);
			fl = null;
			// One block is 1000 items times 2 bytes, and this zero buffer is also the largest
			// amount written in one step.
			byte[] zero = new byte[1000 * 2];
			try
			{
				System.IO.FileStream fs = new System.IO.FileStream(Path + "/tanka.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
				long len = fs.Length;
				// Writing starts at the end of the file, so existing bytes are never overwritten;
				// len follows how long the file has grown.
				fs.Seek(0, System.IO.SeekOrigin.End);
				for (int i = 1; i <= ClientSu; i++)
				{
					// Example: a 3000-byte file gets 1000 bytes for customer 2 and then 2000 bytes
					// for customer 3. The long casts keep i times 2000 from overflowing an int.
					if (len < (long)i * zero.Length)
					{
						fs.Write(zero, 0, (int)((long)i * zero.Length - len));
						len = (long)i * zero.Length;
					}
					// label3 is refreshed on each customer, so the progress text is drawn while
					// the loop is still running.
					label3.Text = i.ToString("#####") + " / " + ClientSu.ToString("#####");
					label3.Refresh();
				}
				fs.Close();
			}
			catch (System.Exception e)
			{
				// Errors are only shown here; buttonOk_Click still closes the form afterwards.
				System.Windows.Forms.MessageBox.Show(e.Message, "エラー[TankaFileMake]");
			}
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			DialogResult ret = MessageBox.Show("単価表を作成します。" +
												"\r\n" + "よろしいですか？　　　　", "確認",
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Exclamation,
												MessageBoxDefaultButton.Button1);
			if (ret == DialogResult.Yes)
			{
				plBottom.Enabled = false;
				label1.Text = "単価表を作成中です。";
				label2.Text = "しばらくお待ちください。";
				label1.Refresh();
				label2.Refresh();
				// The labels are refreshed first so the wait message is visible during the
				// synchronous file work.
				TankaFileMake();
				Close();
			}
		}

		private void frmTankaMake_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// ProgID is set on every close, whether the form was cancelled or finished.
			ProgID = "Menu5";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.plFill = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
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
			this.menuItem2.Text = "実行";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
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
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(123, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "実行";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.label3);
			this.plFill.Controls.Add(this.label2);
			this.plFill.Controls.Add(this.label1);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 228);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(25, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(190, 25);
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(25, 83);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(190, 25);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(25, 58);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(190, 25);
			// 
			// frmTankaMake
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmTankaMake";
			this.Text = "単価作成";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTankaMake_Closing);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
