using System.Windows.Forms;

namespace StandMei {
	public partial class frmStandMei : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;

		// フォームがデバイス固有情報の一覧をクリーンアップするために dispose をオーバーライドします。
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.text_Name = new System.Windows.Forms.TextBox();
            this.label_Code = new System.Windows.Forms.Label();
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
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 138);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 130);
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
            this.plFill.Controls.Add(this.text_Name);
            this.plFill.Controls.Add(this.label_Code);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 138);
            // 
            // text_Name
            // 
            this.text_Name.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.text_Name.Location = new System.Drawing.Point(81, 61);
            this.text_Name.MaxLength = 15;
            this.text_Name.Name = "text_Name";
            this.text_Name.Size = new System.Drawing.Size(145, 24);
            this.text_Name.TabIndex = 0;
            this.text_Name.Text = "textBox1";
            this.text_Name.LostFocus += new System.EventHandler(this.text_Name_LostFocus);
            this.text_Name.GotFocus += new System.EventHandler(this.text_Name_GotFocus);
            // 
            // label_Code
            // 
            this.label_Code.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label_Code.Location = new System.Drawing.Point(15, 61);
            this.label_Code.Name = "label_Code";
            this.label_Code.Size = new System.Drawing.Size(60, 25);
            this.label_Code.Text = "01";
            this.label_Code.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmStandMei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmStandMei";
            this.Text = "定番名";
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.TextBox text_Name;
		private System.Windows.Forms.Label label_Code;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
	}
}
