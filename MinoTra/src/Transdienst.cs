/*
 * Pass-through conversion for the transGK type: after any degree-minutes conversion, coordinates
 * are copied unchanged between WGS84 and local, and only the height is shifted by Vtranslation.
 */
namespace MinoTra
{
    public static class Transdienst
    {
        public static sLocal ConvertToLocal(
            sWGS84 point,
            eAngleFormat format)
        {
            
            PointDouble pIn = format == eAngleFormat.degreeMinutes ?
                Global.DegMin2Decimal(new PointDouble{X=point.Latitude, Y=point.Longitude}) :
                new PointDouble{X=point.Latitude, Y=point.Longitude};

            sLocal l = new sLocal { X = pIn.X, Y = pIn.Y, Z = point.Altitude };
            // When Vtranslation is nonzero, the local height comes from the value stored by
            // InfoEllipsoidalHeight, not from point.Altitude.
            if (Global.TransformationTableTD.Vtranslation != 0)
                l.Z = Global.EllHeight - Global.TransformationTableTD.Vtranslation;

            return l;

        }

        public static sWGS84 ConvertToWGS84(sLocal point)
        {
            sWGS84 p = new sWGS84 { Latitude = point.X, Longitude = point.Y, Altitude = point.Z };
            if (point.Z != 0)
                p.Altitude += Global.TransformationTableTD.Vtranslation;

            return p;
        }
    }
}
