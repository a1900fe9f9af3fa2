namespace GaikoMain
{
    partial class frmGaikoMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Tanto = new System.Windows.Forms.Label();
            this.label_Corp = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // label_Tanto
            // 
            this.label_Tanto.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label_Tanto.Location = new System.Drawing.Point(32, 142);
            this.label_Tanto.Name = "label_Tanto";
            this.label_Tanto.Size = new System.Drawing.Size(176, 26);
            this.label_Tanto.Text = "label2";
            // 
            // label_Corp
            // 
            this.label_Corp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label_Corp.Location = new System.Drawing.Point(32, 100);
            this.label_Corp.Name = "label_Corp";
            this.label_Corp.Size = new System.Drawing.Size(176, 26);
            this.label_Corp.Text = "label1";
            // 
            // frmGaikoMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label_Tanto);
            this.Controls.Add(this.label_Corp);
            this.Menu = this.mainMenu1;
            this.Name = "frmGaikoMain";
            this.Activated += new System.EventHandler(this.frmGaikoMain_Activated);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
