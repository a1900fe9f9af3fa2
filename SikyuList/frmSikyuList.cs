using System;

namespace SikyuList
{
	/// <summary>
	/// 至急品一覧表。frmMiteiList の画面と印刷で、削除されていない明細のうち
	/// 至急区分（dtal.txt のオフセット62の KYU）が "1" の行を表示する。閉じると ProgID は "Menu4"。
	/// </summary>
	public class frmSikyuList : MiteiList.frmMiteiList
	{
		public frmSikyuList() : base(62, "1", "至急品")
		{
		}
	}
}
