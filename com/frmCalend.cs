/*
 * Lets the user pick a day and an hour, starting from the current date and hour. The constructor
 * loads y, m, d and h from the clock, lays the month out in the 49-cell Hi array and labels the
 * month. plDate paints a weekday header plus the day grid with the Sel1 cell highlighted, and
 * clicks there set d. The arrow buttons and the Left/Right keys move m and y and rebuild Hi, while
 * the plTime strip edits h. OK sets Ret to "ok", Yoteibi and Yoteiji; Cancel sets only Ret to
 * "can"; callers read these public fields after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com
{
	/// <summary>
	/// frmCalend の概要の説明です。
	/// </summary>
	public class frmCalend : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private int iFont = 10;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
        private MainMenu mainMenu1;

        /// <summary>
        /// Seven rows of seven cells; Hi has this many entries and the day grid paints them all.
        /// </summary>
        int Disp_Max1 = 7 * 7;  // 表示数
        private System.Windows.Forms.Button buttonDw;

        private System.Windows.Forms.Panel plTop;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.Label label_Date;
        private System.Windows.Forms.Panel plTime;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel plDate;

        private Graphics gDate;
        private Graphics gTime;
        /// <summary>
        /// Cell size in pixels, set by the resize handlers and used by both painting and click
        /// hit-testing.
        /// </summary>
        int iWidth;
        int iHeight;
        int iHeight2;
        /// <summary>
        /// Index into Hi of the highlighted day cell, or -1 when none.
        /// </summary>
        int Sel1 = -1;

        /// <summary>
        /// Yoteibi is yyyyMMdd and Yoteiji is the hour followed by 0000, both set only by OK. Ret
        /// stays null if the form closes without either button.
        /// </summary>
        public string Yoteibi;
        public string Yoteiji;
        public string Ret;  // ok,can

        string[] Youbi;         // 曜日
        /// <summary>
        /// Day number per grid cell, 0 for blank cells before the first day and after the last.
        /// </summary>
        int[] Hi;

        /// <summary>
        /// Shown year and month, selected day and selected hour. h starts at the clock's hour (0 to
        /// 23); every change made in the time strip leaves it within 1 to 24.
        /// </summary>
        int y;
        int m;
        int d;
        int h;

		public frmCalend()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// init fills y, m, d, h and the arrays before disp reads y and m for the label.
			init();
            disp();

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.buttonDw = new System.Windows.Forms.Button();
            this.plTop = new System.Windows.Forms.Panel();
            this.label_Date = new System.Windows.Forms.Label();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.plTime = new System.Windows.Forms.Panel();
            this.plDate = new System.Windows.Forms.Panel();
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
            this.menuItem1.Text = "中止";
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "決定";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonDw
            // 
            this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Bold);
            this.buttonDw.Location = new System.Drawing.Point(205, 3);
            this.buttonDw.Name = "buttonDw";
            this.buttonDw.Size = new System.Drawing.Size(32, 32);
            this.buttonDw.TabIndex = 1;
            this.buttonDw.TabStop = false;
            this.buttonDw.Text = "▼";
            this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.label_Date);
            this.plTop.Controls.Add(this.buttonUp);
            this.plTop.Controls.Add(this.buttonDw);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(240, 40);
            // 
            // label_Date
            // 
            this.label_Date.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Bold);
            this.label_Date.Location = new System.Drawing.Point(63, 7);
            this.label_Date.Name = "label_Date";
            this.label_Date.Size = new System.Drawing.Size(115, 27);
            this.label_Date.Text = "200X年99月";
            this.label_Date.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonUp
            // 
            this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Bold);
            this.buttonUp.Location = new System.Drawing.Point(3, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(32, 32);
            this.buttonUp.TabIndex = 0;
            this.buttonUp.TabStop = false;
            this.buttonUp.Text = "▲";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "決定";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonCan
            // 
            this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11.0F, System.Drawing.FontStyle.Bold);
            this.buttonCan.Location = new System.Drawing.Point(63, 3);
            this.buttonCan.Name = "buttonCan";
            this.buttonCan.Size = new System.Drawing.Size(55, 32);
            this.buttonCan.TabIndex = 0;
            this.buttonCan.TabStop = false;
            this.buttonCan.Text = "中止";
            this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // plFill
            // 
            this.plFill.Controls.Add(this.plDate);
            this.plFill.Controls.Add(this.plTime);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 40);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 188);
            // 
            // plTime
            // 
            this.plTime.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plTime.Location = new System.Drawing.Point(0, 161);
            this.plTime.Name = "plTime";
            this.plTime.Size = new System.Drawing.Size(240, 27);
            this.plTime.Paint += new System.Windows.Forms.PaintEventHandler(this.plTime_Paint);
            this.plTime.Resize += new System.EventHandler(this.plTime_Resize);
            this.plTime.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plTime_MouseUp);
            // 
            // plDate
            // 
            this.plDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plDate.Location = new System.Drawing.Point(0, 0);
            this.plDate.Name = "plDate";
            this.plDate.Size = new System.Drawing.Size(240, 161);
            this.plDate.Paint += new System.Windows.Forms.PaintEventHandler(this.plDate_Paint);
            this.plDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plDate_MouseDown);
            this.plDate.Resize += new System.EventHandler(this.plDate_Resize);
            this.plDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plDate_MouseUp);
            // 
            // frmCalend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plTop);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmCalend";
            this.Text = "カレンダー";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCalend_KeyDown);
            this.plTop.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Order matters: TodayGet sets y, m and d before CalendarSet reads them. Youbi and Hi are
        /// allocated before YoubiSet and CalendarSet write into them. TodayGet's returned string is
        /// not used here.
        /// </summary>
        public void init()
        {
            TodayGet();
            Youbi = new string[7];
            Hi = new int[Disp_Max1];
            YoubiSet();
            CalendarSet();
        }

        public void disp()
        {
            DateTime sb = new DateTime(y, m, 1);
            this.label_Date.Text = sb.ToString("yyyy年MM月");
        }

        public void YoubiSet()
        {
            Youbi[0] = "日";
            Youbi[1] = "月";
            Youbi[2] = "火";
            Youbi[3] = "水";
            Youbi[4] = "木";
            Youbi[5] = "金";
            Youbi[6] = "土";
        }

        /// <summary>
        /// Copies the clock's year, month, day and hour into the fields and returns the date as
        /// yyyyMMdd. An hour of 0 here is what makes the time strip show ＸＸ.
        /// </summary>
        public String TodayGet()
        {
            DateTime sb = System.DateTime.Now;

            y = sb.Year;
            m = sb.Month;
            d = sb.Day;
            h = sb.Hour;

            return (y.ToString("0000") + m.ToString("00") + d.ToString("00"));
        }

        /// <summary>
        /// Rebuilds Hi for y and m and moves Sel1 to day d. For a month whose first day is a
        /// Wednesday (DayOfWeek 3), Hi[0] to Hi[2] are 0, Hi[3] is 1, and day 15 lands in Hi[17],
        /// row 2 column 3 of the day rows. At most 6 + 31 = 37 cells hold a day, so Hi[37] onward
        /// stay 0.
        /// </summary>
        public void CalendarSet()
        {
            int i;
            // mDt:指定月の先頭日
            DateTime mDt = new DateTime(y, m, 1);

            // n:指定月の日数
            int n = System.DateTime.DaysInMonth(y, m);

            // w:指定月の先頭日の曜日
            int w = (int)mDt.DayOfWeek;                   // 先頭日の曜日
            int w1;
            if (w < 0)
            {
                w1 = w + 7;
            }
            else
            {
                w1 = w;
            }

            // Clears every cell first so a shorter month keeps no days from the previous layout.
            for (i = 0; i < Disp_Max1; i++)					// 日付り当て値
            {
                Hi[i] = 0;
            }
            i = 0;

            for (int j = 0; j < w1; j++)				    // 先頭日の前の空白日
            {
                Hi[i] = 0;
                i++;
            }
            for (int j = 1; j <= n; j++)				    // 先頭日からの日付
            {
                Hi[i] = j;
                i++;
            }
            // Keeps d valid across month changes: a 31st carried into a 30-day month becomes the
            // 30th, so the search below always finds a cell for d.
            if (d > n)
            {
                d = n;
            }
            Sel1 = -1;
            for (i = 0; i < Disp_Max1; i++)
            {
                if (Hi[i] == d)
                {
                    Sel1 = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Paints row 0 as the weekday header and rows 1 to 7 as the Hi cells, so Hi[k] sits at
        /// column k % 7 and row k / 7 + 1. Zero cells stay empty and the Sel1 cell gets the green
        /// fill. Text starts a quarter cell in from each cell's left edge.
        /// </summary>
        private void plDate_Paint(object sender, PaintEventArgs e)
        {
            gDate = e.Graphics;
            gDate.Clear(Color.White);

            Color col;
            string st;

            Font Fnt1 = new Font("Tahoma", iFont, FontStyle.Bold);
            int ii;

            // -曜日
            ii = 0;
            // A single header row. Youbi[0] goes in the leftmost column, matching the Sunday-first
            // DayOfWeek order CalendarSet uses to place day 1.
            for (int j = 0; j < 1; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    col = Color.FromArgb(255, 255, 192);
                    gDate.FillRectangle(new SolidBrush(col), (iWidth * i), (j * (iHeight)), iWidth, iHeight);

                    col = Color.FromArgb(0, 0, 0);
                    st = Youbi[ii];
                    gDate.DrawString(st, Fnt1, new SolidBrush(col), iWidth * i + (iWidth / 4), j * (iHeight));

                    col = Color.FromArgb(0, 0, 0);
                    gDate.DrawRectangle(new Pen(col), (iWidth * i), (j * (iHeight)), iWidth, iHeight);
                    ii++;
                }
            }
            // 日付
            ii = 0;
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (ii == Sel1)
                    {
                        col = Color.FromArgb(128, 255, 192);
                    }
                    else
                    {
                        col = Color.FromArgb(255, 255, 255);
                    }
                    gDate.FillRectangle(new SolidBrush(col), (iWidth * i), ((j + 1) * (iHeight)), iWidth, iHeight);

                    col = Color.FromArgb(0, 0, 0);
                    if (Hi[ii] > 0)
                    {
                        st = "" + Hi[ii];
                        gDate.DrawString(st, Fnt1, new SolidBrush(col), (iWidth * i) + ((iWidth / 4)), (j + 1) * (iHeight));
                    }

                    col = Color.FromArgb(0, 0, 0);
                    gDate.DrawRectangle(new Pen(col), (iWidth * i), ((j + 1) * (iHeight)), iWidth, iHeight);

                    ii++;
                }
            }
        }

        /// <summary>
        /// Paints seven cells: cell 0 shows the hour (ＸＸ when h is 0), cells 1 and 2 show the
        /// minus-one and plus-one labels, and the rest stay blank. plTime_MouseUp acts on the same
        /// cell indexes.
        /// </summary>
        private void plTime_Paint(object sender, PaintEventArgs e)
        {
            gTime = e.Graphics;
            gTime.Clear(Color.White);

            Color col;

            Font Fnt1 = new Font("Tahoma", iFont, FontStyle.Bold);

            string st;
            int w;

            w = 0;
            for (int j = 0; j < 1; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    col = Color.FromArgb(255, 255, 255);
                    gTime.FillRectangle(new SolidBrush(col), (iWidth * i), (j * (iHeight)), iWidth, iHeight);

                    col = Color.FromArgb(0, 0, 0);
                    if (w == 0)
                    {
                        if (h == 0)
                        {
                            st = "ＸＸ";
                        }
                        else
                        {
                            st = h + "時";
                        }
                    }
                    else if (w == 1)
                    {
                        st = "-１";
                    }
                    else if (w == 2)
                    {
                        st = "+１";
                    }
                    else
                    {
                        st = "";
                    }
                    gTime.DrawString(st, Fnt1, new SolidBrush(col), iWidth * i + (iWidth / 4), j * (iHeight));

                    col = Color.FromArgb(0, 0, 0);
                    gTime.DrawRectangle(new Pen(col), (iWidth * i), (j * (iHeight)), iWidth, iHeight);
                    w++;
                }
            }

        }

        /// <summary>
        /// Disabling plBottom blocks further button clicks while the form closes; the menu items
        /// share these handlers.
        /// </summary>
        private void buttonCan_Click(object sender, EventArgs e)
        {
            plBottom.Enabled = false;
            Ret = "can";
            Close();
        }

        /// <summary>
        /// h 9 gives Yoteiji 090000 and h 24 gives 240000. Yoteibi uses d as clamped by CalendarSet
        /// or set by the last click.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            plBottom.Enabled = false;
            Ret = "ok";
            Yoteibi = (y.ToString("0000") + m.ToString("00") + d.ToString("00"));
            Yoteiji = (h.ToString("00") + "0000");
            Close();
        }

        /// <summary>
        /// Steps to the previous month, wrapping January back to December of the prior year, then
        /// rebuilds Hi, the label and the grid. The Left key also comes here, and d is kept,
        /// clamped if the new month is shorter.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            plTop.Enabled = false;

            if (m > 1)
            {
                m--;
            }
            else
            {
                y--;
                m = 12;
            }
            CalendarSet();
            disp();
            plDate.Refresh();
            plTop.Enabled = true;
        }

        /// <summary>
        /// Mirror of buttonUp_Click: next month, with December wrapping to January of the following
        /// year; reached from the Right key as well.
        /// </summary>
        private void buttonDw_Click(object sender, EventArgs e)
        {
            plTop.Enabled = false;

            if (m < 12)
            {
                m++;
            }
            else
            {
                y++;
                m = 1;
            }
            CalendarSet();
            disp();
            plDate.Refresh();
            plTop.Enabled = true;
        }

        /// <summary>
        /// Row 0 is the header, so t - 7 indexes Hi, e.g. row 2, column 3 gives t = 17 and Hi[10].
        /// Blank cells are ignored.
        /// </summary>
        private void plDate_MouseDown(object sender, MouseEventArgs e)
        {
            int i1, j1, t;
            j1 = e.Y / iHeight;
            i1 = e.X / iWidth;
            t = j1 * 7 + i1;
            // t >= 7 skips the header row. t <= 48 limits the index to Hi[0] through Hi[41], which
            // loses no day since at most 37 cells hold one.
            if ((t >= 7) && (t <= 48) && (Hi[t - 7] > 0))
            {
                Sel1 = t - 7;
                d = Hi[Sel1];
            }
        }

        /// <summary>
        /// Repaints on release; d follows the cell released on, as the highlight does.
        /// </summary>
        private void plDate_MouseUp(object sender, MouseEventArgs e)
        {
            int i1, j1, t;
            j1 = e.Y / iHeight;
            i1 = e.X / iWidth;
            t = j1 * 7 + i1;
            if ((t >= 7) && (t <= 48) && (Hi[t - 7] > 0))
            {
                Sel1 = t - 7;
                d = Hi[Sel1];
                plDate.Refresh();
            }
        }

        /// <summary>
        /// Only cells 0, 1 and 2 of the strip respond, using the same row and column arithmetic as
        /// the day grid. Cell 0 opens frmCalc with the current hour and keeps its NewVal only when
        /// it is 1 to 24.
        /// </summary>
        private void plTime_MouseUp(object sender, MouseEventArgs e)
        {
            int i1, j1, t;

            j1 = e.Y / iHeight;
            i1 = e.X / iWidth;
            t = j1 * 7 + i1;

            if (t == 0)
            {
                int nVal;
                frmCalc frm = new frmCalc("時間", h, true);
                frm.ShowDialog();
                nVal = frm.NewVal;
                frm.Dispose();
                // Out-of-range values such as 0 or 25 leave h unchanged after the message.
                if ((nVal < 1) || (nVal > 24))
                {
                    MessageBox.Show("時間は1～24で指定してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    h = nVal;
                }
                plTime.Refresh();
            }
            else if (t == 1)
            {
                // Wraps below 1 to 24, so 1 becomes 24, and an initial clock hour of 0 also
                // becomes 24.
                h--;
                if (h < 1)
                {
                    h = 24;
                }
                plTime.Refresh();
            }
            else if (t == 2)
            {
                // Wraps above 24 to 1; from an initial 0 it becomes 1.
                h++;
                if (h > 24)
                {
                    h = 1;
                }
                plTime.Refresh();
            }
        }

        /// <summary>
        /// One seventh of the panel per axis with integer division, so a 240-pixel width gives
        /// 34-pixel cells.
        /// </summary>
        private void plDate_Resize(object sender, EventArgs e)
        {
            iWidth = (plDate.Width / 7);
            iHeight = (plDate.Height / 7);
        }

        /// <summary>
        /// Also writes iWidth. plTime and plDate both span plFill's width, so both handlers compute
        /// the same value.
        /// </summary>
        private void plTime_Resize(object sender, EventArgs e)
        {
            iWidth = (plTime.Width / 7);
            iHeight2 = plTime.Height;
        }

        /// <summary>
        /// KeyPreview lets the form see these keys before its child controls: Left shows the
        /// previous month and Right the next.
        /// </summary>
        private void frmCalend_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                buttonUp_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right)
            {
                buttonDw_Click(sender, e);
            }
        }
    }
}
