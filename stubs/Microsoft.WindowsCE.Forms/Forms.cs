// Stand-in for Microsoft.WindowsCE.Forms, the Windows CE platform's own forms assembly, which
// does not exist on Mono. Only what the program uses: InputPanel (the soft keyboard: there is
// none here, so it does nothing) and Notification (the CE bubble: a small window that shows the
// text lines of its HTML and one button per <input type=button>).
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled;
    }

    public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);

    public class ResponseSubmittedEventArgs : EventArgs
    {
        public ResponseSubmittedEventArgs(string response) { Response = response; }
        public string Response { get; private set; }
    }

    public class Notification
    {
        public string Caption = "";
        public string Text = "";
        public bool Critical;
        public event ResponseSubmittedEventHandler ResponseSubmitted;
        Form window;

        public bool Visible
        {
            get { return window != null; }
            set
            {
                if (window != null) { window.Dispose(); window = null; }
                if (value) Show();
            }
        }

        void Show()
        {
            window = new Form();
            window.Text = Caption;
            window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            window.StartPosition = FormStartPosition.Manual;
            window.Location = new Point(0, 0);
            window.ClientSize = new Size(240, 120);
            window.TopMost = true;
            Font font = new Font("Tahoma", 9F, FontStyle.Bold);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.Height = 30;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            foreach (Match m in Regex.Matches(Text, @"<input\s[^>]*name=['""]?([^'"" >]+)['""]?[^>]*value=['""]([^'""]*)['""]", RegexOptions.IgnoreCase))
            {
                Button b = new Button();
                b.Font = font;
                b.AutoSize = true;
                b.Text = m.Groups[2].Value.Trim('　', ' ');
                string name = m.Groups[1].Value;
                b.Click += delegate { if (ResponseSubmitted != null) ResponseSubmitted(this, new ResponseSubmittedEventArgs(name)); };
                buttons.Controls.Add(b);
            }
            // The text lines: <br> breaks a line, every other tag is dropped.
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Font = font;
            label.ForeColor = Color.Blue;
            label.Text = Regex.Replace(Regex.Replace(Regex.Replace(Text, "<input[^>]*>", ""), "<br>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "").Trim();
            window.Controls.Add(label);
            window.Controls.Add(buttons);
            window.Show();
        }
    }
}
