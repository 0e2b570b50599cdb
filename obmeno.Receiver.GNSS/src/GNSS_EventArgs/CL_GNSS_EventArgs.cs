/*
 * Wraps parsed sentence structs, a timeout code and raw GGA text as EventArgs so that CL_GNSS can
 * raise them through EventHandler<T>. Each class takes its value once in the constructor and
 * exposes it read-only, as Response or, for GNSS_Ex, as Message. The parser structs are copied in,
 * but a GSV SatList or a GSA Satellites array is still the same object the parser built.
 */
using System;
using obmeno.Receiver.GNSS.Parser;

namespace obmeno.Receiver.GNSS.GNSS_EventArgs
{
    /// <summary>
    /// Raised for a GGA sentence that is not older than the previous one, including nullGGA after a
    /// parse failure.
    /// </summary>
    public class GGA_Data : System.EventArgs
    {
		#region Class global variables
		private Parser.GGA_Data _GGA;
		#endregion

		#region Constructor
		public GGA_Data(Parser.GGA_Data GGA)
		{
			this._GGA = GGA;
		}
		#endregion

		#region properties
		public Parser.GGA_Data Response
		{
            get { return _GGA; }
		}
		#endregion



	}
    public class GST_Data : System.EventArgs
    {
		#region Class global variables
		private Parser.GST_Data _GST;
		#endregion

		#region Constructor
		public GST_Data(Parser.GST_Data GST)
		{
			this._GST = GST;
		}
		#endregion

		#region properties
		public Parser.GST_Data Response
		{
            get { return _GST; }
		}
		#endregion



	}
    public class GSV_Data : System.EventArgs
    {
		#region Class global variables
		private Parser.GSV_Data _GSV;
		#endregion

		#region Constructor
		public GSV_Data(Parser.GSV_Data GSV)
		{
			this._GSV = GSV;
		}
		#endregion

		#region properties
		public Parser.GSV_Data Response
		{
            get { return _GSV; }
		}
		#endregion



	}
    public class GSA_Data : System.EventArgs
    {
		#region Class global variables
		private Parser.GSA_Data _GSA;
		#endregion

		#region Constructor
		public GSA_Data(Parser.GSA_Data GSA)
		{
			this._GSA = GSA;
		}
		#endregion

		#region properties
		public Parser.GSA_Data Response
		{
            get { return _GSA; }
		}
		#endregion



	}
    /// <summary>
    /// Raised for every GMP sentence; CL_GNSS keeps no property that exposes this value.
    /// </summary>
    public class GMP_Data : System.EventArgs
    {
        #region Class global variables
        private Parser.GMP_Data _GMP;
        #endregion

        #region Constructor
        public GMP_Data(Parser.GMP_Data GMP)
        {
            this._GMP = GMP;
        }
        #endregion

        #region properties
        public Parser.GMP_Data Response
        {
            get { return _GMP; }
        }
        #endregion



    }

    /// <summary>
    /// Names the sentence type whose watchdog expired, raised once per outage.
    /// </summary>
    public class GNSS_Ex : System.EventArgs
    {
        #region Class global variables
        private eGNSS_EX _EX;
        #endregion

        #region Constructor
        public GNSS_Ex(eGNSS_EX EX)
        {
            this._EX = EX;
        }
        #endregion

        #region properties
        public eGNSS_EX Message
        {
            get { return _EX;}
        }
        #endregion
    }
    /// <summary>
    /// Raw GGA text from its '$' up to the cut before the next sentence, raised only for
    /// whole-second fixes.
    /// </summary>
    public class GGA_String : System.EventArgs
    {
	    #region Class global variables
	    private string _GGA;
	    #endregion

	    #region Constructor
	    public GGA_String(string GGA)
	    {
		    this._GGA =GGA;
	    }
	    #endregion

	    #region properties
	    public string Response
	    {
		    get { return _GGA; }
	    }
	    #endregion



    }
}
