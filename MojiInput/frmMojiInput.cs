/*
 * Lets the user type a search string, or a password masked with asterisks when PwFlg is set. Moji
 * and PwFlg need setting before disp runs. When the form closes, Ret holds "ok" or "can".
 */
using System;
using System.Windows.Forms;

namespace MojiInput
{
    public partial class frmMojiInput : Form
    {
        public string Moji;
        public string Ret;
        public bool PwFlg;

        public frmMojiInput()
        {
            InitializeComponent();

            init();
        }
        public void init()
        {
        }


        public void disp()
        {
            text_Name.Text = Moji;
            if (PwFlg)
            {
                label_Prompt.Text = "パスワード";
                text_Name.PasswordChar = '*';
            }
        }


        private void buttonCan_Click(object sender, EventArgs e)
        {
            plBottom.Enabled = false;
            Ret = "can";
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            plBottom.Enabled = false;
            // Pads to at least 15 characters and keeps longer text whole, so "abc" gets 12
            // trailing spaces.
            Moji = text_Name.Text.PadRight(15, ' ');
            // Blank or all-space input counts as a cancel.
            if (Moji.Trim().Equals(""))
            {
                Ret = "can";
            }
            else
            {
                Ret = "ok";
            }
            this.Close();
        }

        private void text_Name_GotFocus(object sender, EventArgs e)
        {
            // The soft keyboard shows only while the text box has focus.
            inputPanel1.Enabled = true;
        }

        private void text_Name_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }
    }
}
