namespace MojiInput
{
    partial class frmMojiInput
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.text_Name = new System.Windows.Forms.TextBox();
            this.label_Prompt = new System.Windows.Forms.Label();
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
            this.menuItem2.Text = "決定";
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
            this.buttonOk.Text = "決定";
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
            // plBottom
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
            this.plFill.Controls.Add(this.text_Name);
            this.plFill.Controls.Add(this.label_Prompt);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 138);
            // 
            // text_Name
            // 
            this.text_Name.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.text_Name.Location = new System.Drawing.Point(62, 82);
            this.text_Name.Name = "text_Name";
            this.text_Name.Size = new System.Drawing.Size(145, 24);
            this.text_Name.TabIndex = 0;
            this.text_Name.Text = "textBox1";
            this.text_Name.GotFocus += new System.EventHandler(this.text_Name_GotFocus);
            this.text_Name.LostFocus += new System.EventHandler(this.text_Name_LostFocus);
            // 
            // label_Prompt
            // 
            this.label_Prompt.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label_Prompt.Location = new System.Drawing.Point(62, 54);
            this.label_Prompt.Name = "label_Prompt";
            this.label_Prompt.Size = new System.Drawing.Size(80, 25);
            this.label_Prompt.Text = "検索文字";
            // 
            // frmMojiInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmMojiInput";
            this.Text = "frmMojiInput";
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.TextBox text_Name;
        private System.Windows.Forms.Label label_Prompt;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
    }
}
