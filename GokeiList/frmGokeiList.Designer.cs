namespace GokeiList
{
    partial class frmGokeiList
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonDw;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonDw = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonUp
            // 
            this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonUp.Location = new System.Drawing.Point(3, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(32, 32);
            this.buttonUp.TabIndex = 2;
            this.buttonUp.TabStop = false;
            this.buttonUp.Text = "▲";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonCan
            // 
            this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonCan.Location = new System.Drawing.Point(62, 3);
            this.buttonCan.Name = "buttonCan";
            this.buttonCan.Size = new System.Drawing.Size(55, 32);
            this.buttonCan.TabIndex = 0;
            this.buttonCan.TabStop = false;
            this.buttonCan.Text = "戻る";
            this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonDw);
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Controls.Add(this.buttonUp);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonDw
            // 
            this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonDw.Location = new System.Drawing.Point(205, 3);
            this.buttonDw.Name = "buttonDw";
            this.buttonDw.Size = new System.Drawing.Size(32, 32);
            this.buttonDw.TabIndex = 3;
            this.buttonDw.TabStop = false;
            this.buttonDw.Text = "▼";
            this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "印刷";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // plFill
            // 
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 228);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "戻る";
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "印刷";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // frmGokeiList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmGokeiList";
            this.Text = "合計一覧表";
            this.Resize += new System.EventHandler(this.frmGokeiList_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGokeiList_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGokeiList_KeyDown);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
