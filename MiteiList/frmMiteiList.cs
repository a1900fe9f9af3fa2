/*
 * Lists the dtal.txt records that match one key byte, seven to a page, and writes them as a
 * printer job to print.txt. init reads the base path and staff name, runs TempMake to copy the
 * matching records into temp.txt, and counts them by fixed record length. It then loads the last
 * page. TempOpen decodes one page of temp.txt into the shared Dtal1 slots, looking up names in
 * client.txt and wash.txt, and plFill_Paint draws those slots. PrintJob2 walks the whole of
 * temp.txt using slot 0 as scratch, so the caller must reload the page afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;


namespace MiteiList
{
	/// <summary>
	/// frmMiteiList の概要の説明です。
	/// </summary>
	public class frmMiteiList : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonDw;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plFill;
		/// <summary>
		/// Holds the Graphics of the paint event in progress; it is valid only inside plFill_Paint.
		/// </summary>
		private Graphics g;
		private int windowWidth;
		private int windowHeight;
		/// <summary>
		/// Cell width and height in pixels, set by plFill_Resize as panel width / Yoko and height /
		/// Tate; a 240 x 228 panel gives 40 x 32.
		/// </summary>
		private int iWidth;
		private int iHeight;
		/// <summary>
		/// Point size used by plFill_Paint; frmMiteiList_Resize switches it between 9 and 11.
		/// </summary>
		private int iFont = 9;
		/// <summary>
		/// Yoko is the grid width in cells; Tate is the number of rows per page and also the length
		/// of Dtal1.
		/// </summary>
		private int Yoko = 6;
		private int Tate = 7;
		/// <summary>
		/// Pixel margin from a cell's left and top edges to its text.
		/// </summary>
		private int mx = 2;
		private int my = 2;
		/// <summary>
		/// One-based; page n shows records (n-1)*Tate to n*Tate-1 of temp.txt.
		/// </summary>
		private int Now_Page = 1;
		private string Path;
		private string TantoName;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Set to "Menu4" when the form closes.
		/// </summary>
		public string ProgID;
		/// <summary>
		/// Record count of temp.txt, taken once in init; the page count is its ceiling divided by
		/// Tate.
		/// </summary>
		private int Temp_Max = 0;
		/// <summary>
		/// One page of records; slot i is drawn as row i.
		/// </summary>
		private com.Dtal[] Dtal1;
		/// <summary>
		/// Starts as com.MyLib.TodayGet(), but TempMake overwrites it. PrintJob2 reads its first
		/// eight characters as year, month and day.
		/// </summary>
		private string Today;
		/// <summary>
		/// The list keeps the dtal.txt lines whose byte at KeyPos is KeyVal; Hin names them in
		/// the title, the print heading and the confirmation.
		/// </summary>
		private int KeyPos;
		private string KeyVal;
		private string Hin;

		/// <summary>
		/// Offset 58 is where TempOpen reads TKBN.
		/// </summary>
		public frmMiteiList() : this(58, "7", "未定品")
		{
		}
		/// <summary>
		/// For lists of other lines, e.g. SikyuList's KYU "1" at 62.
		/// </summary>
		protected frmMiteiList(int keyPos, string keyVal, string hin)
		{
			// These must be set before init, because TempMake reads KeyPos and KeyVal.
			KeyPos = keyPos;
			KeyVal = keyVal;
			Hin = hin;
			//
			// Windows フォーム デザイナでサポートされているので、
			//
			InitializeComponent();
			// Set after InitializeComponent, which would otherwise overwrite the title with its
			// fixed text.
			Text = Hin + "一覧表";
			init();
		}
		/// <summary>
		/// Order matters: Path and Today first, then slots, then TempMake before TempCount, since
		/// the count is read from the file TempMake writes.
		/// </summary>
		public void init()
		{
			//
			// 設定ファイルを開く
			//
			com.IniLib d = new com.IniLib();
			Path = d.GetPath();

			d.NowTantoRead(Path);
			TantoName = d.TantoName;
			d = null;
			//
			// 本日日付
			//
			Today = com.MyLib.TodayGet();
			//
			// 読取機ファイル読み込み
			//
			Dtal1 = new com.Dtal[Tate];
			for (int i=0;i<Tate;i++)
			{
				Dtal1[i] = new com.Dtal();
			}
			// If dtal.txt is missing, TempMake deletes temp.txt, so the count below is 0.
			TempMake();
			Temp_Max = TempCount();
			DtalInit();
			if (Temp_Max > 0)
			{
				// Ceiling division picks the last page, e.g. 15 records and Tate 7 give (15+6)/7 =
				// 3. With no records, Now_Page stays 1 and nothing is loaded.
				Now_Page = (Temp_Max + (Tate - 1)) / Tate;
				TempOpen(Now_Page);
			}
		}
		/// <summary>
		/// Resets every slot to zero-filled strings and empty names. TempOpen overwrites only the
		/// slots it reads and sets names only when a lookup succeeds, so without this reset a
		/// previous page's values would remain.
		/// </summary>
		public void DtalInit()
		{
			for (int i=0;i<Tate;i++)
			{
				Dtal1[i].DENNO = "0000000";		//伝票番号
				Dtal1[i].EDA = "00";			//伝票枝番
				Dtal1[i].UKEBI = "00000000";	//預り日
				Dtal1[i].UKEJI = "000000";		//預り時
				Dtal1[i].KBAN = "0000";			//顧客番号
				Dtal1[i].TAG = "0000";			//タグ番号
				Dtal1[i].SBAN = "0000";			//標準洗濯番号
				Dtal1[i].BUNRUI = "0";			//分類番号
				Dtal1[i].BUNSEKI = "00";		//分析コード
				Dtal1[i].ARAI = "0";			//洗い方コード
				Dtal1[i].ZKBN = "0";			//税区分
				Dtal1[i].IRO = "00";			//色コード
				Dtal1[i].GARA = "00";			//柄
				Dtal1[i].SURYO = "00000";		//数量
				Dtal1[i].KINGAKU = "0000000";	//金額
				Dtal1[i].SIYO = "00";			//仕様コード
				Dtal1[i].TKBN = "0";			//取引区分コード
				Dtal1[i].KIZU = "0";			//キズ
				Dtal1[i].SIMI = "0";			//シミ
				Dtal1[i].BTN = "0";				//釦
				Dtal1[i].KYU = "0";				//至急区分
				Dtal1[i].KNAME = "";			//顧客名
				Dtal1[i].SNAME = "";			//商品名
			}
		}
		public int TempCount()
		{
			System.IO.FileInfo Myfile = new System.IO.FileInfo(Path + "/temp.txt");
			int ret;
			if (Myfile.Exists)
			{
				// Each record takes DtalLen bytes plus two; a partial record at the end is dropped
				// by the integer division. A missing file gives 0.
				ret = (int)(Myfile.Length / (com.MyLib.DtalLen + 2));
			}
			else
			{
				ret = 0;
			}
			return ret;
		}
		/// <summary>
		/// Page is one-based, e.g. page 3 seeks past 2*Tate = 14 records. The client.txt and
		/// wash.txt streams stay open for the whole page.
		/// </summary>
		public void TempOpen(int Page)
		{
			int i;
			string a,b,c;
			com.FileLib f = new com.FileLib();
			System.IO.FileStream CRead = null, WRead = null, RRead = null;
			//
			// 読取機ファイルをテンポラリから読み込む
			//
			try
			{
				byte[] d = new byte[com.MyLib.ClientLen + 2];
				byte[] e = new byte[com.MyLib.WashLen + 2];
				byte[] dat = new byte[com.MyLib.DtalLen + 2];
				int Dcount;
				Dcount = 0;
				CRead = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				WRead = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				RRead = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				RRead.Seek((Page - 1) * Tate * (com.MyLib.DtalLen + 2), System.IO.SeekOrigin.Begin);

				while (RRead.Read(dat, 0, com.MyLib.DtalLen + 2) != 0)
				{
					// Fields are cut at fixed byte offsets (DENNO 0–6 through KYU 62), so these
					// fields must be single-byte characters.
					Dtal1[Dcount].DENNO = System.Text.Encoding.UTF8.GetString(dat, 0, 7);
					Dtal1[Dcount].EDA = System.Text.Encoding.UTF8.GetString(dat, 7, 2);
					Dtal1[Dcount].UKEBI = System.Text.Encoding.UTF8.GetString(dat, 9, 8);
					Dtal1[Dcount].UKEJI = System.Text.Encoding.UTF8.GetString(dat, 17, 6);
					Dtal1[Dcount].KBAN = System.Text.Encoding.UTF8.GetString(dat, 23, 4);
					Dtal1[Dcount].TAG = System.Text.Encoding.UTF8.GetString(dat, 27, 4);
					Dtal1[Dcount].SBAN = System.Text.Encoding.UTF8.GetString(dat, 31, 4);
					Dtal1[Dcount].BUNRUI = System.Text.Encoding.UTF8.GetString(dat, 35, 1);
					Dtal1[Dcount].BUNSEKI = System.Text.Encoding.UTF8.GetString(dat, 36, 2);
					Dtal1[Dcount].ARAI = System.Text.Encoding.UTF8.GetString(dat, 38, 1);
					Dtal1[Dcount].ZKBN = System.Text.Encoding.UTF8.GetString(dat, 39, 1);
					Dtal1[Dcount].IRO = System.Text.Encoding.UTF8.GetString(dat, 40, 2);
					Dtal1[Dcount].GARA = System.Text.Encoding.UTF8.GetString(dat, 42, 2);
					Dtal1[Dcount].SURYO = System.Text.Encoding.UTF8.GetString(dat, 44, 5);
					Dtal1[Dcount].KINGAKU = System.Text.Encoding.UTF8.GetString(dat, 49, 7);
					Dtal1[Dcount].SIYO = System.Text.Encoding.UTF8.GetString(dat, 56, 2);
					Dtal1[Dcount].TKBN = System.Text.Encoding.UTF8.GetString(dat, 58, 1);
					Dtal1[Dcount].KIZU = System.Text.Encoding.UTF8.GetString(dat, 59, 1);
					Dtal1[Dcount].SIMI = System.Text.Encoding.UTF8.GetString(dat, 60, 1);
					Dtal1[Dcount].BTN = System.Text.Encoding.UTF8.GetString(dat, 61, 1);
					Dtal1[Dcount].KYU = System.Text.Encoding.UTF8.GetString(dat, 62, 1);
					//
					// 顧客名
					//
					i = int.Parse(Dtal1[Dcount].KBAN);
					// KBAN is a one-based record number in client.txt, and 0 means no customer. A
					// non-numeric value makes int.Parse throw, which the catch below reports.
					if (i > 0)
					{
						CRead.Seek((i - 1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
						if (CRead.Read(d,0,com.MyLib.ClientLen + 2) != 0)
						{
							// The customer name is the 45 bytes at offset 4 of the client record,
							// kept untrimmed.
							Dtal1[Dcount].KNAME = System.Text.Encoding.UTF8.GetString(d, 4, 45);
						}
					}
					//
					// 洗濯名
					//
					i = int.Parse(Dtal1[Dcount].SBAN);
					if (i > 0)
					{
						WRead.Seek((i - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
						if (WRead.Read(e,0,com.MyLib.WashLen + 2) != 0)
						{
							// The wash item name is the 24 bytes at offset 5, trimmed.
							a = System.Text.Encoding.UTF8.GetString(e, 5, 24).Trim();
							// Colour and pattern names are appended with "・" only when they are
							// not blank, e.g. name A, colour B and a blank pattern give "A・B".
							b = f.IroGet(Path, int.Parse(Dtal1[Dcount].IRO));
							c = f.GaraGet(Path, int.Parse(Dtal1[Dcount].GARA));
							if (!b.Trim().Equals(""))
							{
								a = a + "・" + b;
							}
							if (!c.Trim().Equals(""))
							{
								a = a + "・" + c;
							}
							Dtal1[Dcount].SNAME = a;
						}
					}
					//
					// インクリメント
					//
					Dcount++;
					//
					// 1ページ表示数のブレーク
					//
					if (Dcount >= Tate)
					{
						// Stops after Tate records so the slots never overflow.
						break;
					}
				}
				CRead.Close();
				WRead.Close();
				RRead.Close();
			}
			catch (System.Exception ex)
			{
				// Slots decoded before the error keep their values; the others keep DtalInit's.
				if (CRead != null) CRead.Close();
				if (WRead != null) WRead.Close();
				if (RRead != null) RRead.Close();
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[TempOpen]");
			}
		}
		/// <summary>
		/// Rebuilds temp.txt from scratch on every call.
		/// </summary>
		public void TempMake()
		{
			//
			// テンポラリファイルを作る
			//
			System.IO.FileInfo Myfile = new System.IO.FileInfo(Path + "/dtal.txt");
			if (Myfile.Exists)
			{
				System.IO.FileStream TempWrite = null, RRead = null;
				try
				{
					byte[] dat = new byte[com.MyLib.DtalLen + 2];
					string buf;
					// FileMode.Create truncates an existing temp.txt.
					TempWrite = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
					RRead = new System.IO.FileStream(Path + "/dtal.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
					RRead.Seek(0, System.IO.SeekOrigin.Begin);
					while (RRead.Read(dat, 0, com.MyLib.DtalLen + 2) !=0)
					{
						// Offset 17 is the six-byte UKEJI field.
						buf = System.Text.Encoding.UTF8.GetString(dat, 17, 6);
						// A record is kept only when its time field is not "******" and its byte
						// at KeyPos is KeyVal (trade code "7" for 未定品).
						if (!buf.Equals("******"))
						{
							buf = System.Text.Encoding.UTF8.GetString(dat, KeyPos, 1);
							if (buf.Equals(KeyVal))
							{
								TempWrite.Write(dat, 0, com.MyLib.DtalLen + 2);
							}
						}
						// Runs for every record, kept or not, so Today ends as the date field of
						// the last dtal.txt record. If dtal.txt is empty, Today keeps the TodayGet
						// value.
						Today = System.Text.Encoding.UTF8.GetString(dat, 9, 8);
					}
					TempWrite.Close();
					RRead.Close();
				}
				catch (System.Exception ex)
				{
					// temp.txt may be left with only the records copied before the error, and
					// TempCount counts just those.
					if (TempWrite != null) TempWrite.Close();
					if (RRead != null) RRead.Close();
					System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[TempMake]");
				}
			}
			else
			{
				// With no dtal.txt, temp.txt is removed so the list is empty.
				Myfile = new System.IO.FileInfo(Path + "/temp.txt");
				Myfile.Delete();
			}
		}
		#region プリント実行、ロジック担当
		/// <summary>
		/// Writes print.txt; false when it could not be written.
		/// </summary>
		public bool PrintJob2()
		{
			//
			// 読取機プリント
			//
			int len;
			string buf;
			int ko, dent;
			// No DENNO parses below 0, so the first record always starts a header line.
			int sakiden = -1; // 前レコード伝票番号
			int su = 0;
			string IroName, GaraName;
			com.FileLib f = new com.FileLib();
			com.EscP p = new com.EscP();
			p.Path = Path;
			System.IO.FileStream CRead = null;
			System.IO.FileStream WRead = null;
			System.IO.FileStream RRead = null;
			System.IO.BinaryWriter p2 = null;
			try
			{
				byte[] d = new byte[com.MyLib.ClientLen + 2];
				byte[] e = new byte[com.MyLib.WashLen + 2];
				byte[] dat = new byte[com.MyLib.DtalLen + 2];
				//
				// ファイルを開く
				//
				CRead = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				WRead = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				RRead = new System.IO.FileStream(Path + "/temp.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

				//====
				System.Text.StringBuilder sb = new System.Text.StringBuilder(72);
				// print.txt is overwritten. The heading is written through com.EscP, and its text
				// is converted by UTF8ToSJIS.
				p2 = new System.IO.BinaryWriter(System.IO.File.Create(Path + "/print.txt"), System.Text.Encoding.ASCII);
				//
				// 改頁命令を無効にする
				//
				p.EscpMode(p2);
				//
				// プリンターリセット
				//
				p.EscpInitial(p2);
				//
				// 英数文字設定
				//
				p.EscpAnkPitch(p2,0);
				//
				// 漢字ピッチ設定
				//
				p.EscpKanjiPitch(p2,0, 0);
				//
				// 漢字文字モード
				//
				p.EscpKanjiMode(p2);
				// Only the title is written in the enlarged mode; the second call switches it off
				// again.
				p.Escp4TimesSet(p2,1);	//４倍角モードをＳＥＴ
				len = sb.Length;
				sb.Remove(0, len);
				sb.Append("　" + Hin + "一覧表");
				p.UTF8ToSJIS(p2,sb.ToString());
				p.Escp4TimesSet(p2,0);
				p.EscpKanjiOff(p2);
				p2.Write((byte)10);		//改行
				p.EscpFont(p2,0);		//漢字フォントに戻す
				p.EscpKanjiMode(p2);
				len = sb.Length;
				sb.Remove(0, len);
				sb.Append(Today.Substring(0,4) + "年" + Today.Substring(4,2) + "月" + Today.Substring(6,2) + "日");
				sb.Append("  担当：" + TantoName.Trim());
				p.UTF8ToSJIS(p2,sb.ToString());
				p.EscpKanjiOff(p2);
				p2.Write((byte)10);		//改行
				len = sb.Length;
				sb.Remove(0, len);
				sb.Append("--------------------------------");
				p.UTF8ToSJIS(p2,sb.ToString());
				p2.Write((byte)10);		//改行
				//====

				RRead.Seek(0, System.IO.SeekOrigin.Begin);
				// Prints every record of temp.txt, not just the page on screen.
				while (RRead.Read(dat, 0, com.MyLib.DtalLen + 2) != 0)
				{
					// Printing reuses slot 0; buttonOk_Click reloads the page afterwards.
					Dtal1[0].DENNO = System.Text.Encoding.UTF8.GetString(dat, 0, 7);
					Dtal1[0].EDA = System.Text.Encoding.UTF8.GetString(dat, 7, 2);
					Dtal1[0].UKEBI = System.Text.Encoding.UTF8.GetString(dat, 9, 8);
					Dtal1[0].UKEJI = System.Text.Encoding.UTF8.GetString(dat, 17, 6);
					Dtal1[0].KBAN = System.Text.Encoding.UTF8.GetString(dat, 23, 4);
					Dtal1[0].TAG = System.Text.Encoding.UTF8.GetString(dat, 27, 4);
					Dtal1[0].SBAN = System.Text.Encoding.UTF8.GetString(dat, 31, 4);
					Dtal1[0].BUNRUI = System.Text.Encoding.UTF8.GetString(dat, 35, 1);
					Dtal1[0].BUNSEKI = System.Text.Encoding.UTF8.GetString(dat, 36, 2);
					Dtal1[0].ARAI = System.Text.Encoding.UTF8.GetString(dat, 38, 1);
					Dtal1[0].ZKBN = System.Text.Encoding.UTF8.GetString(dat, 39, 1);
					Dtal1[0].IRO = System.Text.Encoding.UTF8.GetString(dat, 40, 2);
					Dtal1[0].GARA = System.Text.Encoding.UTF8.GetString(dat, 42, 2);
					Dtal1[0].SURYO = System.Text.Encoding.UTF8.GetString(dat, 44, 5);
					Dtal1[0].KINGAKU = System.Text.Encoding.UTF8.GetString(dat, 49, 7);
					Dtal1[0].SIYO = System.Text.Encoding.UTF8.GetString(dat, 56, 2);
					Dtal1[0].TKBN = System.Text.Encoding.UTF8.GetString(dat, 58, 1);
					Dtal1[0].KIZU = System.Text.Encoding.UTF8.GetString(dat, 59, 1);
					Dtal1[0].SIMI = System.Text.Encoding.UTF8.GetString(dat, 60, 1);
					Dtal1[0].BTN = System.Text.Encoding.UTF8.GetString(dat, 61, 1);
					Dtal1[0].KYU = System.Text.Encoding.UTF8.GetString(dat, 62, 1);
					// A record with no customer or item prints no name of the record before.
					Dtal1[0].KNAME = "";
					Dtal1[0].SNAME = "";
					//
					// 顧客名
					//
					ko = int.Parse(Dtal1[0].KBAN);
					// As in TempOpen, 0 means no record to look up.
					if (ko > 0)
					{
						CRead.Seek((ko - 1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
						if (CRead.Read(d, 0, com.MyLib.ClientLen + 2) != 0)
						{
							Dtal1[0].KNAME = System.Text.Encoding.UTF8.GetString(d, 4, 45);
						}
					}
					//
					// 洗濯名
					//
					ko = int.Parse(Dtal1[0].SBAN);
					if (ko > 0)
					{
						WRead.Seek((ko - 1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
						if (WRead.Read(e, 0, com.MyLib.WashLen + 2) != 0)
						{
							buf = System.Text.Encoding.UTF8.GetString(e, 5, 24).Trim();
							IroName = f.IroGet(Path, int.Parse(Dtal1[0].IRO));
							GaraName = f.GaraGet(Path, int.Parse(Dtal1[0].GARA));
							if (!IroName.Trim().Equals(""))
							{
								buf = buf + "・" + IroName;
							}
							if (!GaraName.Trim().Equals(""))
							{
								buf = buf + "・" + GaraName;
							}
							Dtal1[0].SNAME = buf;
						}
					}
					//====プリンターに送信
					//
					// 受付番号が変わるときだけ
					//
					if (sakiden != int.Parse(Dtal1[0].DENNO.Trim()))
					{
						// This header (customer name, tab, "No." number) is written only when
						// DENNO differs from the previous record's. Records sharing a number
						// therefore group under one header only if they are adjacent. The bytes 21
						// and 0 are the position's low and high bytes.
						p.EscpHoriPos(p2);
						p2.Write((byte)21);
						p2.Write((byte)0);		//横位置の上位バイト
						len = sb.Length;
						sb.Remove(0, len);
						sb.Append(Dtal1[0].KNAME.Trim());
						p.EscpKanjiMode(p2);
						p.UTF8ToSJIS(p2,sb.ToString());
						p.EscpKanjiOff(p2);
						len = sb.Length;
						sb.Remove(0, len);
						dent = int.Parse(Dtal1[0].DENNO.Trim());
						// With DENNO 0, two spaces are written in place of the number.
						if (dent != 0)
						{
							sb.Append("  No." + dent.ToString("#######"));
						}
						else
						{
							sb.Append("  ");
						}
						p2.Write((byte)9);		//TAB
						p.UTF8ToSJIS(p2,sb.ToString());
						p2.Write((byte)10);		//改行
						sakiden = dent;
					}
					//
					// 位置設定
					//
					p.EscpHoriPos(p2);
					p2.Write((byte)21);
					p2.Write((byte)0);		//横位置の上位バイト
					len = sb.Length;
					sb.Remove(0, len);
					// A tag prints only for BUNRUI "1" with a nonzero TAG, as first digit, hyphen,
					// then the last three, e.g. "1234" gives "1-234". Otherwise six spaces keep
					// the column.
					if (Dtal1[0].BUNRUI.Equals("1"))
					{
						buf = Dtal1[0].TAG;
						if (int.Parse(buf) != 0)
						{
							sb.Append(buf.Substring(0, 1) + "-" + buf.Substring(1, 3));
						}
						else
						{
							sb.Append("      ");
						}
					}
					else
					{
						sb.Append("      ");
					}
					// Padding with seven ideographic spaces and taking seven characters makes
					// every name exactly seven wide, cut or filled.
					buf = Dtal1[0].SNAME.Trim() + "\u3000\u3000\u3000\u3000\u3000\u3000\u3000";
					sb.Append(" " + buf.Substring(0, 7));
					p.EscpKanjiMode(p2);
					p.UTF8ToSJIS(p2,sb.ToString());
					p.EscpKanjiOff(p2);
					len = sb.Length;
					sb.Remove(0, len);
					// The printed count is quantity times SIYO, e.g. 2 and 3 give 6.
					su = int.Parse(Dtal1[0].SURYO) * int.Parse(Dtal1[0].SIYO);
					if (su != 0)
					{
						len = su.ToString("######").Length;
						// Right-aligns the count in a five-character field: for 6, len is 1, "
						// 6" is cut from index 2, and four spaces then 6 remain.
						buf = ("      " + su.ToString("######")).Substring(len + 1);
						sb.Append(buf + "点");
					}
					else
					{
						// A zero count leaves eight blanks.
						sb.Append("        ");
					}
					p2.Write((byte)9);		//TAB
					p.EscpKanjiMode(p2);
					p.UTF8ToSJIS(p2,sb.ToString());
					p.EscpKanjiOff(p2);
					p2.Write((byte)10);		//改行
				}

				//====
				len = sb.Length;
				sb.Remove(0, len);
				sb.Append("--------------------------------");
				p.UTF8ToSJIS(p2,sb.ToString());
				p2.Write((byte)10);		//改行
				p2.Write((byte)10);		//改行
				p2.Write((byte)10);		//改行
				p2.Write((byte)10);		//改行
				// The footer is a rule, four line feeds and a form feed (byte 12).
				p2.Write((byte)12);		//改頁
				p2.Close();
				CRead.Close();
				WRead.Close();
				RRead.Close();
			}
			catch (System.Exception ex)
			{
				// Each close has its own try so a failing close does not skip the rest. A false
				// return tells buttonOk_Click not to send the file.
				try
				{
					if (p2 != null)
					{
						p2.Close();
					}
				}
				catch
				{
				}
				try
				{
					if (CRead != null)
					{
						CRead.Close();
					}
				}
				catch
				{
				}
				try
				{
					if (WRead != null)
					{
						WRead.Close();
					}
				}
				catch
				{
				}
				try
				{
					if (RRead != null)
					{
						RRead.Close();
					}
				}
				catch
				{
				}
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[PrintJob2]");
				return false;
			}
			p = null;
			return true;
		}
		#endregion

		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			//
			// 印刷メニューに戻る
			//
			plBottom.Enabled = false;
			// Closing raises frmMiteiList_Closing, which sets ProgID.
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			//
			// プリント
			//
			plBottom.Enabled = false;
			// Yes is the default button.
			System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show(Hin + "一覧を印刷します。\r\nよろしいですか？" + "\u3000\u3000\u3000\u3000", "確認", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			if (res == System.Windows.Forms.DialogResult.Yes)
			{
				// PrintJob2 shows its errors instead of throwing; a print that failed is not sent.
				bool ok = PrintJob2();
				// PrintJob2 uses row 0 as scratch, so the page is shown again.
				DtalInit();
				// Now_Page is unchanged, so the same page returns after printing.
				if (Temp_Max > 0) TempOpen(Now_Page);
				plFill.Refresh();
				if (ok)
				{
					com.PrintLib p = new com.PrintLib();
					p.BlueToothOut(Path);
					p = null;
				}
			}
			// The panel is re-enabled on every path, including No.
			plBottom.Enabled = true;
		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// On page 1 nothing changes.
			if (Now_Page > 1)
			{
				Now_Page--;
				//====
				DtalInit();
				TempOpen(Now_Page);
				plFill.Refresh();
				//====
			}
			plBottom.Enabled = true;
		}

		private void buttonDw_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// The limit is the ceiling page count; with no records it is 0, so the page never
			// advances.
			if (Now_Page < (Temp_Max + (Tate - 1)) / Tate)
			{
				Now_Page++;
				//====
				DtalInit();
				TempOpen(Now_Page);
				plFill.Refresh();
				//====
			}
			plBottom.Enabled = true;
		}

		/// <summary>
		/// Each record takes two half-height lines: number and customer name on top, then tag, item
		/// name, count and amount below.
		/// </summary>
		private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//============================================================
			// 一覧（未定品・至急品）の表示
			//============================================================
			g = e.Graphics;
			g.Clear(Color.White);

			Font f = new Font("Tahoma", iFont, FontStyle.Bold);
			StringFormat s = new StringFormat();
			s.Alignment = StringAlignment.Far;
			string a;
			int dent;
			int su;
			int kin;
			for (int i=0;i<Tate;i++)
			{
				// Draws only rows backed by a record, e.g. page 3 of 15 records draws row 0 alone.
				if (i + ((Now_Page - 1) * Tate) < Temp_Max)
				{
					//1
					g.FillRectangle(new SolidBrush(Color.White), 0, i * iHeight, iWidth * Yoko,iHeight);
					dent = int.Parse(Dtal1[i].DENNO.Trim());
					if (dent != 0)
					{
						g.DrawString("No." + dent.ToString("#######"), f, new SolidBrush(Color.Black), mx, my + (i * iHeight));
					}
					//2
					a = Dtal1[i].KNAME;
					g.DrawString(a, f, new SolidBrush(Color.Black), iWidth * 2, my + (i * iHeight));
					//3
					if (Dtal1[i].BUNRUI.Equals("1"))
					{
						a = Dtal1[i].TAG;
						if (int.Parse(a) != 0)
						{
							// TAG must have four characters for these substrings.
							g.DrawString(a.Substring(0, 1) + "-" + a.Substring(1, 3), f, new SolidBrush(Color.Black), mx, my + (i * iHeight) + (iHeight / 2));
						}
					}
					//4
					a = Dtal1[i].SNAME;
					g.DrawString(a, f, new SolidBrush(Color.Black), iWidth, my + (i * iHeight) + (iHeight / 2));
					//5
					su = (int.Parse(Dtal1[i].SURYO) * int.Parse(Dtal1[i].SIYO));
					if (su != 0)
					{
						// The count is right-aligned at 4.5 cells.
						g.DrawString(su.ToString("#####") + "点", f, new SolidBrush(Color.Black), iWidth * 5 - (iWidth / 2), my + (i * iHeight) + (iHeight / 2), s);
					}
					//6
					kin = int.Parse(Dtal1[i].KINGAKU);
					if (kin != 0)
					{
						// The amount is right-aligned at the right edge, with thousands
						// separators.
						g.DrawString(kin.ToString("#,###,###") + "円", f, new SolidBrush(Color.Black), iWidth * Yoko, my + (i * iHeight) + (iHeight / 2), s);
					}
					//
					// 枠
					//
					g.DrawRectangle(new Pen(Color.Black), 0, i * iHeight, iWidth * Yoko,iHeight);
				}
			}
		}

		private void plFill_Resize(object sender, System.EventArgs e)
		{
			windowWidth = plFill.Width;
			windowHeight = plFill.Height;
			// Paint uses these sizes, so any change to Yoko or Tate takes effect here.
			iWidth = windowWidth / Yoko;
			iHeight = windowHeight / Tate;
		}

		private void frmMiteiList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so the form receives the arrow keys before the buttons do.
			if (e.KeyCode == System.Windows.Forms.Keys.Left)
			{
				//前ページ
				buttonUp_Click(sender, e);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Right)
			{
				//次ページ
				buttonDw_Click(sender, e);
			}
		}

		private void frmMiteiList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ProgID = "Menu4";
		}

		private void frmMiteiList_Resize(object sender, System.EventArgs e)
		{
			// Integer division: a height of 400 or more gives 11, and 399 gives 9. The new size is
			// used from the next paint.
			if (this.Height / 80 > 4)
			{
				iFont = 11;
			}
			else
			{
				iFont = 9;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when not null.
			if (disposing && components != null)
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
			// frmMiteiList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "frmMiteiList";
			this.Text = "未定品一覧表";
			this.Resize += new System.EventHandler(this.frmMiteiList_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMiteiList_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMiteiList_KeyDown);
			this.plBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
