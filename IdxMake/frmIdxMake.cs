/*
 * Rebuilds two fixed-width key files in the folder named by the ini path. kanakey.txt groups
 * record keys by the first character of the field at byte 49, and tikukey.txt groups them by the
 * code at byte 95. Each index takes two passes over client.txt. A count pass fills Kensu and
 * writes a header of counts plus a zero-filled slot area, then a placement pass seeks into that
 * area and overwrites slots with each record's first four bytes. Kensu is shared, so the kana
 * placement must finish before the district count refills it, and TikuKeySet also needs Tiku and
 * KeyCount from TikuKeyMake. buttonOk_Click runs the passes in that order after confirmation, and
 * label3 shows progress per record against ClientSu.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Resources;
using IdxMake;
using com;
namespace IdxMake
{
	public class frmIdxMake : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Set to "Menu5" whenever the form closes, by the Closing handler.
		/// </summary>
		public string ProgID;
		public string Ret;
		/// <summary>
		/// Folder holding client.txt and both key files, read once in init from the ini library.
		/// </summary>
		private string Path;
        /// <summary>
        /// Record count from FileLib.ClientCount; it is the progress total and the gate that skips
        /// the rebuild when it is not positive.
        /// </summary>
        private int ClientSu;
        /// <summary>
        /// Number of distinct district codes found by TikuKeyMake; it sizes the tikukey.txt header
        /// at 8 bytes per key and the slot counters in TikuKeySet.
        /// </summary>
        private int KeyCount;

		protected override void Dispose( bool disposing )
		{
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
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
            this.menuItem2.Text = "実行";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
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
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "実行";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // plFill
            // 
            this.plFill.Controls.Add(this.label3);
            this.plFill.Controls.Add(this.label2);
            this.plFill.Controls.Add(this.label1);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 228);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(25, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 25);
            this.label3.Text = "9999/9999";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(25, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 25);
            this.label2.Text = "よろしいですか？";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(25, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 25);
            this.label1.Text = "インデックスを再編成します。";
            // 
            // frmIdxMake
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmIdxMake";
            this.Text = "インデックス再編成";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmIdxMake_Closing);
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

		public frmIdxMake()
		{
			// The designer label texts are replaced in init, so init must run after
			// InitializeComponent.
			InitializeComponent();
			init();
		}
		public void init()
		{
			com.IniLib ini = new com.IniLib();
            Path = ini.GetPath();
            ini = null;
            label1.Text = "インデックス再編成します。";
            label2.Text = "よろしいですか？";
            // label3 starts empty, so progress text appears only once a pass runs.
            label3.Text = "";
        }
		/// <summary>
		/// A coarser placement pass with 12 groups. The kana rows ｱ-ｵ through ﾜ-ﾝ map to 0 to 9,
		/// anything from 'A' to 'z' maps to 10 (this includes the symbols between upper and lower
		/// case), and anything below 'A' or above 'ﾝ', digits included, maps to 11. Its slot area
		/// starts at byte 50, and group sections are Kensu[i]*4+2 bytes.
		/// </summary>
		public void KanaKeySet()
		{
			int n;
			int cnt=0;
			string sCode;
			string sRec;
			// Next free slot per group: the k-th record placed in group n lands k*4 bytes into
			// that group's section.
			int[] ret = new int[12];
			int RecPoint;
			byte [] client = new byte[com.MyLib.ClientLen+2];
			byte [] wc = new byte [4];

            for(int i=0;i<12;i++)
            {
                ret[i]=0;
            }

            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.IO.FileStream ofs = new System.IO.FileStream(Path + "/kanakey.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs.Read(client, 0, com.MyLib.ClientLen+2) != 0)
                {
                    n = -1;
                    sRec=System.Text.Encoding.UTF8.GetString(client, 0, 4);
                    sCode=System.Text.Encoding.UTF8.GetString(client, 49, 1);
                    if (sCode[0] >= "ｱ"[0] && sCode[0] <= "ｵ"[0])
					{
						n=0;
					}
					if (sCode[0] >= "ｶ"[0] && sCode[0] <= "ｺ"[0])
					{
						n=1;
					}
					if (sCode[0] >= "ｻ"[0] && sCode[0] <= "ｿ"[0])
					{
						n=2;
					}
					if (sCode[0] >= "ﾀ"[0] && sCode[0] <= "ﾄ"[0])
					{
						n=3;
					}
					if (sCode[0] >= "ﾅ"[0] && sCode[0] <= "ﾉ"[0])
					{
						n=4;
					}
					if (sCode[0] >= "ﾊ"[0] && sCode[0] <= "ﾎ"[0])
					{
						n=5;
					}
					if (sCode[0] >= "ﾏ"[0] && sCode[0] <= "ﾓ"[0])
					{
						n=6;
					}
					if (sCode[0] >= "ﾔ"[0] && sCode[0] <= "ﾖ"[0])
					{
						n=7;
					}
					if (sCode[0] >= "ﾗ"[0] && sCode[0] <= "ﾛ"[0])
					{
						n=8;
					}
					if (sCode[0] >= "ﾜ"[0] && sCode[0] <= "ﾝ"[0])
					{
						n=9;
					}
					if (sCode[0] >= "A"[0] && sCode[0] <= "z"[0])
					{
						n=10;
					}
					// This check runs last, so it overrides any earlier match; a character inside
					// 'A'..'ﾝ' that fits no range keeps n at -1 and is not placed.
					if(sCode[0] < "A"[0] || sCode[0] > "ﾝ"[0] )
					{
                        n = 11;
                    }

                    if (n >= 0)
					{
                        // Example: with Kensu[0]=2 and ret[1]=1, a group-1 record goes to 50 +
                        // (2*4+2) + 1*4 = 64.
                        RecPoint =50;
						for(int i=0;i<n;i++)
						{
							RecPoint += Kensu[i]*4+2;
						}
						RecPoint += ret[n]*4;
                        ofs.Seek(RecPoint ,System.IO.SeekOrigin.Begin);
                        wc=System.Text.Encoding.UTF8.GetBytes(sRec);
                        ofs.Write(wc, 0, wc.Length);
                        ret[n]++;
                    }
                    // cnt is post-incremented, so the label shows the count before this record,
                    // and "#####" prints zero as an empty string.
                    label3.Text = cnt++.ToString("#####") + " / " + ClientSu.ToString("#####");
                    label3.Refresh();
				}
                ofs.Close();
                fs.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[KanaKeySet]");
            }
		}

		/// <summary>
		/// Count pass for kanakey.txt. Digits map to buckets 0-9, and letters map
		/// case-insensitively to 10-35. Each half-width kana from ｱ to ﾝ gets its own bucket from
		/// 40 to 87, with ｦ at 86 and 36-39 and 78-79 left at zero. Bucket 88 takes any first
		/// character below '0' or above 'ﾝ'.
		/// </summary>
		public void KanaKeyMake2()
		{
			int cnt;
			string sCode;
			byte [] client = new byte[com.MyLib.ClientLen+2];
			byte [] Data = new byte [4];
			System.IO.FileInfo fileDel = new System.IO.FileInfo(Path + "/kanakey.txt");
			// FileInfo.Delete does not throw when the file is absent, so a first run proceeds
			// normally.
			fileDel.Delete();

			// All 100 buckets are zeroed because the writer below emits a header entry and a
			// section for every index, used or not.
			for(int i=0 ; i< 100 ; i++)
			{
				Kensu[i] = 0;
			}

            cnt = 0;
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs.Read(client, 0, com.MyLib.ClientLen+2) != 0)
                {
                    // Only the first character of the 15-byte field is tested. A NUL or space
                    // there is below '0' and counts in bucket 88. A first character between '0'
                    // and 'ﾝ' with no bucket, such as a kanji or a full-width letter, is counted
                    // nowhere.
                    sCode = System.Text.Encoding.UTF8.GetString(client, 49, 15);
                    if (sCode[0] == "0"[0]) Kensu[0]++;
                    if (sCode[0] == "1"[0]) Kensu[1]++;
                    if (sCode[0] == "2"[0]) Kensu[2]++;
                    if (sCode[0] == "3"[0]) Kensu[3]++;
                    if (sCode[0] == "4"[0]) Kensu[4]++;
                    if (sCode[0] == "5"[0]) Kensu[5]++;
                    if (sCode[0] == "6"[0]) Kensu[6]++;
                    if (sCode[0] == "7"[0]) Kensu[7]++;
                    if (sCode[0] == "8"[0]) Kensu[8]++;
                    if (sCode[0] == "9"[0]) Kensu[9]++;
                    if (sCode[0] == "A"[0] || sCode[0] == "a"[0]) Kensu[10]++;
                    if (sCode[0] == "B"[0] || sCode[0] == "b"[0]) Kensu[11]++;
                    if (sCode[0] == "C"[0] || sCode[0] == "c"[0]) Kensu[12]++;
                    if (sCode[0] == "D"[0] || sCode[0] == "d"[0]) Kensu[13]++;
                    if (sCode[0] == "E"[0] || sCode[0] == "e"[0]) Kensu[14]++;
                    if (sCode[0] == "F"[0] || sCode[0] == "f"[0]) Kensu[15]++;
                    if (sCode[0] == "G"[0] || sCode[0] == "g"[0]) Kensu[16]++;
                    if (sCode[0] == "H"[0] || sCode[0] == "h"[0]) Kensu[17]++;
                    if (sCode[0] == "I"[0] || sCode[0] == "i"[0]) Kensu[18]++;
                    if (sCode[0] == "J"[0] || sCode[0] == "j"[0]) Kensu[19]++;
                    if (sCode[0] == "K"[0] || sCode[0] == "k"[0]) Kensu[20]++;
                    if (sCode[0] == "L"[0] || sCode[0] == "l"[0]) Kensu[21]++;
                    if (sCode[0] == "M"[0] || sCode[0] == "m"[0]) Kensu[22]++;
                    if (sCode[0] == "N"[0] || sCode[0] == "n"[0]) Kensu[23]++;
                    if (sCode[0] == "O"[0] || sCode[0] == "o"[0]) Kensu[24]++;
                    if (sCode[0] == "P"[0] || sCode[0] == "p"[0]) Kensu[25]++;
                    if (sCode[0] == "Q"[0] || sCode[0] == "q"[0]) Kensu[26]++;
                    if (sCode[0] == "R"[0] || sCode[0] == "r"[0]) Kensu[27]++;
                    if (sCode[0] == "S"[0] || sCode[0] == "s"[0]) Kensu[28]++;
                    if (sCode[0] == "T"[0] || sCode[0] == "t"[0]) Kensu[29]++;
                    if (sCode[0] == "U"[0] || sCode[0] == "u"[0]) Kensu[30]++;
                    if (sCode[0] == "V"[0] || sCode[0] == "v"[0]) Kensu[31]++;
                    if (sCode[0] == "W"[0] || sCode[0] == "w"[0]) Kensu[32]++;
                    if (sCode[0] == "X"[0] || sCode[0] == "x"[0]) Kensu[33]++;
                    if (sCode[0] == "Y"[0] || sCode[0] == "y"[0]) Kensu[34]++;
                    if (sCode[0] == "Z"[0] || sCode[0] == "z"[0]) Kensu[35]++;

                    if (sCode[0] == "ｱ"[0]) Kensu[40]++;
                    if (sCode[0] == "ｲ"[0]) Kensu[41]++;
                    if (sCode[0] == "ｳ"[0]) Kensu[42]++;
                    if (sCode[0] == "ｴ"[0]) Kensu[43]++;
                    if (sCode[0] == "ｵ"[0]) Kensu[44]++;
                    if (sCode[0] == "ｶ"[0]) Kensu[45]++;
                    if (sCode[0] == "ｷ"[0]) Kensu[46]++;
                    if (sCode[0] == "ｸ"[0]) Kensu[47]++;
                    if (sCode[0] == "ｹ"[0]) Kensu[48]++;
                    if (sCode[0] == "ｺ"[0]) Kensu[49]++;
                    if (sCode[0] == "ｻ"[0]) Kensu[50]++;
                    if (sCode[0] == "ｼ"[0]) Kensu[51]++;
                    if (sCode[0] == "ｽ"[0]) Kensu[52]++;
                    if (sCode[0] == "ｾ"[0]) Kensu[53]++;
                    if (sCode[0] == "ｿ"[0]) Kensu[54]++;
                    if (sCode[0] == "ﾀ"[0]) Kensu[55]++;
                    if (sCode[0] == "ﾁ"[0]) Kensu[56]++;
                    if (sCode[0] == "ﾂ"[0]) Kensu[57]++;
                    if (sCode[0] == "ﾃ"[0]) Kensu[58]++;
                    if (sCode[0] == "ﾄ"[0]) Kensu[59]++;
                    if (sCode[0] == "ﾅ"[0]) Kensu[60]++;
                    if (sCode[0] == "ﾆ"[0]) Kensu[61]++;
                    if (sCode[0] == "ﾇ"[0]) Kensu[62]++;
                    if (sCode[0] == "ﾈ"[0]) Kensu[63]++;
                    if (sCode[0] == "ﾉ"[0]) Kensu[64]++;
                    if (sCode[0] == "ﾊ"[0]) Kensu[65]++;
                    if (sCode[0] == "ﾋ"[0]) Kensu[66]++;
                    if (sCode[0] == "ﾌ"[0]) Kensu[67]++;
                    if (sCode[0] == "ﾍ"[0]) Kensu[68]++;
                    if (sCode[0] == "ﾎ"[0]) Kensu[69]++;
                    if (sCode[0] == "ﾏ"[0]) Kensu[70]++;
                    if (sCode[0] == "ﾐ"[0]) Kensu[71]++;
                    if (sCode[0] == "ﾑ"[0]) Kensu[72]++;
                    if (sCode[0] == "ﾒ"[0]) Kensu[73]++;
                    if (sCode[0] == "ﾓ"[0]) Kensu[74]++;
                    if (sCode[0] == "ﾔ"[0]) Kensu[75]++;
                    if (sCode[0] == "ﾕ"[0]) Kensu[76]++;
                    if (sCode[0] == "ﾖ"[0]) Kensu[77]++;
                    if (sCode[0] == "ﾗ"[0]) Kensu[80]++;
                    if (sCode[0] == "ﾘ"[0]) Kensu[81]++;
                    if (sCode[0] == "ﾙ"[0]) Kensu[82]++;
                    if (sCode[0] == "ﾚ"[0]) Kensu[83]++;
                    if (sCode[0] == "ﾛ"[0]) Kensu[84]++;
                    if (sCode[0] == "ﾜ"[0]) Kensu[85]++;
                    if (sCode[0] == "ｦ"[0]) Kensu[86]++;
                    if (sCode[0] == "ﾝ"[0]) Kensu[87]++;

                    // Comparisons are on UTF-16 values, so "above 'ﾝ'" also catches the U+FFFD the
                    // UTF-8 decoder yields for invalid bytes.
                    if (sCode[0] < "0"[0] || sCode[0] > "ﾝ"[0]) Kensu[88]++;
                    // Pre-increment, so the label reaches ClientSu when the whole file has been
                    // read.
                    label3.Text = (++cnt).ToString("#####") + " / " + ClientSu.ToString("#####");
                    label3.Refresh();
				}
                fs.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[KanaKeyMake2]");
            }

            // This write runs even if the count pass failed, so the file layout always matches
            // whatever counts Kensu holds.
            try
            {
                System.IO.FileStream ofs = new System.IO.FileStream(Path + "/kanakey.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                // The header is 100 four-digit counts, 400 bytes, then CRLF, so the slot area
                // begins at byte 402, the base KanaKeySet2 uses.
                for (int i=0;i<100;i++)
				{
                    sCode=Kensu[i].ToString("0000");
                    Data=System.Text.Encoding.UTF8.GetBytes(sCode);
                    ofs.Write(Data,0,Data.Length);
				}
                ofs.WriteByte((byte)13);
                ofs.WriteByte((byte)10);
                // Each bucket section is Kensu[i] "0000" placeholders plus CRLF, Kensu[i]*4+2
                // bytes; empty buckets still get their CRLF, so counts of 3 and 0 give sections of
                // 14 and 2 bytes.
                for (int i=0;i<100;i++)
				{
					for(int j=0;j<Kensu[i];j++)
					{
              			Data=System.Text.Encoding.UTF8.GetBytes("0000");
              			ofs.Write(Data,0,Data.Length);
					}
               		ofs.WriteByte((byte)13);
               		ofs.WriteByte((byte)10);
				}
                ofs.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[KanaKeyMake2]");
            }
		}

		/// <summary>
		/// Placement pass for kanakey.txt. It re-reads client.txt, maps each record's first
		/// character to the same bucket as KanaKeyMake2, and overwrites that bucket's next
		/// placeholder with the record's first four bytes. It needs Kensu still holding the kana
		/// counts and client.txt unchanged since the count pass. kanakey.txt is opened with
		/// FileMode.Open, so a missing file ends in the error box.
		/// </summary>
		public void KanaKeySet2()
		{
			int n;
			int cnt=0;
			string sCode;
			string sRec;
			// Slots already filled per bucket, indexed the same way as Kensu.
			int[] ret = new int[100];
			int RecPoint;
			byte [] client = new byte[com.MyLib.ClientLen+2];
			byte [] wc = new byte [4];

			for(int i=0;i<100;i++)
			{
				ret[i]=0;
			}
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.IO.FileStream ofs = new System.IO.FileStream(Path + "/kanakey.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs.Read(client, 0, com.MyLib.ClientLen+2) != 0)
                {
                    // -1 means no bucket; such records were not counted by KanaKeyMake2 either, so
                    // they are left out here.
                    n = -1;
                    // The record key is the first four bytes decoded as UTF-8; its re-encoded
                    // bytes are what fills the slot.
                    sRec=System.Text.Encoding.UTF8.GetString(client, 0, 4);
                    sCode=System.Text.Encoding.UTF8.GetString(client, 49, 15);
                    // Every mapping here must match KanaKeyMake2 bucket for bucket; a record
                    // placed in a bucket it was not counted in would overwrite the next section's
                    // slots or its CRLF.
                    if (sCode[0] == "0"[0]) n=0;
                    if (sCode[0] == "1"[0]) n=1;
                    if (sCode[0] == "2"[0]) n=2;
                    if (sCode[0] == "3"[0]) n=3;
                    if (sCode[0] == "4"[0]) n=4;
                    if (sCode[0] == "5"[0]) n=5;
                    if (sCode[0] == "6"[0]) n=6;
                    if (sCode[0] == "7"[0]) n=7;
                    if (sCode[0] == "8"[0]) n=8;
                    if (sCode[0] == "9"[0]) n=9;
                    if (sCode[0] == "A"[0] || sCode[0] == "a"[0]) n=10;
					if (sCode[0] == "B"[0] || sCode[0] == "b"[0]) n=11;
					if (sCode[0] == "C"[0] || sCode[0] == "c"[0]) n=12;
					if (sCode[0] == "D"[0] || sCode[0] == "d"[0]) n=13;
					if (sCode[0] == "E"[0] || sCode[0] == "e"[0]) n=14;
					if (sCode[0] == "F"[0] || sCode[0] == "f"[0]) n=15;
					if (sCode[0] == "G"[0] || sCode[0] == "g"[0]) n=16;
					if (sCode[0] == "H"[0] || sCode[0] == "h"[0]) n=17;
					if (sCode[0] == "I"[0] || sCode[0] == "i"[0]) n=18;
					if (sCode[0] == "J"[0] || sCode[0] == "j"[0]) n=19;
					if (sCode[0] == "K"[0] || sCode[0] == "k"[0]) n=20;
					if (sCode[0] == "L"[0] || sCode[0] == "l"[0]) n=21;
					if (sCode[0] == "M"[0] || sCode[0] == "m"[0]) n=22;
					if (sCode[0] == "N"[0] || sCode[0] == "n"[0]) n=23;
					if (sCode[0] == "O"[0] || sCode[0] == "o"[0]) n=24;
					if (sCode[0] == "P"[0] || sCode[0] == "p"[0]) n=25;
					if (sCode[0] == "Q"[0] || sCode[0] == "q"[0]) n=26;
					if (sCode[0] == "R"[0] || sCode[0] == "r"[0]) n=27;
					if (sCode[0] == "S"[0] || sCode[0] == "s"[0]) n=28;
					if (sCode[0] == "T"[0] || sCode[0] == "t"[0]) n=29;
					if (sCode[0] == "U"[0] || sCode[0] == "u"[0]) n=30;
					if (sCode[0] == "V"[0] || sCode[0] == "v"[0]) n=31;
					if (sCode[0] == "W"[0] || sCode[0] == "w"[0]) n=32;
					if (sCode[0] == "X"[0] || sCode[0] == "x"[0]) n=33;
					if (sCode[0] == "Y"[0] || sCode[0] == "y"[0]) n=34;
					if (sCode[0] == "Z"[0] || sCode[0] == "z"[0]) n=35;
					if (sCode[0] == "ｱ"[0])	n=40;
					if (sCode[0] == "ｲ"[0])	n=41;
					if (sCode[0] == "ｳ"[0])	n=42;
					if (sCode[0] == "ｴ"[0])	n=43;
					if (sCode[0] == "ｵ"[0])	n=44;
					if (sCode[0] == "ｶ"[0])	n=45;
					if (sCode[0] == "ｷ"[0])	n=46;
					if (sCode[0] == "ｸ"[0])	n=47;
					if (sCode[0] == "ｹ"[0])	n=48;
					if (sCode[0] == "ｺ"[0])	n=49;
					if (sCode[0] == "ｻ"[0])	n=50;
					if (sCode[0] == "ｼ"[0])	n=51;
					if (sCode[0] == "ｽ"[0])	n=52;
					if (sCode[0] == "ｾ"[0])	n=53;
					if (sCode[0] == "ｿ"[0])	n=54;
					if (sCode[0] == "ﾀ"[0])	n=55;
					if (sCode[0] == "ﾁ"[0])	n=56;
					if (sCode[0] == "ﾂ"[0])	n=57;
					if (sCode[0] == "ﾃ"[0])	n=58;
					if (sCode[0] == "ﾄ"[0])	n=59;
					if (sCode[0] == "ﾅ"[0])	n=60;
					if (sCode[0] == "ﾆ"[0])	n=61;
					if (sCode[0] == "ﾇ"[0])	n=62;
					if (sCode[0] == "ﾈ"[0])	n=63;
					if (sCode[0] == "ﾉ"[0])	n=64;
					if (sCode[0] == "ﾊ"[0])	n=65;
					if (sCode[0] == "ﾋ"[0])	n=66;
					if (sCode[0] == "ﾌ"[0])	n=67;
					if (sCode[0] == "ﾍ"[0])	n=68;
					if (sCode[0] == "ﾎ"[0])	n=69;
					if (sCode[0] == "ﾏ"[0])	n=70;
					if (sCode[0] == "ﾐ"[0])	n=71;
					if (sCode[0] == "ﾑ"[0])	n=72;
					if (sCode[0] == "ﾒ"[0])	n=73;
					if (sCode[0] == "ﾓ"[0])	n=74;
					if (sCode[0] == "ﾔ"[0])	n=75;
					if (sCode[0] == "ﾕ"[0])	n=76;
					if (sCode[0] == "ﾖ"[0])	n=77;
					if (sCode[0] == "ﾗ"[0])	n=80;
					if (sCode[0] == "ﾘ"[0])	n=81;
					if (sCode[0] == "ﾙ"[0])	n=82;
					if (sCode[0] == "ﾚ"[0])	n=83;
					if (sCode[0] == "ﾛ"[0])	n=84;
					if (sCode[0] == "ﾜ"[0])	n=85;
					if (sCode[0] == "ｦ"[0]) n=86;
					if (sCode[0] == "ﾝ"[0]) n=87;
					if (sCode[0] < "0"[0] || sCode[0] > "ﾝ"[0]) n=88;

                    if (n >= 0)
                    {
                        // Example: with Kensu[0]=3, a bucket-1 record whose ret[1] is 1 is written
                        // at 402 + (3*4+2) + 1*4 = 420, the second slot after bucket 0's 14-byte
                        // section.
                        RecPoint =402;
                        for (int i = 0; i < n; i++)
                        {
							RecPoint += Kensu[i]*4+2;
						}
						RecPoint += ret[n]*4;
						ofs.Seek(RecPoint ,System.IO.SeekOrigin.Begin);
						wc=System.Text.Encoding.UTF8.GetBytes(sRec);
						ofs.Write(wc, 0, wc.Length);
						ret[n]++;
					}

                    // Progress uses pre-increment here, unlike KanaKeySet.
                    label3.Text = (++cnt).ToString("#####") + " / " + ClientSu.ToString("#####");
                    label3.Refresh();
				}
                ofs.Close();
                fs.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[KanaKeySet2]");
            }
		}
        /// <summary>
        /// Distinct district codes in order of first appearance; index i pairs with Kensu[i] during
        /// the district passes.
        /// </summary>
        private int[] Tiku = new int[100];
        /// <summary>
        /// Per-bucket record counts shared by both indexes: KanaKeyMake2 fills it by character
        /// bucket, and TikuKeyMake clears it and refills it by district index.
        /// </summary>
        private int[] Kensu = new int[100];
        /// <summary>
        /// Count pass for the district index. It reads a 4-byte code at byte 95, so records must be
        /// at least 99 bytes. False when the index could not be counted or written.
        /// </summary>
        public bool TikuKeyMake()
        {
            int n;
            string sCode;
            int cnt = 0;
			bool Flg;
            byte[] client = new byte[com.MyLib.ClientLen + 2];
			System.IO.FileInfo fileDel = new System.IO.FileInfo(Path + "/tikukey.txt");
			fileDel.Delete();
			for(int i=0 ; i< 96 ; i++)
			{
				Tiku[i] = 0;
				Kensu[i] = 0;
			}
			KeyCount = 0;
            System.IO.FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs.Read(client, 0, com.MyLib.ClientLen+2) != 0)
                {
            		sCode=System.Text.Encoding.UTF8.GetString(client, 95, 4);

					// An all-blank code is treated as district 0, so it shares a key with an
					// explicit "0000".
					if(sCode.Trim().Equals(""))
					{
						n=0;
					}
					else
					{
						// A code that does not parse ends the count loop through the catch, and
						// no file is written from the partial counts.
						n=int.Parse(sCode.Trim());
					}
					Flg=false;
					// Linear search over the keys seen so far; a new code is appended at KeyCount,
					// and a 101st distinct code throws on the 100-entry arrays, which leads to the
					// catch and a false result.
					for(int i=0;i<KeyCount;i++)
					{
						if(Tiku[i]==n)
						{
							Flg=true;
							Kensu[i]++;
							break;
						}
					}
					if(!Flg)
					{
						Tiku[KeyCount]=n;
						Kensu[KeyCount]++;
						KeyCount++;
					}
					label3.Text = (++cnt).ToString("#####") + " / " + ClientSu.ToString("#####");
					label3.Refresh();
				}
                fs.Close();
            }
            catch (System.Exception e)
            {
                // The stream is closed here because the try has no finally block.
                if (fs != null) fs.Close();
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[TikuKeyMake]");
                return false;
            }

            try
            {
                System.IO.FileStream ofs = new System.IO.FileStream(Path + "/tikukey.txt", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
				// The header holds, per key in first-seen order, the code and its count as four
				// digits each, then CRLF; codes 12 and 5 with counts 3 and 1 write
				// "0012000300050001" plus CRLF, 18 bytes.
				for(int i=0;i<KeyCount;i++)
				{
					sCode=Tiku[i].ToString("0000");
					client = System.Text.Encoding.UTF8.GetBytes(sCode);
              		ofs.Write(client,0,client.Length);
					sCode=Kensu[i].ToString("0000");
					client = System.Text.Encoding.UTF8.GetBytes(sCode);
             		ofs.Write(client,0,client.Length);
				}
                ofs.WriteByte((byte)13);
                ofs.WriteByte((byte)10);
                // Each key section is its count of "0000" placeholders plus CRLF, the same layout
                // as the kana index.
                for (int i = 0; i < KeyCount; i++)
                {
                    for (int j = 0; j < Kensu[i]; j++)
                    {
                        client = System.Text.Encoding.UTF8.GetBytes("0000");
                        ofs.Write(client, 0, client.Length);
                    }
                    ofs.WriteByte((byte)13);
                    ofs.WriteByte((byte)10);
                }
                ofs.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[TikuKeyMake]");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Placement pass for tikukey.txt. It must follow a successful TikuKeyMake on the same
        /// instance, since ret is sized from KeyCount and offsets come from Tiku and Kensu.
        /// Failures only show a message and return nothing, so buttonOk_Click closes the form
        /// either way.
        /// </summary>
        public void TikuKeySet()
        {
			int n;
            int cnt = 0;
			string sCode;
			string sRec;
			int[] ret = new int[KeyCount];
			int RecPoint;
			bool keyFlg;
			byte [] client = new byte[com.MyLib.ClientLen+2];
			byte [] wc = new byte [4];

			for(int i=0;i<KeyCount;i++)
			{
				ret[i]=0;
			}

            System.IO.FileStream fs = null, ofs = null;
            try
            {
                fs = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                ofs = new System.IO.FileStream(Path + "/tikukey.txt", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                fs.Seek(0, System.IO.SeekOrigin.Begin);
                while (fs.Read(client, 0, com.MyLib.ClientLen+2) != 0)
                {
                    n = -1;
                    sRec=System.Text.Encoding.UTF8.GetString(client, 0, 4);
                    sCode=System.Text.Encoding.UTF8.GetString(client, 95, 4);
                    if (sCode.Trim().Equals(""))
                    {
                        n = 0;
                    }
                    else
                    {
                        // Parsed as in TikuKeyMake, so with client.txt unchanged every code here
                        // was registered there.
                        n = int.Parse(sCode.Trim());
                    }
                    // A code not found among the keys is skipped without writing.
                    keyFlg = false;
                    for (int i=0;i<KeyCount;i++)
                    {
                        if (Tiku[i] == n)
                        {
                            keyFlg = true;
                            // n switches from the district code to its index in Tiku, which
                            // selects both the section and the slot counter.
                            n = i;
                            break;
                        }
                    }
                    
					if(keyFlg)							// key 値発見
					{
                        // Example: KeyCount 2 and Kensu {3,1} put the slot area at 8*2+2 = 18; the
                        // first record of key 1 goes to 18 + (3*4+2) + 0 = 32.
                        RecPoint = 8*KeyCount+2;
                        for(int i=0;i<n;i++)
                        {
                            RecPoint+=Kensu[i]*4+2;
                        }
                        RecPoint+=ret[n]*4;
                        ofs.Seek(RecPoint,System.IO.SeekOrigin.Begin);

						wc = System.Text.Encoding.UTF8.GetBytes(sRec);
              			ofs.Write(wc,0,wc.Length);
						ret[n]++;
                    }
                    label3.Text = (++cnt).ToString("#####") + " / " + ClientSu.ToString("#####");
                    label3.Refresh();
				}
                ofs.Close();
                fs.Close();
            }
            catch (System.Exception e)
            {
                // Both streams are closed explicitly, since an exception can leave either one
                // open.
                if (ofs != null) ofs.Close();
                if (fs != null) fs.Close();
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー[TikuKeySet]");
            }
        }

		/// <summary>
		/// Also wired to menuItem1; Close raises Closing, which sets ProgID.
		/// </summary>
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled=false;
			Close();
		}

		/// <summary>
		/// Also wired to menuItem2. After a Yes, it runs the kana passes and then the district
		/// passes, the order the shared Kensu array requires.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
            DialogResult ret = MessageBox.Show("インデックス再編成を実行しても。" +
						                       "\r\n" + "よろしいですか？　　　　", "確認",
						                        MessageBoxButtons.YesNo,
						                        MessageBoxIcon.Exclamation,
						                        MessageBoxDefaultButton.Button1);
            if (ret == DialogResult.Yes)
            {
                // The passes run on the UI thread, so the panel is disabled and Refresh forces the
                // labels to repaint before the long work starts.
                plBottom.Enabled = false;
                label1.Text = "インデックス再編成しています。";
                label2.Text = "しばらくお待ちください。";
                label1.Refresh();
                label2.Refresh();
                com.FileLib fl = new com.FileLib();
                ClientSu = fl.ClientCount(Path);
                fl = null;
                // With a count of zero or less nothing is rebuilt, and the form stays open with
                // the buttons enabled again.
                if (ClientSu > 0)
                {
                    // The kana passes report failures only by message box, so the district passes
                    // still run after a kana error.
                    KanaKeyMake2();
                    KanaKeySet2();
                    // When the district index cannot be made, the form stays open after its
                    // error.
                    if (TikuKeyMake())
                    {
                        TikuKeySet();
                        Close();
                    }
                }
                // Reached also when the form stays open, so the buttons work again for another
                // try.
                plBottom.Enabled = true;
            }
        }

		private void frmIdxMake_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, whichever control or action triggered it.
			ProgID = "Menu5";
		}
	}
}
