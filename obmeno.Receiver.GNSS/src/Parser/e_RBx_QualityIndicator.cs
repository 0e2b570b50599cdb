namespace obmeno.Receiver.GNSS.Parser {
	/// <summary>
	/// Quality indicator (GPS pocket guide Rev A 2003 p.52)
	/// </summary>
	public enum e_RBx_QualityIndicator {
		/// <summary>
		/// Values 1 and 3 have no member here, so casting them yields unnamed values.
		/// </summary>
		Invalid = 0,
		DGPS = 2,
		RTK = 4,
		FloatRTK = 5
	};
}
