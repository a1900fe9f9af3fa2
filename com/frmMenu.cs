/*
 * A menu form is built at run time from caption and ID pairs, one button per pair, stacked 43
 * pixels apart, with the ID held in its Tag. A button press stores that ID in ProgID and closes
 * the form. The back item closes without setting it, and the Closing handler then puts the back ID
 * there, so the caller reads either the chosen ID or the back ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com
{
	/// <summary>
	/// メニュー画面の共通部分。画面名のボタンを縦に並べ、押されたボタンの画面IDを ProgID に入れて閉じる。
	/// それ以外で閉じたときは ProgID が戻り先になる。
	/// </summary>
	public class frmMenu : System.Windows.Forms.Form
	{
		public string ProgID;
		private string Back;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;

		/// <param name="Items">画面名と画面IDの組（"顧客選択", "ClientSel", ...）</param>
		public frmMenu(string Title, string BackCaption, string BackID, params string[] Items)
		{
			Back = BackID;
			this.SuspendLayout();
			// The loop runs for half the item count rounded down, so a trailing caption without an
			// ID gets no button; five items give two buttons.
			for (int i = 0; i < Items.Length / 2; i++)
			{
				Button b = new Button();
				b.Font = new Font("Tahoma", 11F, FontStyle.Bold);
				b.Location = new Point(10, 6 + i * 43);
				b.Size = new Size(220, 38);
				b.TabStop = false;
				b.Text = Items[i * 2];
				b.Tag = Items[i * 2 + 1];
				b.Click += new EventHandler(this.button_Click);
				this.Controls.Add(b);
			}
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuItem1.Text = BackCaption;
			this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(240, 268);
			this.Menu = this.mainMenu1;
			this.Text = Title;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMenu_Closing);
			this.ResumeLayout(false);
		}

		private void button_Click(object sender, EventArgs e)
		{
			ProgID = (string)((Button)sender).Tag;
			this.Close();
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void frmMenu_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ProgID == null)
			{
				ProgID = Back;
			}
		}
	}
}
