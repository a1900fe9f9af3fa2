using System.IO;
using System.Text;

namespace com
{
	/// <summary>
	/// ESC/P（日本語）プリンタ制御コード。印刷ファイル（print.txt）の BinaryWriter に書き込む。
	/// </summary>
	public class EscP
	{
		public string Path;

		const byte ESC = 0x1B;
		const byte FS = 0x1C;

		//ESC/Pモード（ESC O：ミシン目スキップ解除、改頁で用紙を送らない）
		public void EscpMode(BinaryWriter w)
		{
			w.Write(new byte[] { ESC, (byte)'O' });
		}

		//プリンタ初期化（ESC @）
		public void EscpInitial(BinaryWriter w)
		{
			w.Write(new byte[] { ESC, (byte)'@' });
		}

		//ANK文字間スペース（ESC SP n）
		public void EscpAnkPitch(BinaryWriter w, int n)
		{
			w.Write(new byte[] { ESC, 0x20, (byte)n });
		}

		//漢字の左右スペース（FS S n1 n2）
		public void EscpKanjiPitch(BinaryWriter w, int left, int right)
		{
			w.Write(new byte[] { FS, (byte)'S', (byte)left, (byte)right });
		}

		//漢字モード指定（FS &）
		public void EscpKanjiMode(BinaryWriter w)
		{
			w.Write(new byte[] { FS, (byte)'&' });
		}

		//漢字モード解除（FS .）
		public void EscpKanjiOff(BinaryWriter w)
		{
			w.Write(new byte[] { FS, (byte)'.' });
		}

		//漢字４倍角（FS W n：1=設定、0=解除）
		public void Escp4TimesSet(BinaryWriter w, int on)
		{
			w.Write(new byte[] { FS, (byte)'W', (byte)on });
		}

		//倍幅（ESC W n：1=設定、0=解除）
		public void EscpWide(BinaryWriter w, int on)
		{
			w.Write(new byte[] { ESC, (byte)'W', (byte)on });
		}

		//漢字書体（FS k n：0=明朝、1=ゴシック）
		public void EscpFont(BinaryWriter w, int n)
		{
			w.Write(new byte[] { FS, (byte)'k', (byte)n });
		}

		//絶対位置指定（ESC $）。続く nL nH は呼出し側が書く
		public void EscpHoriPos(BinaryWriter w)
		{
			w.Write(new byte[] { ESC, (byte)'$' });
		}

		//文字列をシフトJISで出力（改行なし）
		public void UTF8ToSJIS(BinaryWriter w, string text)
		{
			w.Write(Encoding.GetEncoding(932).GetBytes(text));
		}
	}
}
