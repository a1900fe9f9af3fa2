namespace StandSel
{
	/// <summary>
	/// << クラスライブラリ >>
	/// クラス名：StandSel （定番選択）
	/// </summary>
	public class StandSel
	{
		/// <summary>
		/// Holds no state; the selection screen and its file handling are in frmStandSel.
		/// </summary>
		public StandSel()
		{
		}
	}
}
