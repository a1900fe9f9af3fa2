/*
 * Holds one client master record as public string fields, with SBAN as a string array. Nothing
 * here parses, checks or sizes any field, so every value stays text until a caller converts it.
 */
using System;

namespace com
{
	/// <summary>
	/// 取引先マスタファイル
	/// </summary>
	public class Client
	{
		public String KBAN;
		public String NAME;
		public String KANA;
		public String BIRTH;
		public String TEL;
		public String YUBIN;
		public String JUSYO1;
		public String JUSYO2;
		public String KAIIN;
		public String KIGEN;
		public String SINKI;
		public String LAST;
		public String SIME;
		public String TORIHIKI;
		public String ZEIKEISAN;				//消費税計算法
		public String R_POINT;
		public String R_URIAGE;
		public String S_ZENKAI;
		public String S_URIAGE;
		public String S_NYUKIN;
		public String U_ZENKAI;
		public String U_URIAGE;
		public String U_NYUKIN;
		public String HFLG;
		public String[] SBAN;
	}
}
