/*
 * Declares the shared enums for receiver configuration: correction source, radio protocol,
 * modulation, output rate, position mode, manufacturer, receiver type, sensitivity, and the
 * internal action and command kinds. Several enums carry alias names with the same numeric value,
 * so comparisons cannot tell aliases apart and converting a value to text yields only one of its
 * names.
 */
using System;


namespace obmeno.Receiver.Konfig
{
    #region"Receiver"

    public enum eKorrekturdaten
    {
        NichtAbgerufen = 0, 
        
        Unknown = 1,
        SIM = 2,
        Verbindung = 3,
        Funkmodem = 4, //Bei Septentrio Modem bzw. bei Spectra Port Setup RS485 oder ANALOG OUT

        // Namen der Empfänger-Controls (012) für dieselben Quellen
        Undefined = NichtAbgerufen,
        Undef = NichtAbgerufen,
        Empfaenger = Unknown,
        Sim = SIM,
        Display = Verbindung,
        FreieQuelle = Verbindung,
        Modem = Funkmodem
    }


    public enum eRadioProtocol
    {
        Spectra_transparent = 0,
        Spectra_TrimTalk_450S = 1,
        Spectra_not_used = 2,   // Dieses Protokoll ist nicht verwendet.
        Spectra_SATEL = 3,
        Spectra_TrimMarkII_IIe = 4,
        Spectra_TT450S_HW = 5,
        Spectra_TRIMMARK3 = 6,
        Spectra_Transparent_FST = 7,
        Spectra_U_Link = 8,

        /// <summary>
        /// Protocol values are grouped in numbered blocks per vendor, with gaps at 9, 16 to 19 and
        /// 26 to 98, so the numeric range shows the vendor family.
        /// </summary>
        Altus_SATELLINE_3AS = 10,
        Altus_PacCrest_4FSK = 11,
        Altus_PacCrest_GMSK = 12,
        Altus_Trimtalk450s_P = 13,
        Altus_Trimtalk450s_T = 14,
        Altus_PacCrest__GMSK = 15,

        Septentio_PacCrest_GMSK = 20,
        Septentio_PacCrest_4FSK = 21,
        Septentio_PacCrest_FST = 22,
        Septentio_SATEL = 23,
        Septentio_TRIMTALK450S_P = 24,
        Septentio_TRIMTALK450S_T = 25,

        /// <summary>
        /// None is 99, outside every vendor block, not 0 as in the other enums; 0 here is
        /// Spectra_transparent.
        /// </summary>
        None = 99
    }

    /// <summary>
    /// ein Enum für Demodulator
    /// </summary>
    public enum eModulation
    {
        None = 0,
        _4FSK = 1,
        GMSK = 2,
    }

    public enum eReceiverOutputRate
    {
        /// <summary>
        /// Each value equals its rate in hertz, so casting to int gives the rate directly, e.g.
        /// Hz_05 is 5.
        /// </summary>
        Hz_01 = 1,
        Hz_02 = 2,
        Hz_05 = 5,
        Hz_10 = 10,
    }

    enum eAktion
    {
        None = 0,
        Reconnect = 1,
        StopSplash = 2,
        StartSplash = 3,

    }

    public enum ePositionMode
    {
        Unkown = 0,
        Rover = 1,
        Basis = 2,
        // Startwerte der Empfänger-Controls (012)
        Direction = Unkown,
        typ_binary = Unkown
    }

    /// <summary>
    /// Only Spectra and Septentrio are dispatched in CL_Receiver_Verarbeitung; Unkown, Leica and
    /// Trimble fall to its fallback branches.
    /// </summary>
    public enum eReceiverHersteller
    {
        Unkown = 0,
        Spectra = 1,
        Septentrio = 2,
        Leica = 3,
        Trimble = 4,
    }

    public enum eReceiverType
    {
        Unkown = 0,
        SP_80 = 1,
        SP_60 = 2,
        PM_800 = 3,
        OBMENO_Basis_V1 = 4,
        OBMENO_Basis_V2 = 5,
        APS_3L = 6,
        MiraQLX_3G = 7,
        OBMENO_ReceiverBox_V1 = 8, // Antennen Anschluss M-10 ...
        OBMENO_ReceiverBox_V2 = 9,
        Rover_GR25 = 10,
        Rover_GS18T = 11,
        Rover_GS15 = 12,
        Rover_GS14 = 13,
        // Namen der Empfänger-Controls (012) für "unbekannt"
        Undefined = Unkown,
        Undef = Unkown
    }
    
    public enum eSensitivity
	{
        OFF = 0,
        LOW = 1,
        MED = 2,
        HIG = 3
    };

	/// <summary>
	/// Kind stored in ToSendBefehl.EBefehl; None, being 0, is what a new struct holds by default.
	/// </summary>
	enum eBefehl
	{
		None = 0,
		Protokoll = 1,
        Funkkanal = 2,
        Funkkanalliste = 3
	}
	
#endregion
}
