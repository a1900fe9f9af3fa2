/*
 * Builds a daily summary from the fixed-length record files head.txt and dtal.txt, shows the
 * counts and yen totals in labels, and on confirmation writes an ESC/P print file. The constructor
 * runs init, which zeroes the counters and loads the path, operator name, header count,
 * new-customer count and a default date. It then runs disp, which calls HeadOpen and DtalOpen to
 * accumulate totals into the shared fields. PrintJob2 later reads those same fields, so its output
 * reflects whatever disp accumulated. The print button writes print.txt and hands the path to
 * com.PrintLib.BlueToothOut.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Nippo
{
	public class frmNippo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Assigned only in frmNippo_Closing, where it is set to "Menu4".
		/// </summary>
		public  string ProgID;

		/// <summary>
		/// Directory from IniLib.GetPath that holds head.txt and dtal.txt and receives print.txt.
		/// </summary>
		string  Path;

		string  TantoName;
		/// <summary>
		/// Value from FileLib.HeadCount; disp reads the record files only when it is positive.
		/// </summary>
		int     Head_Max;
		/// <summary>
		/// Date string indexed as year (0–3), month (4–5) and day (6–7); disp and PrintJob2 throw
		/// if it is shorter than 8 characters.
		/// </summary>
		string  Today;

		/// <summary>
		/// Counts and yen totals are zeroed by HeadInit and summed by HeadOpen and DtalOpen;
		/// SinkiSu is the exception and comes straight from FileLib.SinkiCount.
		/// </summary>
		int     DenpyoSu;
		int     AzukariSu;
		int     NyukinSu;
		int     SinkiSu;
		int     WashSu;
		int     TENSU;
		int     KINGAKU;
		int     SHOHIZEI;
		int     WARIBIKI;
		int     NEBIKI;
		int     AZUKARI;
		int     GENKIN;
		int     NYUKIN;
		/// <summary>
		/// Derived in HeadOpen after the loop rather than read from a record.
		/// </summary>
		int     GOKEI;
		int     MISYU;
		private System.Windows.Forms.Label label_Shohizei;
		private System.Windows.Forms.Label label_Nebiki;
		private System.Windows.Forms.Label label_Uriage;
		private System.Windows.Forms.Label label_Nyukin0;
		private System.Windows.Forms.Label label_Misyu0;
		private System.Windows.Forms.Label label_Genkin0;
		private System.Windows.Forms.Label label_Gokei0;
		private System.Windows.Forms.Label label_Waribiki0;
		private System.Windows.Forms.Label label_Shohizei0;
		private System.Windows.Forms.Label label_Nebiki0;
		private System.Windows.Forms.Label label_Uriage0;
		private System.Windows.Forms.Label label_TagSu0;
		private System.Windows.Forms.Label label_WashSu0;
		private System.Windows.Forms.Label label_SinkiSu0;
		private System.Windows.Forms.Label label_NyukinSu0;
		private System.Windows.Forms.Label label_AzukariSu0;
		private System.Windows.Forms.Label label_DenpyoSu0;
		private System.Windows.Forms.Label label_Waribiki;
		private System.Windows.Forms.Label label_WashSu;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label label_SinkiSu;
		private System.Windows.Forms.Label label_TagSu;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Label label_NyukinSu;
		private System.Windows.Forms.Label label_AzukariSu;
		private System.Windows.Forms.Label label_DenpyoSu;
		private System.Windows.Forms.Label label_Nyukin;
		private System.Windows.Forms.Label label_Misyu;
		private System.Windows.Forms.Label label_Genkin;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Gokei;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Label label_Date;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmNippo()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// init must run before disp, because disp branches on Head_Max and formats Today.
			init();
			disp();

		}

		public void init()
		{
			com.IniLib ini = new com.IniLib();
			this.Path = ini.GetPath();

			ini.NowTantoRead(this.Path);
			this.TantoName = ini.TantoName;
			ini = null;

			// HeadInit zeroes SinkiSu, so it has to run before SinkiCount is stored below, or the
			// count would be wiped.
			this.HeadInit();

			com.FileLib file = new com.FileLib();
			this.Head_Max = file.HeadCount(this.Path);
			this.SinkiSu = file.SinkiCount(this.Path);
			file = null;

			// Default date for the header label; HeadOpen overwrites it with the date stored in
			// the records.
			this.Today = com.MyLib.TodayGet();

		}

		public void disp()
		{
			// With no header records, the value labels keep their designer text and only the date
			// is refreshed.
			if(this.Head_Max > 0){
				// HeadOpen must run before the labels are set, because it fills every field
				// formatted below.
				this.HeadOpen();
				this.label_DenpyoSu.Text	= this.DenpyoSu.ToString("####0") + "枚";
				this.label_AzukariSu.Text	= this.AzukariSu.ToString("####0") + "枚";
				this.label_NyukinSu.Text	= this.NyukinSu.ToString("####0") + "枚";
				this.label_SinkiSu.Text		= this.SinkiSu.ToString("####0") + "件";
				this.label_TagSu.Text		= this.TENSU.ToString("####0") + "枚";
				this.label_Uriage.Text		= this.KINGAKU.ToString("##,###,##0") + "円";
				this.label_Nebiki.Text		= this.NEBIKI.ToString("##,###,##0") + "円";
				this.label_Shohizei.Text	= this.SHOHIZEI.ToString("##,###,##0") + "円";
				this.label_Waribiki.Text	= this.WARIBIKI.ToString("##,###,##0") + "円";
				this.label_Gokei.Text		= this.GOKEI.ToString("##,###,##0") + "円";
				this.label_Genkin.Text		= this.GENKIN.ToString("##,###,##0") + "円";
				this.label_Misyu.Text		= this.MISYU.ToString("##,###,##0") + "円";
				this.label_Nyukin.Text		= this.NYUKIN.ToString("##,###,##0") + "円";

				// DtalOpen fills only WashSu, so it runs after the header labels and sets just its
				// own label.
				this.DtalOpen();
				this.label_WashSu.Text		= this.WashSu.ToString("##,###,##0") + "品";
			}
			this.label_Date.Text = this.Today.Substring(0,4) + "年" + this.Today.Substring(4,2) + "月" + this.Today.Substring(6,2) + "日";
		}

		public void HeadInit()
		{
			this.DenpyoSu	= 0;
			this.AzukariSu	= 0;
			this.NyukinSu	= 0;
			this.SinkiSu	= 0;
			this.WashSu		= 0;
			this.TENSU		= 0;
			this.KINGAKU	= 0;
			this.SHOHIZEI	= 0;
			this.WARIBIKI	= 0;
			this.NEBIKI		= 0;
			this.AZUKARI	= 0;
			this.GENKIN		= 0;
			this.NYUKIN		= 0;
			this.GOKEI		= 0;
			this.MISYU		= 0;
		}

		/// <summary>
		/// Reads head.txt in chunks of HeadLen+2 bytes and takes each field from a fixed byte
		/// offset decoded as UTF8 text. Records whose bytes 15–20 read "******" are skipped, and
		/// int.Parse throws on any non-numeric field.
		/// </summary>
		public void HeadOpen()
		{
			FileStream HeadFile = null;
			try{
				int			kingaku,nyukin;
				byte[]		W_Data = new byte[com.MyLib.HeadLen+2];
				string		W_Stop;

				HeadFile = new FileStream(this.Path + "/head.txt", FileMode.Open, FileAccess.Read, FileShare.Read);

				HeadFile.Seek(0,SeekOrigin.Begin);
				while(HeadFile.Read(W_Data,0,com.MyLib.HeadLen+2)!=0){
					W_Stop = System.Text.Encoding.UTF8.GetString(W_Data,15,6);
					if(!W_Stop.Equals("******")){
						this.KINGAKU	+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,29,7));
						this.SHOHIZEI	+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,36,5));
						this.WARIBIKI	+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,44,7));
						this.NEBIKI		+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,51,7));
						this.AZUKARI	+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,58,7));
						kingaku	= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,29,7));
						nyukin	= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,65,7));
						// A record with zero sales amount but a nonzero payment counts as a
						// payment-only slip. For example, kingaku 0 with nyukin 500 adds 500 to
						// NYUKIN and 1 to NyukinSu. Any other record, such as kingaku 1200 with
						// nyukin 1000, adds its tag count to TENSU, 1000 to GENKIN and 1 to
						// AzukariSu.
						if(kingaku == 0 && nyukin != 0){
							this.NYUKIN		+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,65,7));
							this.NyukinSu	+= 1;
						}else{
							this.TENSU		+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,25,4));
							this.GENKIN		+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,65,7));
							this.AzukariSu	+= 1;
						}
						this.DenpyoSu++;
					}
					// Runs for skipped records too, so after the loop Today holds the date from
					// the last chunk read.
					this.Today = System.Text.Encoding.UTF8.GetString(W_Data,7,8);
				}
				HeadFile.Close();

				// Example: KINGAKU 10000, SHOHIZEI 800, NEBIKI 300 and WARIBIKI 500 give GOKEI
				// 10000. With GENKIN 6000, MISYU is 4000.
				this.GOKEI	= this.KINGAKU + this.SHOHIZEI - this.NEBIKI - this.WARIBIKI;
				this.MISYU	= this.GOKEI - this.GENKIN;

			}catch(Exception err){
				if(HeadFile != null){HeadFile.Close();}
				MessageBox.Show(err.Message, "エラー[HeadOpen]");
			}
		}

		/// <summary>
		/// Reads dtal.txt in chunks of DtalLen+2 bytes, skipping records whose bytes 17–22 read
		/// "******".
		/// </summary>
		public void DtalOpen()
		{
			FileStream DtalFile = null;
			try{
				byte[]		W_Data = new byte[com.MyLib.DtalLen+2];
				string		W_Stop;

				DtalFile = new FileStream(this.Path + "/dtal.txt", FileMode.Open, FileAccess.Read, FileShare.Read);

				DtalFile.Seek(0,SeekOrigin.Begin);
				while(DtalFile.Read(W_Data,0,com.MyLib.DtalLen+2)!=0){
					W_Stop = System.Text.Encoding.UTF8.GetString(W_Data,17,6);
					if(!W_Stop.Equals("******")){
						// Bytes 44–48 are added to WashSu only when bytes 27–30 are nonzero and
						// bytes 44–48 are positive. Zero and negative quantities are never added.
						if(int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,27,4)) != 0){
							if(int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,44,5)) > 0){
								this.WashSu	+= int.Parse(System.Text.Encoding.UTF8.GetString(W_Data,44,5));
							}
						}
					}
				}
				DtalFile.Close();

			}catch(Exception err){
				if(DtalFile != null){DtalFile.Close();}
				MessageBox.Show(err.Message, "エラー[DtalOpen]");
			}
		}

		/// <summary>
		/// Writes print.txt through an ASCII BinaryWriter; File.Create replaces any earlier file.
		/// Each row is framed by EscpKanjiMode and EscpKanjiOff, written through UTF8ToSJIS and
		/// ended with a line feed. buf is emptied with Remove(0, Length) before each reuse.
		/// </summary>
		public void PrintJob2()
		{
			int			i;
			string		A_Data;
			com.EscP ep = new com.EscP();
			System.Text.StringBuilder buf   = new System.Text.StringBuilder(72);
			BinaryWriter Writer = null;
			ep.Path = this.Path;

			try{
				Writer = new BinaryWriter( File.Create(this.Path + "/print.txt"), System.Text.Encoding.ASCII );

				ep.EscpMode(Writer);
				ep.EscpInitial(Writer);
				ep.EscpAnkPitch(Writer,0);
				ep.EscpKanjiPitch(Writer, 0, 0);
				ep.EscpKanjiMode(Writer);
				// The title is printed with 4-times mode on, and the mode is switched back off
				// before the next line.
				ep.Escp4TimesSet(Writer,1);
				i	= buf.Length;
				buf.Remove(0,i);
				buf.Append("　　日計表");
				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.Escp4TimesSet(Writer,0);
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);
				buf.Append(this.Today.Substring(0,4) + "年" + this.Today.Substring(4,2) + "月" + this.Today.Substring(6,2) + "日");
				buf.Append("  担当：" + this.TantoName.Trim());
				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				i	= buf.Length;
				buf.Remove(0,i);
				buf.Append("--------------------------------");
				ep.UTF8ToSJIS(Writer,buf.ToString());
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				// Right-aligns the count to four characters. Example: 12 formats as "12" (i = 2),
				// "     12" is 7 characters long, and Substring(3) leaves "  12".
				i		= this.DenpyoSu.ToString("####0").Length;
				A_Data	= ("     " + this.DenpyoSu.ToString("####0")).Substring(i + 1);
				buf.Append("伝票枚数"+A_Data+"");

				i		= this.KINGAKU.ToString("##,###,##0").Length;
				// Right-aligns the amount to ten characters after a backslash prefix. Example:
				// 1234 formats as "1,234" (i = 5), the 16-character string minus its first 6
				// characters leaves four spaces, the backslash and "1,234".
				A_Data	= ("          \\" + this.KINGAKU.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    売上額"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				i		= this.AzukariSu.ToString("####0").Length;
				A_Data	= ("     " + this.AzukariSu.ToString("####0")).Substring(i + 1);
				buf.Append("預り枚数"+A_Data+"");

				i		= this.NEBIKI.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.NEBIKI.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    値引額"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				i		= this.NyukinSu.ToString("####0").Length;
				A_Data	= ("     " + this.NyukinSu.ToString("####0")).Substring(i + 1);
				buf.Append("入金枚数"+A_Data+"");

				i		= this.SHOHIZEI.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.SHOHIZEI.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    外税額"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				i		= this.SinkiSu.ToString("####0").Length;
				A_Data	= ("     " + this.SinkiSu.ToString("####0")).Substring(i + 1);
				buf.Append("新規客数"+A_Data+"");

				i		= this.WARIBIKI.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.WARIBIKI.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    割引額"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				i		= this.WashSu.ToString("####0").Length;
				A_Data	= ("     " + this.WashSu.ToString("####0")).Substring(i + 1);
				buf.Append("預り品数"+A_Data+"");

				i		= this.GOKEI.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.GOKEI.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    合計額"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				i		= this.TENSU.ToString("####0").Length;
				A_Data	= ("     " + this.TENSU.ToString("####0")).Substring(i + 1);
				buf.Append("タグ枚数"+A_Data+"");

				i		= this.GENKIN.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.GENKIN.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("  前金入金"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				// These two rows have no count column, so twelve spaces fill the left half in
				// place of a label and number.
				buf.Append("            ");
				i		= this.MISYU.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.MISYU.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("    未収金"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				ep.EscpKanjiMode(Writer);
				i	= buf.Length;
				buf.Remove(0,i);

				buf.Append("            ");
				i		= this.NYUKIN.ToString("##,###,##0").Length;
				A_Data	= ("          \\" + this.NYUKIN.ToString("##,###,##0")).Substring(i + 1);
				buf.Append("  未収入金"+A_Data+"");

				ep.UTF8ToSJIS(Writer,buf.ToString());
				ep.EscpKanjiOff(Writer);
				Writer.Write((byte)0x0A);

				i	= buf.Length;
				buf.Remove(0,i);
				buf.Append("--------------------------------");
				ep.UTF8ToSJIS(Writer,buf.ToString());
				Writer.Write((byte)0x0A);
				// Three extra line feeds follow the closing rule, and 0x0C is the ASCII form feed.
				Writer.Write((byte)0x0A);
				Writer.Write((byte)0x0A);
				Writer.Write((byte)0x0A);
				Writer.Write((byte)0x0C);

				Writer.Close();

			}catch(Exception err){
				// Close is wrapped in its own try so that a second failure cannot hide the
				// original message shown next.
				try{
					if(Writer != null){Writer.Close();}
				}catch{
				}
				MessageBox.Show(err.Message,"エラー[PrintJob2]");
			}
			// Reached on both success and failure; PrintJob2 never lets an exception escape to its
			// caller.
			ep = null;
		}

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the panel blocks both buttons while Close raises frmNippo_Closing.
			this.plBottom.Enabled = false;
			this.Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The panel stays disabled through the confirmation and printing, then is re-enabled
			// whichever answer is given.
			this.plBottom.Enabled = false;
			// Button1, Yes, is the default button.
			DialogResult result	= MessageBox.Show("日計表を印刷します。\r\nよろしいですか？　　　　","確認",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if(result == DialogResult.Yes){
				// BlueToothOut runs after PrintJob2 even if PrintJob2 showed an error, because
				// PrintJob2 handles its own exceptions.
				this.PrintJob2();
				com.PrintLib prt = new com.PrintLib();
				prt.BlueToothOut(this.Path);
				prt = null;

			}
			this.plBottom.Enabled = true;
		}

		private void frmNippo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.ProgID="Menu4";
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			// The panel height is split into eight equal rows: the right-hand columns use all
			// eight, the left-hand ones the first six. Example: a height of 188 gives y = 23,
			// label height 21 and tops 1, 24, 47 and so on up to 162.
			int		y	= this.plFill.Height / 8;

			this.label_DenpyoSu0.Height		= y-2;
			this.label_DenpyoSu0.Top		= 1;

			this.label_AzukariSu0.Height	= y-2;
			this.label_AzukariSu0.Top		= 1 + (y * 1);

			this.label_NyukinSu0.Height		= y-2;
			this.label_NyukinSu0.Top		= 1 + (y * 2);

			this.label_SinkiSu0.Height		= y-2;
			this.label_SinkiSu0.Top			= 1 + (y * 3);

			this.label_WashSu0.Height		= y-2;
			this.label_WashSu0.Top			= 1 + (y * 4);

			this.label_TagSu0.Height		= y-2;
			this.label_TagSu0.Top			= 1 + (y * 5);

			this.label_DenpyoSu.Height		= y-2;
			this.label_DenpyoSu.Top			= 1;

			this.label_AzukariSu.Height		= y-2;
			this.label_AzukariSu.Top		= 1 + (y * 1);

			this.label_NyukinSu.Height		= y-2;
			this.label_NyukinSu.Top			= 1 + (y * 2);

			this.label_SinkiSu.Height		= y-2;
			this.label_SinkiSu.Top			= 1 + (y * 3);

			this.label_WashSu.Height		= y-2;
			this.label_WashSu.Top			= 1 + (y * 4);

			this.label_TagSu.Height			= y-2;
			this.label_TagSu.Top			= 1 + (y * 5);

			this.label_Uriage0.Height		= y-2;
			this.label_Uriage0.Top			= 1;

			this.label_Nebiki0.Height		= y-2;
			this.label_Nebiki0.Top			= 1 + (y * 1);

			this.label_Shohizei0.Height		= y-2;
			this.label_Shohizei0.Top		= 1 + (y * 2);

			this.label_Waribiki0.Height		= y-2;
			this.label_Waribiki0.Top		= 1 + (y * 3);

			this.label_Gokei0.Height		= y-2;
			this.label_Gokei0.Top			= 1 + (y * 4);

			this.label_Genkin0.Height		= y-2;
			this.label_Genkin0.Top			= 1 + (y * 5);

			this.label_Misyu0.Height		= y-2;
			this.label_Misyu0.Top			= 1 + (y * 6);

			this.label_Nyukin0.Height		= y-2;
			this.label_Nyukin0.Top			= 1 + (y * 7);

			this.label_Uriage.Height		= y-2;
			this.label_Uriage.Top			= 1;

			this.label_Nebiki.Height		= y-2;
			this.label_Nebiki.Top			= 1 + (y * 1);

			this.label_Shohizei.Height		= y-2;
			this.label_Shohizei.Top			= 1 + (y * 2);

			this.label_Waribiki.Height		= y-2;
			this.label_Waribiki.Top			= 1 + (y * 3);

			this.label_Gokei.Height			= y-2;
			this.label_Gokei.Top			= 1 + (y * 4);

			this.label_Genkin.Height		= y-2;
			this.label_Genkin.Top			= 1 + (y * 5);

			this.label_Misyu.Height			= y-2;
			this.label_Misyu.Top			= 1 + (y * 6);

			this.label_Nyukin.Height		= y-2;
			this.label_Nyukin.Top			= 1 + (y * 7);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Shohizei = new System.Windows.Forms.Label();
			this.label_Nebiki = new System.Windows.Forms.Label();
			this.label_Uriage = new System.Windows.Forms.Label();
			this.label_Nyukin0 = new System.Windows.Forms.Label();
			this.label_Misyu0 = new System.Windows.Forms.Label();
			this.label_Genkin0 = new System.Windows.Forms.Label();
			this.label_Gokei0 = new System.Windows.Forms.Label();
			this.label_Waribiki0 = new System.Windows.Forms.Label();
			this.label_Shohizei0 = new System.Windows.Forms.Label();
			this.label_Nebiki0 = new System.Windows.Forms.Label();
			this.label_Uriage0 = new System.Windows.Forms.Label();
			this.label_TagSu0 = new System.Windows.Forms.Label();
			this.label_WashSu0 = new System.Windows.Forms.Label();
			this.label_SinkiSu0 = new System.Windows.Forms.Label();
			this.label_NyukinSu0 = new System.Windows.Forms.Label();
			this.label_AzukariSu0 = new System.Windows.Forms.Label();
			this.label_DenpyoSu0 = new System.Windows.Forms.Label();
			this.label_Waribiki = new System.Windows.Forms.Label();
			this.label_WashSu = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.label_SinkiSu = new System.Windows.Forms.Label();
			this.label_TagSu = new System.Windows.Forms.Label();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.label_NyukinSu = new System.Windows.Forms.Label();
			this.label_AzukariSu = new System.Windows.Forms.Label();
			this.label_DenpyoSu = new System.Windows.Forms.Label();
			this.label_Nyukin = new System.Windows.Forms.Label();
			this.label_Misyu = new System.Windows.Forms.Label();
			this.label_Genkin = new System.Windows.Forms.Label();
			this.plFill = new System.Windows.Forms.Panel();
			this.label_Gokei = new System.Windows.Forms.Label();
			this.plTop = new System.Windows.Forms.Panel();
			this.label_Date = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.plTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// label_Shohizei
			// 
			this.label_Shohizei.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Shohizei.Location = new System.Drawing.Point(175, 43);
			this.label_Shohizei.Name = "label_Shohizei";
			this.label_Shohizei.Size = new System.Drawing.Size(60, 20);
			this.label_Shohizei.Text = "円";
			this.label_Shohizei.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Nebiki
			// 
			this.label_Nebiki.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nebiki.Location = new System.Drawing.Point(175, 23);
			this.label_Nebiki.Name = "label_Nebiki";
			this.label_Nebiki.Size = new System.Drawing.Size(60, 20);
			this.label_Nebiki.Text = "円";
			this.label_Nebiki.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Uriage
			// 
			this.label_Uriage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Uriage.Location = new System.Drawing.Point(175, 3);
			this.label_Uriage.Name = "label_Uriage";
			this.label_Uriage.Size = new System.Drawing.Size(60, 20);
			this.label_Uriage.Text = "円";
			this.label_Uriage.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Nyukin0
			// 
			this.label_Nyukin0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nyukin0.Location = new System.Drawing.Point(109, 143);
			this.label_Nyukin0.Name = "label_Nyukin0";
			this.label_Nyukin0.Size = new System.Drawing.Size(60, 20);
			this.label_Nyukin0.Text = "未収入金";
			this.label_Nyukin0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Misyu0
			// 
			this.label_Misyu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Misyu0.Location = new System.Drawing.Point(109, 123);
			this.label_Misyu0.Name = "label_Misyu0";
			this.label_Misyu0.Size = new System.Drawing.Size(60, 20);
			this.label_Misyu0.Text = "未収金";
			this.label_Misyu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Genkin0
			// 
			this.label_Genkin0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Genkin0.Location = new System.Drawing.Point(109, 103);
			this.label_Genkin0.Name = "label_Genkin0";
			this.label_Genkin0.Size = new System.Drawing.Size(60, 20);
			this.label_Genkin0.Text = "前金入金";
			this.label_Genkin0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Gokei0
			// 
			this.label_Gokei0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Gokei0.Location = new System.Drawing.Point(109, 83);
			this.label_Gokei0.Name = "label_Gokei0";
			this.label_Gokei0.Size = new System.Drawing.Size(60, 20);
			this.label_Gokei0.Text = "合計額";
			this.label_Gokei0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Waribiki0
			// 
			this.label_Waribiki0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Waribiki0.Location = new System.Drawing.Point(109, 63);
			this.label_Waribiki0.Name = "label_Waribiki0";
			this.label_Waribiki0.Size = new System.Drawing.Size(60, 20);
			this.label_Waribiki0.Text = "割引額";
			this.label_Waribiki0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Shohizei0
			// 
			this.label_Shohizei0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Shohizei0.Location = new System.Drawing.Point(109, 43);
			this.label_Shohizei0.Name = "label_Shohizei0";
			this.label_Shohizei0.Size = new System.Drawing.Size(60, 20);
			this.label_Shohizei0.Text = "外税額";
			this.label_Shohizei0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Nebiki0
			// 
			this.label_Nebiki0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nebiki0.Location = new System.Drawing.Point(109, 23);
			this.label_Nebiki0.Name = "label_Nebiki0";
			this.label_Nebiki0.Size = new System.Drawing.Size(60, 20);
			this.label_Nebiki0.Text = "値引額";
			this.label_Nebiki0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Uriage0
			// 
			this.label_Uriage0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Uriage0.Location = new System.Drawing.Point(109, 3);
			this.label_Uriage0.Name = "label_Uriage0";
			this.label_Uriage0.Size = new System.Drawing.Size(60, 20);
			this.label_Uriage0.Text = "売上額";
			this.label_Uriage0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_TagSu0
			// 
			this.label_TagSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_TagSu0.Location = new System.Drawing.Point(3, 103);
			this.label_TagSu0.Name = "label_TagSu0";
			this.label_TagSu0.Size = new System.Drawing.Size(60, 20);
			this.label_TagSu0.Text = "タグ枚数";
			this.label_TagSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_WashSu0
			// 
			this.label_WashSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_WashSu0.Location = new System.Drawing.Point(3, 83);
			this.label_WashSu0.Name = "label_WashSu0";
			this.label_WashSu0.Size = new System.Drawing.Size(60, 20);
			this.label_WashSu0.Text = "預り品数";
			this.label_WashSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_SinkiSu0
			// 
			this.label_SinkiSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_SinkiSu0.Location = new System.Drawing.Point(3, 63);
			this.label_SinkiSu0.Name = "label_SinkiSu0";
			this.label_SinkiSu0.Size = new System.Drawing.Size(60, 20);
			this.label_SinkiSu0.Text = "新規客数";
			this.label_SinkiSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_NyukinSu0
			// 
			this.label_NyukinSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_NyukinSu0.Location = new System.Drawing.Point(3, 43);
			this.label_NyukinSu0.Name = "label_NyukinSu0";
			this.label_NyukinSu0.Size = new System.Drawing.Size(60, 20);
			this.label_NyukinSu0.Text = "入金枚数";
			this.label_NyukinSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_AzukariSu0
			// 
			this.label_AzukariSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_AzukariSu0.Location = new System.Drawing.Point(3, 23);
			this.label_AzukariSu0.Name = "label_AzukariSu0";
			this.label_AzukariSu0.Size = new System.Drawing.Size(60, 20);
			this.label_AzukariSu0.Text = "預り枚数";
			this.label_AzukariSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_DenpyoSu0
			// 
			this.label_DenpyoSu0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_DenpyoSu0.Location = new System.Drawing.Point(3, 3);
			this.label_DenpyoSu0.Name = "label_DenpyoSu0";
			this.label_DenpyoSu0.Size = new System.Drawing.Size(60, 20);
			this.label_DenpyoSu0.Text = "伝票枚数";
			this.label_DenpyoSu0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Waribiki
			// 
			this.label_Waribiki.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Waribiki.Location = new System.Drawing.Point(175, 63);
			this.label_Waribiki.Name = "label_Waribiki";
			this.label_Waribiki.Size = new System.Drawing.Size(60, 20);
			this.label_Waribiki.Text = "円";
			this.label_Waribiki.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_WashSu
			// 
			this.label_WashSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_WashSu.Location = new System.Drawing.Point(62, 83);
			this.label_WashSu.Name = "label_WashSu";
			this.label_WashSu.Size = new System.Drawing.Size(50, 20);
			this.label_WashSu.Text = "件";
			this.label_WashSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			// label_SinkiSu
			// 
			this.label_SinkiSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_SinkiSu.Location = new System.Drawing.Point(62, 63);
			this.label_SinkiSu.Name = "label_SinkiSu";
			this.label_SinkiSu.Size = new System.Drawing.Size(50, 20);
			this.label_SinkiSu.Text = "件";
			this.label_SinkiSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_TagSu
			// 
			this.label_TagSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_TagSu.Location = new System.Drawing.Point(62, 103);
			this.label_TagSu.Name = "label_TagSu";
			this.label_TagSu.Size = new System.Drawing.Size(50, 20);
			this.label_TagSu.Text = "枚";
			this.label_TagSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// label_NyukinSu
			// 
			this.label_NyukinSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_NyukinSu.Location = new System.Drawing.Point(62, 43);
			this.label_NyukinSu.Name = "label_NyukinSu";
			this.label_NyukinSu.Size = new System.Drawing.Size(50, 20);
			this.label_NyukinSu.Text = "枚";
			this.label_NyukinSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_AzukariSu
			// 
			this.label_AzukariSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_AzukariSu.Location = new System.Drawing.Point(62, 23);
			this.label_AzukariSu.Name = "label_AzukariSu";
			this.label_AzukariSu.Size = new System.Drawing.Size(50, 20);
			this.label_AzukariSu.Text = "枚";
			this.label_AzukariSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_DenpyoSu
			// 
			this.label_DenpyoSu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_DenpyoSu.Location = new System.Drawing.Point(62, 3);
			this.label_DenpyoSu.Name = "label_DenpyoSu";
			this.label_DenpyoSu.Size = new System.Drawing.Size(50, 20);
			this.label_DenpyoSu.Text = "枚";
			this.label_DenpyoSu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Nyukin
			// 
			this.label_Nyukin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Nyukin.Location = new System.Drawing.Point(175, 143);
			this.label_Nyukin.Name = "label_Nyukin";
			this.label_Nyukin.Size = new System.Drawing.Size(60, 20);
			this.label_Nyukin.Text = "円";
			this.label_Nyukin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Misyu
			// 
			this.label_Misyu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Misyu.Location = new System.Drawing.Point(175, 123);
			this.label_Misyu.Name = "label_Misyu";
			this.label_Misyu.Size = new System.Drawing.Size(60, 20);
			this.label_Misyu.Text = "円";
			this.label_Misyu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Genkin
			// 
			this.label_Genkin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Genkin.Location = new System.Drawing.Point(175, 103);
			this.label_Genkin.Name = "label_Genkin";
			this.label_Genkin.Size = new System.Drawing.Size(60, 20);
			this.label_Genkin.Text = "円";
			this.label_Genkin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.label_TagSu);
			this.plFill.Controls.Add(this.label_WashSu);
			this.plFill.Controls.Add(this.label_SinkiSu);
			this.plFill.Controls.Add(this.label_NyukinSu);
			this.plFill.Controls.Add(this.label_AzukariSu);
			this.plFill.Controls.Add(this.label_DenpyoSu);
			this.plFill.Controls.Add(this.label_Nyukin);
			this.plFill.Controls.Add(this.label_Misyu);
			this.plFill.Controls.Add(this.label_Genkin);
			this.plFill.Controls.Add(this.label_Gokei);
			this.plFill.Controls.Add(this.label_Waribiki);
			this.plFill.Controls.Add(this.label_Shohizei);
			this.plFill.Controls.Add(this.label_Nebiki);
			this.plFill.Controls.Add(this.label_Uriage);
			this.plFill.Controls.Add(this.label_Nyukin0);
			this.plFill.Controls.Add(this.label_Misyu0);
			this.plFill.Controls.Add(this.label_Genkin0);
			this.plFill.Controls.Add(this.label_Gokei0);
			this.plFill.Controls.Add(this.label_Waribiki0);
			this.plFill.Controls.Add(this.label_Shohizei0);
			this.plFill.Controls.Add(this.label_Nebiki0);
			this.plFill.Controls.Add(this.label_Uriage0);
			this.plFill.Controls.Add(this.label_TagSu0);
			this.plFill.Controls.Add(this.label_WashSu0);
			this.plFill.Controls.Add(this.label_SinkiSu0);
			this.plFill.Controls.Add(this.label_NyukinSu0);
			this.plFill.Controls.Add(this.label_AzukariSu0);
			this.plFill.Controls.Add(this.label_DenpyoSu0);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
			// 
			// label_Gokei
			// 
			this.label_Gokei.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_Gokei.Location = new System.Drawing.Point(175, 83);
			this.label_Gokei.Name = "label_Gokei";
			this.label_Gokei.Size = new System.Drawing.Size(60, 20);
			this.label_Gokei.Text = "円";
			this.label_Gokei.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// plTop
			// 
			this.plTop.Controls.Add(this.label_Date);
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// 
			// label_Date
			// 
			this.label_Date.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Date.Location = new System.Drawing.Point(12, 10);
			this.label_Date.Name = "label_Date";
			this.label_Date.Size = new System.Drawing.Size(130, 17);
			this.label_Date.Text = "label1";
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
			// frmNippo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmNippo";
			this.Text = "日計表";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmNippo_Closing);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.plTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
