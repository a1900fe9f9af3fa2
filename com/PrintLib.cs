/*
 * Sends a prepared print file to a serial port after the user confirms. BlueToothOut reads the
 * port number through IniLib.EnvRead from the same folder, then copies print.txt byte by byte to
 * the port device and reports success as a bool. Declining the prompt, or any I/O error, returns
 * false.
 */
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;

namespace com
{
	/// <summary>
	/// Summary description for PrintLib.
	/// </summary>
	public class PrintLib
	{
		//印刷ファイル送信
		public bool BlueToothOut(string Path)
		{
			DialogResult ret;
			ret = MessageBox.Show("プリンタの準備をしてください。\r\nよろしいですか？　　　　", "確認", 
									MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (ret == DialogResult.Yes){
				IniLib ini = new IniLib();
				ini.EnvRead(Path);
				// Only ComX is needed, so the IniLib instance is dropped right after EnvRead.
				int ComX = ini.ComX;
				ini = null;
				FileInfo fi = new FileInfo(Path + "/print.txt");
				BinaryReader br = null;		//印刷ファイル
				BinaryWriter bw = null;		//通信ポート
				byte bBuf;

				//印刷ﾌｧｲﾙを送信
				try{
					// A missing print.txt fails here and returns false like any other failure.
					long l = fi.Length;
					string yomuFile = Path + "/print.txt";
					string strCom = "com0:";
					// A ComX outside 0 to 9 leaves the "com0:" default.
					switch(ComX){
						case 0:
							 strCom = "com0:";
							 break;
						case 1:
							 strCom = "com1:";
							 break;
						case 2:
							 strCom = "com2:";
							 break;
						case 3:
							strCom = "com3:";
							break;
						case 4:
							 strCom = "com4:";
							 break;
						case 5:
							 strCom = "com5:";
							 break;
						case 6:
							 strCom = "com6:";
							 break;
						case 7:
							 strCom = "com7:";
							 break;
						case 8:
							 strCom = "com8:";
							 break;
						case 9:
							strCom = "com9:";
							break;
					}
					br = new BinaryReader(File.OpenRead(yomuFile), Encoding.ASCII);
					bw = new BinaryWriter(File.OpenWrite(strCom), Encoding.ASCII);
					//伝送
					for (int i = 0; i < l; i++){
						// Reads exactly the file length taken earlier, one byte at a time, writing
						// each byte to the port.
						bBuf = br.ReadByte();
						bw.Write(bBuf);
					}
					br.Close();
					// The pause comes after the last write and before the port is closed.
					Thread.Sleep(1000);  //1秒スリープ
					bw.Close();
					return true;
				}catch{
					try{
						if (br != null) br.Close();
						if (bw != null) bw.Close();
					}catch{
					}
				}
			}
			return false;
		}
	}
}
