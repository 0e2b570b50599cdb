using System;
using System.Collections.Generic;
using System.Timers;
using obmeno.Util;
using System.Globalization;

namespace obmeno.Receiver.GNSS.Parser
{
    /// <summary>
    /// Parses single sentences into structs. Each field that fails to parse gets a fallback such as
    /// NaN, -1 or 0, so one bad field does not lose the whole sentence.
    /// </summary>
    public class CL_GNSS_Parser
    {
        #region Identifiers
        public  const string GPS_GGA_Identifier = "$GPGGA";
        public  const string GPS_GST_Identifier = "$GPGST";
        public const string GPS_GSV_Identifier = "$GPGSV";
        public const string GPS_GSA_Identifier = "$GPGSA";
        public const string GPS_GMP_Identifier = "$GPGMP";
        public const string GLONASS_GGA_Identifier = "$GLGGA";
        public const string GLONASS_GST_Identifier = "$GLGST";
        public const string GLONASS_GSV_Identifier = "$GLGSV";
        public const string GLONASS_GSA_Identifier = "$GLGSA";
        public const string GLOMASS_GMP_Identifier = "$GLGMP";

        public const string Combine_GGA_Identifier = "$GNGGA";
        public const string Combine_GST_Identifier = "$GNGST";
        public const string Combine_GSV_Identifier = "$GNGSV";
        public const string Combine_GSA_Identifier = "$GNGSA";
        public const string Combine_GMP_Identifier = "$GNGMP";
        
        #endregion
        #region static methods
        /// <summary>
        /// Returns a default GGA_Data when the sentence is older than the last one, nullGGA when
        /// parsing fails, and otherwise the parsed data. It stops the timer during parsing and
        /// starts it again only on success.
        /// </summary>
        public static GGA_Data ParseGGA(string str, Timer Timer)
        {
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
            //parse message
            string[] sItems = str.Split(',');
            DateTime dt;
            try
            {
                // Format Time, Item [1], not necessarily used in other Location formats. Handle with caution.
                dt = DateTime.ParseExact(sItems[1], new[] { "HHmmss.ff", "HHmmss.fff" }, cultInfo, DateTimeStyles.None);
            }
            catch (Exception)
            {
                // When the time cannot be read it falls back to DateTime's minimum value, which is
                // below any stored time. So it is treated as older than the last one, unless no GGA
                // has been parsed yet.
                dt = new DateTime();
            }
            // Only the time of day is read, on today's date. A time more than half a day behind the
            // stored one is the next day's (after midnight UTC), so it is not taken as older.
            if (LastGGA.Dt - dt > TimeSpan.FromHours(12)) dt = dt.AddDays(1);
            if (dt < LastGGA.Dt) 
            {
                return new GGA_Data();
            }
            else
            {
                // The timer is stopped while parsing. If parsing throws, it stays stopped and the
                // timeout event never follows.
                Timer.Stop();
                try
                {
                GGA_Data resp = new GGA_Data();
                    



                    
                    #region take time
                    try
                    {
                        resp.Dt = DateTime.ParseExact(sItems[1], "HHmmss.ff", cultInfo);
                    }
                    catch (Exception)
                    {
                        // This is the retry for times with three decimals; if it also fails, the
                        // outer catch returns nullGGA.
                        resp.Dt = DateTime.ParseExact(sItems[1], "HHmmss.fff", cultInfo);//Emlid
                    }
                    
                    #endregion
                    try
                    {
                        // Message item [2], Latitude in Degree Monitor
                        resp.Latitude = Double.Parse(sItems[2], cultInfo);
                        // Example: the field 4209.03047 gives degrees 42 and then (0.0903047) ×
                        // 5/3 = 0.150508, so the result is 42.150508.
                        resp.Latitude_Decimal=  DMS_in_DMm(Double.Parse(sItems[2],cultInfo)) * (sItems[3] == "S" ? -1 : 1);
                    }
                    catch
                    {
                        resp.Latitude = double.NaN;
                        resp.Latitude_Decimal = double.NaN;
                    }
                    try
                    {
                        // Message item [4], Longitude in Degree Monitor
                        resp.Longitude = Double.Parse(sItems[4], cultInfo);
                        resp.Longitude_Decimal = DMS_in_DMm(Double.Parse(sItems[4], cultInfo)) * (sItems[5] == "W" ? -1 : 1);
                    }
                    catch
                    {
                        resp.Longitude = double.NaN;
                        resp.Longitude_Decimal = double.NaN;
                    }
                    
                    try
                    {
                        // Message item [6], GPS quality indicator (K)
                        // 0=Position not available
                        // 1=Autonomous GNSS fix
                        // 2=Differential GNSS fix
                        // 6=DR dead reckoning
                        resp.PositionType = (e_GPPPM_POSITION_TYPE)Enum.Parse(typeof(e_GPPPM_POSITION_TYPE), sItems[6]);
                    }
                    catch
                    {
                        resp.PositionType = e_GPPPM_POSITION_TYPE.No_Position;
                    }
                    try
                    {
                        // Message item [7], Satellites Used
                        resp.SatelliteCount = int.Parse(sItems[7]);
                    }
                    catch
                    {
                        resp.SatelliteCount = 0;
                    }
                    try
                    {
                        // Message item [8], HDOP. Horizontal dilution of precision
                        resp.HDOP = Double.Parse(sItems[8], cultInfo);
                    }
                    catch
                    {
                        resp.HDOP = double.NaN;
                    }
                    try
                    {
                        // Message [9], Altitude, mean sea level (geoid)
                        resp.Altitude = Double.Parse(sItems[9], cultInfo);
                    }
                    catch
                    {
                        resp.Altitude = double.NaN;
                    }
                   
                    try
                    {
                        // Message item [13], Age of correction (sec), range 3-5
                        resp.correctionAge = Double.Parse(sItems[13], cultInfo);
                    }
                    catch
                    {
                        resp.correctionAge = Double.NaN;
                    }
                    try
                    {
                        // Message item [14], Base station id., range 0000-1023
                        resp.BaseStationId = sItems[14].Substring(0, sItems[14].IndexOf('*'));

                    }
                    catch
                    {
                        resp.BaseStationId =string.Empty;
                    }
                    try
                    {
                        // Message item [11], Offset to convert altitude to the WGS84 Ellipsoid Height
                        resp.GeoidalSeparation = Double.Parse(sItems[11], cultInfo);
                    }
                    catch (Exception)
                    {
                        resp.GeoidalSeparation = 0;
                    }
                    /*
                     * $GPGGA,092656.45,3442.098400,S,13534.523000,E,1,07,2.00,57.695,M,16.150,M,,0000*60
                     * $GPGGA,<1>,<2>,<3>,<4>,<5>,<6>,<7>,<8>,<9>,M,<10>,M,<11>,<12>*CC
                     * $GPGGA,hhmmss.ss,Latitude,N,Longitude,E,FS,NoSV,HDOP,msl,m,Altref,m,DiffAge,DiffStation*cs<CR> <LF>
                     * $GPGGA,044101.00,4209.03047,N,12335.28608,W,5,31,1.0,96.21,M,-32.48,M,0.1,2509*51
                     * $GPGGA,xxxxxx.xx,nnnn.nnnnnn,N,mmmmm.mmmmmm,W,# s,HP,A,M,SA, M, sss, rrrr*CK LF
                     * #1)UTC of position fix, hh is hours;mm is minutes; ss.ss is seconds
                     * #2)Latitude, dd is degrees; mm.mmm is minutes. 4 decimal places0.0001 in addition to the normal two-digit minutes display
                     * #3)Direction: N or S (North or South)
                     * #4)Longitude, ddd is degrees, mm.mmm is minutes. 4 decimal places0.0001 in addition to the normal two-digit minutes display
                     * #5)Direction: E or W (East or West)
                     * #6)GGA Quality Indicator:
                     *    0 - No GPS/GNSS fix
                     *    1 - Non-differential GPS/GNSS fix
                     *    2 - Differential GPS/GNSS, WAAS fix or OmniSTAR HP/XP/VBS fix
                     *    3 - Not applicable
                     *    4- RTK fix
                     *    5 - RTK float
                     *    6 - Dead reckoning fix
                     * #7)Satellite number, 00 to 12+. Leading 0s inserted when necessary
                     * #8)Horizontal dilution of precision (HDOP)
                     * #9)Altitude based on local vertical datum, Altitude based on local vertical datum (MSL), continuous curve. Use GGA altitude when doing differential positioning and RTK positioning
                     * #10)M: meters (fixed field), indicates unit used for Altitude above entry.
                     * #11)Offset to convert altitude to the WGS84 Ellipsoid Height
                     * #12)Reference to M: meters (fixed field), indicates unit used for Geoidal Height entry.
                     * #13)Age of correction, range 3-5 (seconds)
                     * #14)Base station ID, range 0000-1023
                    */
                    Timer.Start();
                    Logger.writeToLogFile(resp.Dt.ToString("HHmmss.ff") + 
                        " " + resp.Altitude.ToString("F3") + " " + resp.PositionType.ToString());
                    // LastGGA is updated only on success; the time check in this method compares
                    // against it.
                    LastGGA = resp;
                    return resp;
                }
                catch (Exception e)
                {
                    string excCode = e.Message;
                    Logger.writeToLogFile("*** exception parsing GPGGA string : " + 
                        str + "excCode: " + excCode + " !! ***");
                }
                // Reached only after the exception has been logged.
                return CL_GNSS_Parser.nullGGA;
        }
            }
        /// <summary>
        /// Works like ParseGGA: it returns a default GST_Data for an older sentence and nullGST
        /// when parsing fails.
        /// </summary>
        public static GST_Data ParseGST(string str, Timer Timer)
        {
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
            //parse message
            string[] sItems = str.Split(',');
            DateTime dt;
            try
            {
                // Format Time, Item [1], not necessarily used in other Location formats. Handle with caution.
                dt = DateTime.ParseExact(sItems[1], new[] { "HHmmss.ff", "HHmmss.fff", "HHmmss.f" }, cultInfo, DateTimeStyles.None);
            }
            catch (Exception)
            {
                dt = new DateTime();
            }
            if (LastGST.UTC_Time - dt > TimeSpan.FromHours(12)) dt = dt.AddDays(1);
            if (dt < LastGST.UTC_Time)
            {
                return new GST_Data();
            }
            else
            {
                Timer.Stop();
                try
                {
                GST_Data resp = new GST_Data();




                    #region take time
                    try
                    {
                        resp.UTC_Time = DateTime.ParseExact(sItems[1], "HHmmss.ff", cultInfo);
                    }
                    catch (Exception)
                    {
                        resp.UTC_Time = DateTime.ParseExact(sItems[1], new[] { "HHmmss.fff", "HHmmss.f" }, cultInfo, DateTimeStyles.None);//Emlid
                    }
                    #endregion
                    try
                    {
                        // Message item [2],RMS Value
                        resp.RMS_Value = Double.Parse(sItems[2], cultInfo);
                    }
                    catch
                    {
                        resp.RMS_Value  = double.NaN;
                    }
                    try
                    {
                        // Message item [3],Standard Deviation (SD) of semi-major axis of error ellipse - Expressed in meters
                        resp.sdev_majAxis = Double.Parse(sItems[3], cultInfo);
                    }
                    catch
                    {
                        resp.sdev_majAxis = double.NaN;
                    }
                    try
                    {
                        // Message item [4],Standard Deviation (SD) of semi-minor axis of error ellipse - Expressed in meters
                        resp.sdev_minAxis = Double.Parse(sItems[4], cultInfo);
                    }
                    catch
                    {
                        resp.sdev_minAxis = double.NaN;
                    }
                    try
                    {
                        // Message item [5],Orientation of semi-major axis of error ellipse - Degrees from true north. 
                        resp.orient_major= Double.Parse(sItems[5], cultInfo);
                    }
                    catch
                    {
                        resp.orient_major  = double.NaN;
                    }
                    try
                    {
                        // Message item [6],Standard Deviation (SD) of latitude error. Position error standard deviation is expressed in meters and is equal to the square root of the sum of the squares of the semi-major and semi-minor axes SDs.- Expressed in meters
                        resp.sdev_latitude = Double.Parse(sItems[6], cultInfo);
                    }
                    catch
                    {
                        resp.sdev_latitude = double.NaN;
                    }
                    try
                    {
                        // Message item [7],Standard Deviation (SD) of longitude error. Position error standard deviation is expressed in meters and is equal to the square root of the sum of the squares of the semi-major and semi-minor axes SDs.- Expressed in meters
                        resp.sdev_longitude= Double.Parse(sItems[7], cultInfo);
                    }
                    catch
                    {
                        resp.sdev_longitude  = double.NaN;
                    }
                    try
                    {
                        // Message item [8],Standard Deviation (SD) of altitude error. Expressed in meters
                        resp.sdev_altitude = Double.Parse(sItems[8].Substring(0, sItems[8].IndexOf('*')), cultInfo);
                    }
                    catch
                    {
                        resp.sdev_altitude  = double.NaN;
                    }
                    //berechnen sdev_horizontal, sdev_vertical
                    try
                    {

                        // NaN in either input gives NaN here without throwing, so this catch is
                        // never reached. Example: 0.023 and 0.020 give 0.0305.
                        resp.sdev_horizontal = Math.Sqrt(Math.Pow(resp.sdev_latitude, 2) + Math.Pow(resp.sdev_longitude, 2));
                        resp.sdev_vertical = resp.sdev_altitude;
                    }
                    catch
                    {
                        resp.sdev_horizontal  = double.NaN;
                        resp.sdev_vertical = double.NaN;
                    }
                    
                    Timer.Start();
                    LastGST = resp;
                    return resp;
                /*
                 * Example: $GPGST,172814.0,0.006,0.023,0.020,273.6,0.023,0.020,0.031*6A
                 *
                 * Field     Meaning
                 * $GPGST      Message ID $GPGST
                 * UTC of position fix
                 * hhmmss.ss   Hours, minutes, and seconds
                 * RMS value   RMS value
                 * sdev_majAxis     Standard Deviation (SD) of semi-major axis of error ellipse
                 * sdev_minAxis     Standard Deviation (SD) of semi-minor axis of error ellipse
                 * orient_major     Orientation of semi-major axis of error ellipse                
                 * sdev_latitude    Standard Deviation (SD) of latitude error
                 * sdev_longitude   Standard Deviation (SD) of longitude error
                 * sdev_Altitude    Standard Deviation (SD) of altitude error
                 * hh       Checksum
                */
                }
                catch (Exception e)
                {
                    string excCode = e.Message;
                    return CL_GNSS_Parser.nullGST;
                }
            }
        }
        /// <summary>
        /// GSV has no time field, so there is no ordering check. The timer is stopped first and
        /// restarted only on success.
        /// </summary>
        public static GSV_Data ParseGSV(string str, Timer Timer)
        {
            Timer.Stop();
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
            //parse message, without the checksum "*hh" behind the last SNR
            string[] sItems = str.Split('*')[0].Split(',');
            try
            {
                GSV_Data resp = new GSV_Data();
                eSatelliteTyp tmpSatTyp = eSatelliteTyp.unknown;
                switch (sItems[0])
                {
                    case GPS_GSV_Identifier:
                        tmpSatTyp = eSatelliteTyp.GPS;
                        break;
                    case GLONASS_GSV_Identifier:
                        tmpSatTyp = eSatelliteTyp.Glonass;
                        break;
                    // These prefixes are not routed to this parser by the stream reader, so these
                    // two cases do not run from there.
                    case "$GAGSV":
                        tmpSatTyp = eSatelliteTyp.Galileo;
                        break;
                    case "$BDGSV":
                        tmpSatTyp = eSatelliteTyp.Beidou;
                        break;
                    default:
                        break;
                }
                    try
                    {
                        // Message item [1],Total Number Of GSV In This Cycle
                        resp.TotalNrInCycle  = Int32.Parse(sItems[1], cultInfo);
                    }
                    catch
                    {
                        resp.TotalNrInCycle = -1;
                    }
                    try
                    {
                        // Message item [2],Message Number
                        resp.MessageNumber = Int32.Parse(sItems[2], cultInfo);
                    }
                    catch
                    {
                        resp.MessageNumber = -1;
                    }
                    try
                    {
                        // Message item [3],Number Of Satellites In View
                        resp.NrSatInView = Int32.Parse(sItems[3], cultInfo);
                    }
                    catch
                    {
                        resp.NrSatInView  = -1;
                    }
                    List<SatInfo> tmpList = new List<SatInfo>();
                    int item = 4; //starts always in item 4
                    int iSvPrnNumber = -1;
                    double dElevation = double.NaN;
                    double dAzimuth = double.NaN;
                    int iDb = -1;
                    // The count assumes four fields per satellite after the three header fields.
                    // Example: 20 items give (20-3)/4 = 4 satellites. With fewer satellites, an
                    // index past the end throws inside the inner try and yields -1 or NaN.
                    for (int i = 0; i < (sItems.Length-3)/4; i++)
                    {
                        try
                        {
                            // Message item [item + i * 4],SV Satellite Number. SVSatellite number
                            iSvPrnNumber = Int32.Parse(sItems[item + i * 4], cultInfo);
                        }
                        catch
                        {
                            iSvPrnNumber  = -1;
                        }
                        try
                        {
                            // Message item [item + 1 + i * 4],Elevation. Elevation in degrees, 90 maximum
                            dElevation = Double.Parse(sItems[item + 1 + i * 4], cultInfo);
                        }
                        catch
                        {
                            dElevation  = double.NaN;
                        }
                        try
                        {
                            // Message item [item + 2 + i * 4],Azimuth. Azimuth, degrees from True North, 000 to 359
                            dAzimuth  = Double.Parse(sItems[item + 2 + i * 4], cultInfo);
                        }
                        catch
                        {
                            dAzimuth   = double.NaN;
                        }
                        try
                        {
                            // Message item [item + 3 + i * 4],SNR (C/No). SNR (C/No) 00-99, dB (no satellite is tracked when SNR is null)
                            iDb = Int32.Parse(sItems[item + 3 + i * 4], cultInfo);
                        }
                        catch
                        {
                            iDb  = -1;
                        }
                        tmpList.Add(new SatInfo { SvPrnNumber = iSvPrnNumber,
                                                  Elevation = dElevation, 
                                                  Azimuth = dAzimuth, 
                                                  Db = iDb, 
                                                  SatelliteType = tmpSatTyp,
                                                  LastUpdate = DateTime.Now });
                    }
                    // Satellites from the previous result that were updated within the last 10 s
                    // are carried over, unless this sentence already lists the same number.
                    if (LastGSV.SatList != null)
                    {
                        foreach (SatInfo value in LastGSV.SatList)
                        {
                            DateTime tmpTime = value.LastUpdate;
                            tmpTime= tmpTime.AddSeconds(10);
                            if (!(tmpTime < DateTime.Now))
                            {
                                SatInfo SatItem = new SatInfo();
                                SatItem.Azimuth = value.Azimuth;
                                SatItem.Db = value.Db;
                                SatItem.Elevation = value.Elevation;
                                SatItem.SatelliteType = value.SatelliteType;
                                SatItem.SvPrnNumber = value.SvPrnNumber;
                                SatItem.LastUpdate = value.LastUpdate;

                                bool bSameExists = true;
                                foreach (SatInfo item2 in tmpList)
                                {
                                    // The name reads backwards: false means a satellite with the
                                    // same number is already in the new list.
                                    if (item2.SvPrnNumber == value.SvPrnNumber)
                                        bSameExists = false;
                                }
                                if(bSameExists)
                                    tmpList.Add(SatItem);
                            }

                        }
                    }
                    
                    Timer.Start();

                    // The list is kept only while the last GGA reports at least one satellite;
                    // otherwise it is empty, whatever this sentence holds.
                    if (LastGGA.SatelliteCount > 0)
                        resp.SatList = tmpList;
                    else
                        resp.SatList = new List<SatInfo>();
                    LastGSV = resp;
                    return resp;
                    /*
                     * Example:
                     * $GPGSV,2,1,08,01,40,083,46,02,17,308,41,12,07,344,39,14,22,228,45*75
                     * Field number 	
                     * Message ID $GPGSV
                     * 1 	Total number of messsages of this type in this cycle
                     * 2 	Message number
                     * 3 	Total number of SVs in view
                     * 4 	SV PRN number, pseudo-random noise or satellite number
                     * 5 	Elevation in degrees, 90 maximum
                     * 6 	Azimuth, degrees from True North, 000 through 359
                     * 7 	SNR, 00 through 99 dB (null when not tracking)
                     * 8-11 	Information about second SV, same as field 4-7
                     * 12-15 	Information about third SV, same as field 4-7
                     * 16-19 	Information about fourth SV, same as field 4-7
                     */
                }
                catch (Exception e) { return CL_GNSS_Parser.nullGSV; }
            
        }
        /// <summary>
        /// Exactly 12 channel fields are read after item [2]. Empty channels become -1, and the
        /// PDOP comes from item [15].
        /// </summary>
        public static GSA_Data ParseGSA(string str, Timer Timer)
        {
            Timer.Stop();
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;

            string[] sItems = str.Split(',');
            GSA_Data resp = new GSA_Data();

            try
            {
                // A missing or multi-character mode field throws, and the whole sentence then
                // returns nullGSA.
                resp.OutputMode = char.Parse(sItems[1]);
                try
                {
                    // Message item [2],Position Indicator
                    resp.PositionIndicator = Int32.Parse(sItems[2], cultInfo);
                }
                catch
                {
                    resp.PositionIndicator  = -1;
                }
                resp.Satellites  = new int[12];
                for (int i = 0; i <= 11; i++)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(sItems[i+3]))
                            resp.Satellites[i] = Int32.Parse(sItems[i+3], cultInfo);
                        else 
                            resp.Satellites[i] = -1;
                    }
                    catch
                    {
                        resp.Satellites[i]  = -1;
                    }
                }
                try
                {
                    // Message item [15],PDOP. Positional Dilution Of Precision
                    resp.PDOP = Double.Parse(sItems[15], cultInfo);
                }
                catch
                {
                    resp.PDOP  = double.NaN;
                }
                Timer.Start();
                LastGSA = resp;
                return resp;
                /*
                 * $GPGSA,A,3,10,07,05,02,29,04,08,13,,,,,1.72,1.03,1.38*0A
                 * $GPGSA,A,3,10,07,05,02,29,04,08,13,,,,,1.72,1.03,1.38*0A
                 * $GPGSA,A,3,01,02,03,04,05,06,07,08,09,10,11,12,1.61,1.01,2.22*08
                 * $GPGSA,<1>,<2>,<3>,<4>,<5>,<6>,<7>,<8>,<9>,<10>,<11>,<12>,<13>,<14>,<15>,<16>,<17>*<18><CR><LF>
                 *<1> Output mode
                 *     A: Automatic manual 2D/3D selection
                 *     M: Manual
                 *<2> Positioning mode
                 *     1: Not Fixed
                 *     2: 2D positioning
                 *     3: 3D positioning
                 *<3> to <14> Channel # 1-12 used for solution
                 *<15>PDOP
                 *<16>HDOP
                 *<17>VDOP
                 *
                 */
            }
            catch (Exception e) { return CL_GNSS_Parser.nullGSA; }

        }
        /// <summary>
        /// Works like ParseGGA on time ordering. A failure is logged with the same text as a GGA
        /// failure.
        /// </summary>
        public static GMP_Data ParseGMP(string str, Timer Timer)
        {
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
            //parse message
            string[] sItems = str.Split(',');
            DateTime dt;
            try
            {
                // Format Time, Item [1], not necessarily used in other Location formats. Handle with caution.
                dt = DateTime.ParseExact(sItems[1], new[] { "HHmmss.ff", "HHmmss.fff" }, cultInfo, DateTimeStyles.None);
            }
            catch (Exception)
            {
                dt = new DateTime();
            }
            if (LastGMP.Dt - dt > TimeSpan.FromHours(12)) dt = dt.AddDays(1);
            if (dt < LastGMP.Dt)
            {
                return new GMP_Data();
            }
            else
            {
                Timer.Stop();
                try
                {
                GMP_Data resp = new GMP_Data();




                    #region take time
                    try
                    {
                        resp.Dt = DateTime.ParseExact(sItems[1], "HHmmss.ff", cultInfo);
                    }
                    catch (Exception)
                    {
                        resp.Dt = DateTime.ParseExact(sItems[1], "HHmmss.fff", cultInfo);//Emlid
                    }
                    #endregion
                    // Message item [2], MapProjId.Map Projection Identifier
                    resp.MapProjId = sItems[2];
                    // Message item [3], MapZone.Map Projection Zone
                    resp.MapZone = sItems[3];
                    try
                    {
                        // Message item [4],Hochwert.Hochwert
                        resp.Hochwert = Double.Parse(sItems[4], cultInfo);
                    }
                    catch
                    {
                        // A failed number falls back to 0 here, not NaN as in nullGMP, so a 0 can
                        // be either a parse failure or a real value.
                        resp.Hochwert = 0;
                    }
                    try
                    {
                        // Message item [5],Rechtswert.Rechtswert
                        resp.Rechtswert = Double.Parse(sItems[5], cultInfo);
                    }
                    catch
                    {
                        resp.Rechtswert = 0;
                    }

                    // Message item [6],Mode Indicator
                    // A = Autonomous
                    // D = Differential
                    // E = Estimated (dead reckoning)
                    // M = Manual input mode
                    // N = no fix
                    // R = RTK mode with fixed integers
                    // F = Float RTK. Satellite system used in non-RTK mode with floating integers.
                    resp.ModeIndicator = sItems[6];
                    try
                    {
                        // Message item [7], Number of satellites used in solutions (0-12) 
                        resp.NrOfSatellites = Int32.Parse(sItems[7]);
                    }
                    catch
                    {
                        resp.NrOfSatellites = 0;
                    }
                    try
                    {
                        // Message item [8],HDOP.Horizontal dilution of precision
                        resp.HDOP = Double.Parse(sItems[8], cultInfo);
                    }
                    catch
                    {
                        resp.HDOP  = 0;
                    }
                    try
                    {
                        // Message item [9],Altitude.Altitude based on local vertical datum (MSL)
                        resp.Altitude = Double.Parse(sItems[9], cultInfo);
                    }
                    catch
                    {
                        resp.Altitude = 0;
                    }
                    try
                    {
                        // Message item [10],GeoidalSeparation
                        // Geoidal separation: the difference between the WGS-84 earth ellipsoid and mean sea level (geoid), "-" means mean sea level below ellipsoid.
                        resp.GeoidalSeparation = Double.Parse(sItems[10], cultInfo);
                    }
                    catch
                    {
                        resp.GeoidalSeparation = 0;
                    }
                    try
                    {
                        // Message item [11],AgeOfDifferentialData
                        // Age of differential GPS corrections
                        resp.AgeOfDifferentialData = Double.Parse(sItems[11], cultInfo);
                    }
                    catch
                    {
                        resp.AgeOfDifferentialData  = 0;
                    }
                    Timer.Start();
                    LastGMP = resp;
                    return resp;
                }
                catch (Exception e)
                {
                    string excCode = e.Message;
                    Logger.writeToLogFile("*** exception parsing GPGGA string : " +
                        str + "excCode: " + excCode + " !! ***");
                }
                return CL_GNSS_Parser.nullGMP;
                /*
 * $GPGMP,100449.00,1000,W,147572.738,4364479.331,3,09,1.6,50.6130,-19.025,000*74
 * $GPGMP, hhmmss.ff,MapProjId,MapZone,x.xxx,x.xxx,a, xx,x.x,x.x,x.xxxx,x.xxx,xxx*hh CR LF
 * $GPGMP,100354.00,1000,W,147572.743,4364479.198,3,08,1.8,50.5450,-19.011,000*77   
 * $GPGMP,063239.085,1000,W,317004.697,5289864.150,1,12,99.000,,,,*66
 * Field number 	Meaning
 * Message ID $GPGMP 
 * $GPGMP,191510.75,1000,W,147604.671,4364444.791,6,08,8.00,51.369,-18.679,E,0,488*5A
 * 
 * #1 UTC of position in hhmmss.sss format
 * #2 Map projection identifier. (1000 = WGS84 Lat/Lon, 2005 = Modified British, 2008 = French, 2006= British, 2010= Saint Helena, 2011= Swedish, 2020=Anguilla,3007=Nevis, 2022= St Lucia, 2023= St Vincent, 2024= Antigua, 2025= Ascension)
 * #3 Map Projection Zone, e.g. UTM Zone 18S = "18S", must be 2 or 3 characters. Lat/Lon = "E" or "W" , Modified British = NATGRID 100KM reference, e.g. "NT"
 * #4 Easting / Latitude in meters
 * #5 Northing / Longitude in meters 
 * #6 Mode indicator. A = Autonomous D = Differential E = Estimated (dead reckoning) M = Manual input mode N = no fix R = RTK mode with fixed integers F = Float RTK. Satellite system used in non-RTK mode with floating integers.
 * #7 Number of satellites used in solutions (0-12) 
 * #8 Horizontal dilution of precision
 * #9 Altitude based on local vertical datum (MSL)
 * #10 Geoidal separation: the difference between the WGS-84 earth ellipsoid and mean sea level (geoid), "-" means mean sea level below ellipsoid.
 * #11 Age of differential GPS corrections
 * #12 Differential reference station ID (0-1023), followed by the checksum data, Always with 444.4 computer generated checksum (do not use for decision making on GPS quality)
 */
            }
        }

        //changes stuff from DMS to DMm
        private static double DMS_in_DMm(double Min_Sec)
        {
            double dDegree = Math.Floor(Min_Sec / 100);

            // The fraction after the degrees is minutes/100, and minutes/60 = (minutes/100) × 5/3.
            double dMin= ((Min_Sec/100) - dDegree)*5/3;

            double dResult = dDegree + dMin;

            return dResult;
        }
        #endregion
        #region Variables CL_GNSS_Parser

        //ParseGX lastGGA
        public static GGA_Data nullGGA = new GGA_Data() { 
            Dt = DateTime.Now,
            Latitude=double.NaN,
            Longitude = double.NaN,
            PositionType = e_GPPPM_POSITION_TYPE.No_Position,
            SatelliteCount=0,
            HDOP = double.NaN,
            correctionAge = double.NaN,
            Altitude = double.NaN,
            GeoidalSeparation = double.NaN,
            BaseStationId = "0000", 
            Latitude_Decimal = double.NaN,
            Longitude_Decimal = double.NaN
        };
        /// <summary>
        /// The starting value has Dt equal to DateTime's minimum value, so the first sentence
        /// always passes the time check.
        /// </summary>
        public static GGA_Data LastGGA = new GGA_Data();
        //ParseGX lastGST
        public static GST_Data nullGST = new GST_Data() { 
            UTC_Time=DateTime.Now, 
            RMS_Value = 0,
            sdev_majAxis = 0,
            sdev_minAxis = 0,
            orient_major = 0,
            sdev_latitude = double.NaN,
            sdev_longitude = double.NaN,
            sdev_altitude = double.NaN,
            sdev_horizontal = double.NaN,
            sdev_vertical = double.NaN };
        public static GST_Data LastGST = new GST_Data();
        //ParseGX lastGSV
        public static GSV_Data nullGSV = new GSV_Data() { 
            TotalNrInCycle = 0,
            MessageNumber = 0,
            NrSatInView = 0,
            SatList = null };
        public static GSV_Data LastGSV = new GSV_Data();

        //ParseGX lastGSA
        public static GSA_Data nullGSA = new GSA_Data() { 
            OutputMode = (char)'E',
            PositionIndicator = 1,
            Satellites = new int[12],
            PDOP = 6 };
        public static GSA_Data LastGSA = new GSA_Data();

        //ParseGX lastGMP
        public static GMP_Data nullGMP = new GMP_Data() { 
                Dt = DateTime.Now,
                MapProjId = "",
                MapZone = "",
                Hochwert = double.NaN,
                Rechtswert = double.NaN,
                ModeIndicator = "",
                NrOfSatellites = 0,
                HDOP = double.NaN,
                Altitude = double.NaN,
                GeoidalSeparation = double.NaN,
                AgeOfDifferentialData = double.NaN,
                DiffRefStationId_And_Checksum = "" 
        };
        public static GMP_Data LastGMP = new GMP_Data();
        #endregion
    }
}
