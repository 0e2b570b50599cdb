namespace obmeno.Receiver.GNSS.Parser {
	/// <summary>
	/// Mode indicator as defined by Trimble (GPS pocket guide Rev A 2003 / page 48)
	/// </summary>
	public enum e_HRP_ModeIndicator {
		/// <summary>
		/// No attitude solution is available.
		/// </summary>
		No_Attitude_Available = 0,
		/// <summary>
		/// Heading and pitch are float.
		/// </summary>
		H_P_float = 1,
		/// <summary>
		/// Heading and pitch are fixed.
		/// </summary>
		H_P_fixed = 2,
		/// <summary>
		/// Heading, pitch and roll are float.
		/// </summary>
		H_P_R_float = 3,
		/// <summary>
		/// Heading, pitch and roll are fixed.
		/// </summary>
		H_P_R_fixed = 4
	};
}
