namespace StandMei {
	/// <summary>
	/// StandMei のサマリ説明です。
	/// </summary>
	public class StandMei {
		/// <summary>
		/// Class has no members, so construction does nothing.
		/// </summary>
		public StandMei() {
		}
	}

}
