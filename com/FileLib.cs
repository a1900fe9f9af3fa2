/*
 * Reads fixed-length record files from a given directory. The count methods turn a file's byte
 * length into a record count, and the Get methods seek straight to a one-based record and decode a
 * name field from it. Most record sizes are a field length from MyLib plus two bytes; the others
 * use fixed numbers. A missing file counts as zero records, and a record number of zero or any
 * exception while reading yields an empty string.
 */
using System;
using System.Text;
using System.IO;

namespace com
{
    #region ファイル行数取得

    public class FileLib
    {


        /// <summary>
        /// Divides the file size by Reclen + 2 and truncates. With Reclen 10, a 60-byte file gives
        /// 5, and a trailing partial record still gives 5. A missing file gives 0, and Path and
        /// Fname are joined with a forward slash.
        /// </summary>
        public int FileCount(string Path, string Fname, int Reclen)
        {
            FileInfo fi = new FileInfo(Path + @"/" + Fname);

            if (fi.Exists)
            {
                return ((int)(fi.Length / (Reclen + 2)));
            }
            return 0;
        }

        /// <summary>
        /// Same count as FileCount, for client.txt with MyLib.ClientLen as the field length. The
        /// methods down to IroCount differ only in file name and length constant.
        /// </summary>
        public int ClientCount( string Path)	// 取引先
        {
            FileInfo fi = new FileInfo(Path + @"/client.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.ClientLen + 2));
            }
            return 0;
        }

        public int BunruiCount(string Path)		// 分類
        {
            FileInfo fi = new FileInfo(Path + @"/bunrui.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.BunruiLen + 2));
            }
            return 0;
        }

        public int HeadCount(string Path)	    // 受注
        {
            FileInfo fi = new FileInfo(Path + @"/head.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.HeadLen + 2));
            }
            return 0;
        }

        public int DtalCount(string Path)	    // 明細
        {
            FileInfo fi = new FileInfo(Path + @"/dtal.txt");
            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.DtalLen + 2));
            }
            return 0;
        }

        public int SinkiCount(string Path)	    // 新規取引先
        {
            FileInfo fi = new FileInfo(Path + @"/sinki.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.SinkiLen + 2));
            }
            return 0;
        }

        public int GaraCount(string Path)		// 柄
        {
            FileInfo fi = new FileInfo(Path + @"/gara.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.GaraLen + 2));
            }
            return 0;
        }

        public int IroCount(string Path)		// 色
        {
            FileInfo fi = new FileInfo(Path + @"/iro.txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / (MyLib.IroLen + 2));
            }
            return 0;
        }

        /// <summary>
        /// Record count of stand{StandNo}.txt at six bytes per record, so StandNo 3 opens
        /// stand3.txt and a 60-byte file gives 10.
        /// </summary>
        public int StandCount(string Path, int StandNo)	// 定番
        {
            FileInfo fi = new FileInfo(Path + @"/stand" + StandNo + ".txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / 6);
            }
            return 0;
        }


        /// <summary>
        /// Like StandCount but for route{RouteNo}.txt, and one less than the record count. A
        /// 60-byte file gives 9 and a file under 6 bytes gives -1, while a missing file still gives
        /// 0.
        /// </summary>
        public int RouteCount(string Path, int RouteNo)	// 地区
        {
            FileInfo fi = new FileInfo(Path + @"/route" + RouteNo + ".txt");

            if (fi.Exists)
            {
                return (int)(fi.Length / 6) - 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns the trimmed text in bytes 2 to 16 of record No (one-based) of iro.txt. No 0
        /// returns an empty string without opening the file. A missing file, a negative No (Seek
        /// throws) or a record past the end (Read returns 0) also end with the empty string.
        /// </summary>
        public string IroGet(string Path, int No)
        {
            string s = "";

            if (No == 0)
            {
                return s;
            }
            try
            {
                Byte[] WkBuffer = new Byte[MyLib.IroLen + 2];
                FileStream fs = new FileStream(Path + @"/iro.txt",
                                                FileMode.Open, FileAccess.Read, FileShare.Read);

                fs.Seek((No - 1) * (MyLib.IroLen + 2), SeekOrigin.Begin);
                // Only a 15-byte window after a two-byte prefix is decoded as UTF-8, then stripped
                // of surrounding whitespace.
                if (fs.Read(WkBuffer, 0, MyLib.IroLen + 2) != 0)
                {
                    //漢字名取り出し
                    s = (Encoding.UTF8.GetString(WkBuffer, 2, 15)).Trim();
                }
                fs.Close();
            }
            catch
            {
            }

            return (s);
        }

        /// <summary>
        /// Same lookup as IroGet, against gara.txt with MyLib.GaraLen.
        /// </summary>
        public string GaraGet(string Path, int No)
        {
            string s = "";

            if (No == 0)
            {
                return s;
            }
            try
            {
                Byte[] WkBuffer = new Byte[MyLib.GaraLen + 2];
                FileStream fs = new FileStream(Path + @"/gara.txt",
                                                FileMode.Open, FileAccess.Read, FileShare.Read);

                fs.Seek((No - 1) * (MyLib.GaraLen + 2), SeekOrigin.Begin);
                if (fs.Read(WkBuffer, 0, MyLib.GaraLen + 2) != 0)
                {
                    //漢字名取り出し
                    s = (Encoding.UTF8.GetString(WkBuffer, 2, 15)).Trim();
                }
                fs.Close();
            }
            catch
            {
            }

            return (s);
        }

        /// <summary>
        /// Same lookup with a fixed 19-byte record in tankamei.txt.
        /// </summary>
        public string TankameiGet(string Path, int No)
        {
            string s = "";

            if (No == 0)
            {
                return s;
            }
            try
            {
                Byte[] WkBuffer = new Byte[19];
                FileStream fs = new FileStream(Path + @"/tankamei.txt",
                                                FileMode.Open, FileAccess.Read, FileShare.Read);

                // With 19-byte records, No 3 starts at byte 38 and the name comes from bytes 40 to
                // 54 of the file.
                fs.Seek((No - 1) * 19, SeekOrigin.Begin);
                if (fs.Read(WkBuffer, 0, 19) != 0)
                {
                    //漢字名取り出し
                    s = (Encoding.UTF8.GetString(WkBuffer, 2, 15)).Trim();
                }
                fs.Close();
            }
            catch
            {
            }
            return (s);
        }
    }
    #endregion
}
