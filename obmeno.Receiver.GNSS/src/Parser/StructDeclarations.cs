/*
 * Plain value types that each hold one parsed NMEA sentence. CL_GNSS_Parser fills them field by
 * field and puts NaN, 0, -1 or empty text where a field cannot be read.
 */
using System;
using System.Collections.Generic;

namespace obmeno.Receiver.GNSS.Parser
{
    public struct GGA_Data
    {
        public DateTime Dt;
        /// <summary>
        /// Latitude is kept as raw ddmm.mmmm. Latitude_Decimal holds signed degrees: 3442.0984 with
        /// S gives -(34 + 0.420984·5/3) = -34.70164.
        /// </summary>
        public double Latitude;
        public double Longitude;
        public e_GPPPM_POSITION_TYPE PositionType;
        public int SatelliteCount;
        public double HDOP;
        public double correctionAge;
        public double Altitude;
        public double GeoidalSeparation;
        public string BaseStationId;
        public double Latitude_Decimal;
        public double Longitude_Decimal;
    }

    public struct GMP_Data
    {
        public DateTime Dt;
        public string MapProjId;
        public string MapZone;
        public double Hochwert;
        public double Rechtswert;
        public string ModeIndicator;
        public int NrOfSatellites;
        public double HDOP;
        public double Altitude;
        public double GeoidalSeparation;
        public double AgeOfDifferentialData;
        public string DiffRefStationId_And_Checksum;
    }

    public struct GSA_Data
    {
        public char OutputMode;
        public int PositionIndicator;
        /// <summary>
        /// Twelve slots, one per channel field of the GSA sentence, holding -1 where the field is
        /// empty or unreadable.
        /// </summary>
        public int[] Satellites;
        public double PDOP;
    }

    public struct GST_Data
    {
        public DateTime UTC_Time;
        public double RMS_Value;
        public double sdev_majAxis;
        public double sdev_minAxis;
        public double orient_major;
        public double sdev_latitude;
        public double sdev_longitude;
        public double sdev_altitude;
        public double sdev_horizontal;
        public double sdev_vertical;
    }




    public struct GSV_Data
    {
        public int TotalNrInCycle;
        public int MessageNumber;
        public int NrSatInView;
        /// <summary>
        /// This list is empty while the last GGA reported zero satellites. Otherwise it holds the
        /// new entries plus entries kept from the previous GSV.
        /// </summary>
        public List<SatInfo> SatList;
    }

    public struct SatInfo
    {
        public eSatelliteTyp SatelliteType;  //  unknown, GPS, Glonass, Beidou, Galileo
        public int SvPrnNumber;  //  (1-32)
        public double Elevation;  //  (0-90)
        public double Azimuth; // 000 to 359 Degress
        public int Db; // 00-99dB, null if not tracking
        /// <summary>
        /// Local time the entry was parsed. A merge keeps an entry only if it is at most 10 s old
        /// and its PRN is not among the new entries.
        /// </summary>
        public DateTime LastUpdate;
    }

}
