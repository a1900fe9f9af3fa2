/*
 * Edits the name of one route on a Windows CE form. Route1 supplies the code shown in the label
 * and the name loaded into the text box. Saving runs ItemCheck, and only a valid name is written
 * back into Route1.NAME before the form closes. Both exits set Ret and close the form. The soft
 * keyboard is turned on only while the name box has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;

namespace RouteMei
{
    /// <summary>
    /// Caller sets Route1, calls disp, shows the form, then reads Ret.
    /// </summary>
    public class frmRouteMei : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel plFill;

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.TextBox text_Name;
        private System.Windows.Forms.Label label_Code;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        /// <summary>
        /// The caller may assign its own object here. On save, that same object receives the padded
        /// name.
        /// </summary>
        public com.Route Route1 = new com.Route();
        /// <summary>
        /// Null until save or cancel runs; "ok" means Route1.NAME was replaced.
        /// </summary>
        public string Ret;

        public frmRouteMei()
        {
            InitializeComponent();
        }

        public void disp()
        {
            // Saved names are space-padded, so trim before editing; until this runs the box shows
            // designer text.
            label_Code.Text = Route1.CODE;
            text_Name.Text = Route1.NAME.Trim();
        }

        /// <summary>
        /// Returns 0 if valid, 10 if blank, 11 if the trimmed name exceeds 15 UTF-8 bytes.
        /// MaxLength counts characters, so six kana (18 bytes) pass the box but fail here.
        /// </summary>
        public int ItemCheck()
        {
            // GetBytes replaces this array, so its initial size of 19 has no effect.
            Byte[] bt = new byte[19];
            String name;
            name = text_Name.Text;
            // A name made only of spaces counts as blank, so it returns 10 before any byte count.
            if (name.Trim().Equals(""))
            {
                return 10;
            }
            bt = System.Text.Encoding.UTF8.GetBytes(name.Trim());
            if (bt.Length > 15)
            {
                return 11;
            }
            return 0;
        }

        private void buttonCan_Click(object sender, System.EventArgs e)
        {
            // Disabling the buttons stops a second tap while the form closes.
            plBottom.Enabled = false;
            Ret = "can";
            Close();
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            int rc;
            String name;

            // The 登録 menu item calls this handler too, so the menu and the button share the same
            // validation.
            rc = ItemCheck();
            if (rc == 0)
            {
                plBottom.Enabled = false;
                name = text_Name.Text.Trim();
                // Pads to 15 characters, not bytes: "ab" becomes "ab" plus 13 spaces.
                Route1.NAME = name.PadRight(15,' ');
                Ret = "ok";
                Close();
            }
            else
            {
                // On an error the form stays open and Ret keeps its value. The dialog result is
                // ignored, so Retry and Cancel both return to editing.
                switch (rc)
                {
                    case 10:
                        MessageBox.Show("ルート名が空白です", "エラー", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        break;
                    case 11:
                        MessageBox.Show("ルート名の桁数オーバーです", "エラー", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        break;
                }
                return;
            }
        }

        private void text_Name_GotFocus(object sender, System.EventArgs e)
        {
            // Shows the soft keyboard only while the name is being edited. LostFocus turns it off
            // again.
            inputPanel1.Enabled = true;
        }

        private void text_Name_LostFocus(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two menu items use the same click handlers as the two buttons, so either control
        /// gives the same result.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.plFill = new System.Windows.Forms.Panel();
            this.text_Name = new System.Windows.Forms.TextBox();
            this.label_Code = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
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
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 138);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 130);
            // 
            // frmRouteMei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmRouteMei";
            this.Text = "ルート名";
            this.plFill.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
