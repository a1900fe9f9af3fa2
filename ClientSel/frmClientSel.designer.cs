namespace ClientSel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmClientSel : System.Windows.Forms.Form 
    {
        private System.ComponentModel.IContainer components;

        #region "Windows フォーム デザイナが生成したコード "

        private System.Windows.Forms.MainMenu mainMenu1;
	    private System.Windows.Forms.Panel plTop;
	    private System.Windows.Forms.Button buttonList;
	    private System.Windows.Forms.Button buttonSearch;
	    private System.Windows.Forms.Button buttonRePrint;
	    private System.Windows.Forms.Button buttonExit;
	    private System.Windows.Forms.Panel plBottom;
	    private System.Windows.Forms.Button buttonJob4;
	    private System.Windows.Forms.Button buttonJob3;
	    private System.Windows.Forms.Button buttonJob2;
	    private System.Windows.Forms.Button buttonJob1;
	    private System.Windows.Forms.Panel plFill;
	    private System.Windows.Forms.MenuItem menuItem1;
	    private System.Windows.Forms.MenuItem menuItem2;
	    private System.Windows.Forms.MenuItem menuItem3;
	    private System.Windows.Forms.MenuItem menuItem4;
	    private System.Windows.Forms.MenuItem menuItem5;
	    private System.Windows.Forms.MenuItem menuItem6;
        private Microsoft.WindowsCE.Forms.Notification notification1;
        private Button buttonMsg;

        //フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    
        // Windows フォーム デザイナで必要です。
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.plTop = new System.Windows.Forms.Panel();
            this.buttonList = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonRePrint = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonJob4 = new System.Windows.Forms.Button();
            this.buttonJob3 = new System.Windows.Forms.Button();
            this.buttonJob2 = new System.Windows.Forms.Button();
            this.buttonJob1 = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.buttonMsg = new System.Windows.Forms.Button();
            this.notification1 = new Microsoft.WindowsCE.Forms.Notification();
            this.plTop.SuspendLayout();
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
            this.menuItem1.Text = "戻る";
            this.menuItem1.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.Text = "処理";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "預り品";
            this.menuItem3.Click += new System.EventHandler(this.buttonJob1_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "入金";
            this.menuItem4.Click += new System.EventHandler(this.buttonJob2_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "返却";
            this.menuItem5.Click += new System.EventHandler(this.buttonJob3_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "不在";
            this.menuItem6.Click += new System.EventHandler(this.buttonJob4_Click);
            // 
            // plTop
            // 
			this.plTop.Controls.Add(buttonList);
			this.plTop.Controls.Add(buttonSearch);
			this.plTop.Controls.Add(buttonRePrint);
			this.plTop.Controls.Add(buttonExit);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(240, 40);
            // 
			// buttonList
			// 
			this.buttonList.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonList.Location = new Point(123, 3);
			this.buttonList.Name = "buttonList";
			this.buttonList.Size = new Size(55, 32);
			this.buttonList.TabIndex = 2;
			this.buttonList.TabStop = false;
			this.buttonList.Text = "一覧";
			this.buttonList.Click += new EventHandler(this.buttonList_Click);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonSearch.Location = new Point(183, 3);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new Size(55, 32);
			this.buttonSearch.TabIndex = 3;
			this.buttonSearch.TabStop = false;
			this.buttonSearch.Text = "検索";
			this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
			// 
			// buttonRePrint
			// 
			this.buttonRePrint.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonRePrint.Location = new Point(63, 3);
			this.buttonRePrint.Name = "buttonRePrint";
			this.buttonRePrint.Size = new Size(55, 32);
			this.buttonRePrint.TabIndex = 1;
			this.buttonRePrint.TabStop = false;
			this.buttonRePrint.Text = "再印字";
			this.buttonRePrint.Click += new EventHandler(this.buttonRePrint_Click);
			// 
            // buttonExit
            // 
            this.buttonExit.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.buttonExit.Location = new Point(3, 3);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new Size(55, 32);
            this.buttonExit.TabIndex = 0;
			this.buttonExit.TabStop = false;
            this.buttonExit.Text = "戻る";
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // plBottom
            // 
			this.plBottom.Controls.Add(buttonJob4);
			this.plBottom.Controls.Add(buttonJob3);
			this.plBottom.Controls.Add(buttonJob2);
			this.plBottom.Controls.Add(buttonJob1);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
			// buttonJob4
			// 
			this.buttonJob4.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonJob4.Location = new Point(182, 3);
			this.buttonJob4.Name = "buttonJob4";
			this.buttonJob4.Size = new Size(55, 32);
			this.buttonJob4.TabIndex = 3;
			this.buttonJob4.TabStop = false;
			this.buttonJob4.Text = "不在";
			this.buttonJob4.Click += new EventHandler(this.buttonJob4_Click);
			// 
			// buttonJob3
			// 
			this.buttonJob3.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonJob3.Location = new Point(123, 3);
			this.buttonJob3.Name = "buttonJob3";
			this.buttonJob3.Size = new Size(55, 32);
			this.buttonJob3.TabIndex = 2;
			this.buttonJob3.TabStop = false;
			this.buttonJob3.Text = "返却";
			this.buttonJob3.Click += new EventHandler(this.buttonJob3_Click);
			// 
			// buttonJob2
			// 
			this.buttonJob2.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonJob2.Location = new Point(63, 3);
			this.buttonJob2.Name = "buttonJob2";
			this.buttonJob2.Size = new Size(55, 32);
			this.buttonJob2.TabIndex = 1;
			this.buttonJob2.TabStop = false;
			this.buttonJob2.Text = "入金";
			this.buttonJob2.Click += new EventHandler(this.buttonJob2_Click);
			// 
			// buttonJob1
			// 
			this.buttonJob1.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.buttonJob1.Location = new Point(3, 3);
			this.buttonJob1.Name = "buttonJob1";
			this.buttonJob1.Size = new Size(55, 32);
			this.buttonJob1.TabIndex = 0;
			this.buttonJob1.TabStop = false;
			this.buttonJob1.Text = "預り品";
			this.buttonJob1.Click += new EventHandler(this.buttonJob1_Click);
            // 
            // plFill
            // 
			this.plFill.Controls.Add(buttonMsg);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 40);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 188);
            this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseUp);
            // 
            // buttonMsg
            // 
            this.buttonMsg.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonMsg.Location = new System.Drawing.Point(182, 70);
            this.buttonMsg.Name = "buttonMsg";
            this.buttonMsg.Size = new System.Drawing.Size(55, 32);
            this.buttonMsg.TabIndex = 4;
            this.buttonMsg.TabStop = false;
            this.buttonMsg.Text = "伝言";
            this.buttonMsg.Visible = false;
            this.buttonMsg.Click += new System.EventHandler(this.buttonMsg_Click);
            // 
            // notification1
            // 
            this.notification1.Caption = "伝言";
            this.notification1.Text = "notification1";
            this.notification1.ResponseSubmitted += new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(this.notification1_ResponseSubmitted);
            // 
            // frmClientSel
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Controls.Add(this.plTop);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmClientSel";
            this.Text = "顧客選択";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmClientSel_Closing);
            this.Resize += new System.EventHandler(this.frmClientSel_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmClientSel_KeyDown);
            this.plTop.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
