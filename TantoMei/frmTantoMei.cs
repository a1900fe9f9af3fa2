/*
 * A form that shows a code and a name taken from the Tanto1 object, lets the user edit the name,
 * checks it and reports the outcome through Ret. The menu items and the bottom buttons share the
 * same two click handlers. disp must run after Tanto1 is filled, or the designer's placeholder
 * text stays on screen. When the name is accepted it is written back into Tanto1.NAME before the
 * form closes.
 */
namespace TantoMei {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 担当者名入力画面クラス
	/// </summary>
	public class frmTantoMei : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox text_Name;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Code;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonOk;
		private System.ComponentModel.IContainer components;

		// InputPanel クラスのオブジェクトを宣言する
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

		/*================================================*/

		/// <summary> 
		/// デストラクタ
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

			// コンポーネント破棄処理を呼ぶ
			base.Dispose( disposing );

		}
		/*================================================*/

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.text_Name = new System.Windows.Forms.TextBox();
			this.plFill = new System.Windows.Forms.Panel();
			this.label_Code = new System.Windows.Forms.Label();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.plFill.SuspendLayout();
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
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "登録";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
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
			// plFill
			// 
			this.plFill.Controls.Add(this.text_Name);
			this.plFill.Controls.Add(this.label_Code);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 0);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 138);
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
			// buttonCan
			// 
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
			this.plBottom.Location = new System.Drawing.Point(0, 138);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 130);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(123, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "登録";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// frmTantoMei
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Menu = this.mainMenu1;
			this.Name = "frmTantoMei";
			this.Text = "担当者名";
			this.plFill.ResumeLayout(false);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/*================================================*/
		// クラスのオブジェクトを宣言する
		public com.Tanto Tanto1 = new com.Tanto();
		/// <summary>
		/// Set to "ok" or "can" just before the form closes; it stays null if the form closes any
		/// other way.
		/// </summary>
		public string Ret;
		/*================================================*/
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public frmTantoMei()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		/*================================================*/
		/// <summary>
		/// データ画面表示
		/// </summary>
		public void disp(){
			label_Code.Text = Tanto1.CODE;
			text_Name.Text = Tanto1.NAME;
		}
		/*================================================*/
		/// <summary>
		/// データチェック
		/// </summary>
		public int ItemCheck() {
			byte[] buf = new byte[19];
            String strtxt;

			//データ[担当者名]チェック
			strtxt = text_Name.Text;
			// Whitespace-only input counts as blank and returns 10.
			if (strtxt.Trim().Equals("")) {
				return (10);
			}
            // The limit counts UTF-8 bytes of the trimmed text, not characters. For example, five
            // kana at 3 bytes each make 15 bytes and pass, while six make 18 and return 11.
            buf = System.Text.Encoding.UTF8.GetBytes(strtxt.Trim());
			if (buf.Length > 15 ){
				return(11);
			}
			return (0);
		}
		/*================================================*/
		/// <summary>
		/// 中止ボタン　UP
		/// </summary>
		private void buttonCan_Click(object sender, System.EventArgs e){
			// Disables both buttons so they cannot fire again while the form is closing.
			plBottom.Enabled = false;
			Ret = "can";
			Close();
		}
		/*================================================*/
		/// <summary>
		/// 登録ボタン　UP
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e){
			int i = ItemCheck();
			switch(i){
				case 0:
					plBottom.Enabled = false;
					// Stores the untrimmed text, right-padded with spaces to 15 characters.
					Tanto1.NAME = text_Name.Text.PadRight(15, ' ');
					Ret = "ok";
					Close();
					break;
				case 10:
					// The chosen button is ignored, so either choice leaves the form open for
					// another edit.
					MessageBox.Show("担当者名が空白です", "エラー",
						MessageBoxButtons.RetryCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1
						);
					break;
				case 11:
					MessageBox.Show("担当者名の桁数オーバーです", "エラー",
						MessageBoxButtons.RetryCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1
						);
					break;
			}
		}
		private void text_Name_GotFocus(object sender, System.EventArgs e)
		{
            // Shows the soft input panel only while the name box has focus.
            inputPanel1.Enabled = true;
		}

		private void text_Name_LostFocus(object sender, System.EventArgs e)
		{
            inputPanel1.Enabled = false;
		}
	}
}
