namespace obmeno
{
    public enum eSatelliteTyp
    {
        None = 0,
        unknown = 0,
        GPS = 1,
        GLONASS = 2,
        Glonass = 2,
        SBAS = 3,
        GALILEO = 4,
        Galileo = 4,
        Beidou = 5,
        QZSS = 6
    }
}
