namespace obmeno.Receiver.GNSS.Parser {
	/// <summary>
	/// Position modi (FUG 1.0 RefGuide 2009-04 p.38)<br/>
	/// Bit 0-2 "Position Type"
	/// </summary>
	public enum e_GPPPM_POSITION_TYPE {
		/// <summary>
		/// no Position available
		/// </summary>
		No_Position = 0,
		/// <summary>
		/// Autonomous position solution
		/// </summary>
		Autonomous_Position = 1,
		/// <summary>
		/// Differential GPS position calculated with a local reference.
		/// </summary>
		DGPS = 2,
		/// <summary>
		/// not used
		/// </summary>
		Not_used = 3,
		/// <summary>
		/// Fixed carrier phase solution. (FixedAmbiguity)
		/// </summary>
		RTK_Fixed = 4,
		/// <summary>
		/// Float carrier phase solution
		/// </summary>
		RTK_Float = 5,
		/// <summary>
		/// Estimated position
		/// </summary>
		Estimated = 6,
		/// <summary>
		/// Manually set position
		/// </summary>
		Manual = 7,
		/// <summary>
		/// Simulated position
		/// </summary>
		Simulation = 8,
		// names used by the receiver controls (012) for the same position types
		Invalid = No_Position,
		Stand_Alone = Autonomous_Position,
		SBAS = DGPS,
		Error = Not_used,
		Integer = RTK_Fixed,
		Float = RTK_Float,
		FreeInertial = Estimated,
		ManualInputMode = Manual
	};
}
