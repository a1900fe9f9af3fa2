/*
 * Shared static helpers: the current date as text, copying a string's UTF-8 bytes into a buffer at
 * an offset with a byte limit, decoding bytes from a buffer's start, and shortening a name to
 * half-width katakana and ASCII by table lookup.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace com
{
	/// <summary>
	/// クリーニング外交用共通処理集
	/// </summary>
	public class MyLib
	{
		public static int ClientLen = 323;
		public static int BunruiLen = 426;
		public static int WashLen = 77;
		public static int HeadLen = 86;
		public static int DtalLen = 77;
		public static int SinkiLen = 323;
		public static int GaraLen = 17;
		public static int IroLen = 17;

		/// <summary>
		/// zenhan_table_w and zenhan_table_n are matched by index: the full-width character at
		/// position i becomes the half-width one at position i, e.g. カ at index 5 becomes ｶ.
		/// </summary>
		static private String zenhan_table_w = "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホ" +
											   "マミムメモヤユヨラリルレロワヲン゛゜ァィゥェォャュョッ" +
											   "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ" +
											   "ａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ" +
											   "０１２３４５６７８９！＃＄％＆’（）＋－＝＠［］＾＿‘｛｝～。「」『』、・ー";
		static private String zenhan_table_n = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝﾞﾟｧｨｩｪｫｬｭｮｯ" +
											   "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
											   "abcdefghijklmnopqrstuvwxyz" +
											   "0123456789!#$%&'()+-=@[]^_`{}~｡｢｣｢｣､･-";
		/// <summary>
		/// Each voiced kana maps by index to its unvoiced base; MakeShort writes the base followed
		/// by a separate voicing mark.
		/// </summary>
		static private String dakuon_table_w = "ガギグゲゴザジズゼゾダヂヅデドバビブベボ";
		static private String dakuon_table_n = "カキクケコサシスセソタチツテトハヒフヘホ";
		static private String handaku_table_w = "パピプペポ";
		static private String handaku_table_n = "ハヒフヘホ";

		//今日の日付
		static public String TodayGet()
		{
			// Eight digits in year, month, day order, taken from the local clock.
			return DateTime.Now.ToString("yyyyMMdd");
		}
		
		//指定文字列をUTF8でバイト型配列にコピーする
		static public void StrToBytes(Byte[] bytes, Int32 pos, String str, Int32 max)
		{
			int len;
			// The limit counts bytes, not characters, so a cut can fall inside a multi-byte
			// character; e.g. "ABC" with max 2 copies only "AB". Bytes past the copied length are
			// left unchanged, and pos plus the length must fit in the buffer.
			if(Encoding.UTF8.GetBytes(str).Length > max){
				len = max;
			}else{
				len = Encoding.UTF8.GetBytes(str).Length;
			}
			for(int i = 0; i < len; i++){
				bytes[pos + i] = Encoding.UTF8.GetBytes(str)[i];
			}
		}


		//対象のバイト型配列を文字列に変換する
		//戻り値　string	文字列
		static public String ConvertBytesToStr(Byte[] bytes, Int32 byteSize)
		{
			// The first byteSize bytes are decoded as UTF-8, the encoding StrToBytes writes.
			return Encoding.UTF8.GetString(bytes, 0, byteSize);
		}

		//半角の略称を作る(注文時用)
		static public String  MakeShort(String name)
		{
			// Voiced kana are split first because the half-width table has no voiced forms: ガ
			// becomes カ゛ here, then the last loop turns it into ｶﾞ.
			for (int i = 0; i < dakuon_table_n.Length; i++){
				name = name.Replace(dakuon_table_w[i].ToString(), dakuon_table_n[i] + "゛");
			}
			for (int i = 0; i < handaku_table_n.Length; i++){
				name = name.Replace(handaku_table_w[i].ToString(), handaku_table_n[i] + "゜");
			}
			// The loop runs over the length of the half-width table, so only that many leading
			// entries of the full-width table are mapped.
			for (int i = 0; i < zenhan_table_n.Length; i++){
				name = name.Replace(zenhan_table_w[i], zenhan_table_n[i]);
			}

			// Only the ASCII space is removed; a full-width space is not in the tables and is
			// kept.
			name = name.Replace(" ", "");

			return name;
		}
	}
}
