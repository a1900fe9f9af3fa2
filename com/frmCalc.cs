/*
 * A modal number pad keeps the magnitude and the sign of the entry apart and copies them into
 * NewVal only when 確定 is pressed. Every digit, C and － button shares one handler. The two large
 * buttons call the same handlers as the two menu items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com
{
	/// <summary>
	/// 数値入力（電卓）。呼出し側は ShowDialog の後 NewVal を読む。中止では初期値のまま。
	/// </summary>
	public class frmCalc : System.Windows.Forms.Form
	{
		public int NewVal;

		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label label_Title;
		private Label label_Val;

		int Val;			// 入力中の値（絶対値）
		bool Minus;			// マイナス
		bool First;			// 次のキーで表示値を置き換える

		/// <summary>
		/// bFirst が true のとき、初期値を表示し最初の数字キーでそれを置き換える。
		/// </summary>
		public frmCalc(string Title, int Init, bool bFirst)
		{
			InitializeComponent();
			label_Title.Text = Title;
			NewVal = Init;
			Val = Math.Abs(Init);
			Minus = Init < 0;
			First = bFirst;
			disp();
		}

		private void InitializeComponent()
		{
			Font font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.label_Title = new Label();
			this.label_Val = new Label();
			this.SuspendLayout();
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new EventHandler(this.buttonCan_Click);
			this.menuItem2.Text = "確定";
			this.menuItem2.Click += new EventHandler(this.buttonOk_Click);
			this.label_Title.Font = font;
			this.label_Title.Location = new Point(4, 4);
			this.label_Title.Size = new Size(232, 24);
			this.label_Val.Font = new Font("Tahoma", 16F, FontStyle.Bold);
			this.label_Val.BackColor = Color.White;
			this.label_Val.TextAlign = ContentAlignment.MiddleRight;
			this.label_Val.Location = new Point(4, 30);
			this.label_Val.Size = new Size(232, 34);
			// ７８９Ｃ／４５６－／１２３中止／０確定
			string[] keys = { "7", "8", "9", "C", "4", "5", "6", "－", "1", "2", "3", "中止", "0", "確定" };
			for (int i = 0; i < keys.Length; i++)
			{
				Button b = new Button();
				b.Font = font;
				b.TabStop = false;
				b.Text = keys[i];
				b.Location = new Point(4 + (i < 12 ? i % 4 : (i - 12) * 2) * 58, 70 + (i < 12 ? i / 4 : 3) * 48);
				b.Size = new Size(i < 12 ? 56 : 114, 44);
				if (keys[i] == "中止") b.Click += new EventHandler(this.buttonCan_Click);
				else if (keys[i] == "確定") b.Click += new EventHandler(this.buttonOk_Click);
				else b.Click += new EventHandler(this.buttonKey_Click);
				this.Controls.Add(b);
			}
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(240, 268);
			this.Controls.Add(this.label_Title);
			this.Controls.Add(this.label_Val);
			this.Menu = this.mainMenu1;
			this.Name = "frmCalc";
			this.Text = "数値入力";
			this.ResumeLayout(false);
		}

		private void disp()
		{
			label_Val.Text = (Minus ? "-" : "") + Val.ToString();
		}

		private void buttonKey_Click(object sender, EventArgs e)
		{
			string key = ((Button)sender).Text;
			if (key == "C")
			{
				Val = 0;
				Minus = false;
			}
			else if (key == "－")
			{
				Minus = !Minus;
			}
			else
			{
				if (First)
				{
					Val = 0;
					Minus = false;
				}
				// ９桁まで
				if (Val < 100000000)
				{
					// A digit is added only while Val has at most eight digits, so Val tops out at
					// 999,999,999 and stays within int; at 123,456,789 a further digit is ignored.
					Val = Val * 10 + int.Parse(key);
				}
			}
			First = false;
			disp();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			NewVal = Minus ? -Val : Val;
			this.Close();
		}

		private void buttonCan_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
