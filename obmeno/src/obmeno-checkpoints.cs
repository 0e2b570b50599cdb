/*
 * Holds the check-point history and writes it as XML to FullFileName. Entries get keys from the
 * container's NewKey counter, so keys follow insertion order: 1, 2, 3. AddAndSave rewrites the
 * whole history after each addition. CL_obmenoCheckPoint is one record, holding default values
 * until the caller fills it.
 */
using System;

using obmeno.PaL;
using obmeno.Util;
using aldenor.GEO;

namespace obmeno
{
    public class CL_obmenoCheckPoints
    {
        private CL_obmenoCheckPointContainer m_CheckPoints = new CL_obmenoCheckPointContainer();

        private string m_csFullFileName = string.Empty;

        public CL_obmenoCheckPoints(){}

        public CL_obmenoCheckPoints(string csFullFileName)
        {
            m_csFullFileName = csFullFileName; 
        }

        public string FullFileName
        {
            get { return m_csFullFileName; }
            set { m_csFullFileName = value; }
        }
        public CL_obmenoCheckPointContainer CheckPoints
        {
            get{return m_CheckPoints;}
            set{m_CheckPoints = value;}
        }

        public void Add(CL_obmenoCheckPoint cl_obmenoCheckPoint)
        {
            // NewKey advances MaxKey inside this call, so the newest entry is always the one under
            // MaxKey.
            CheckPoints.CheckPointEntries.Add(CheckPoints.NewKey, cl_obmenoCheckPoint);
        }

        public void AddAndSave(CL_obmenoCheckPoint cl_obmenoCheckPoint)
        {
            CheckPoints.CheckPointEntries.Add(CheckPoints.NewKey, cl_obmenoCheckPoint);
            Save();
        }

        public bool SerializeXML()
        {
            return Cl_XmlSerDeser<CL_obmenoCheckPoints>.SerializeXmlFile(m_csFullFileName, this);
        }

        public bool SerializeXML(string filename)
        {
           return  Cl_XmlSerDeser<CL_obmenoCheckPoints>.SerializeXmlFile(filename, this);
        }
        public void Save()
        {
            // With no path nothing is written and no error is reported; the history then exists
            // only in memory.
            if (!string.IsNullOrWhiteSpace(m_csFullFileName))
            {
                SerializeXML(m_csFullFileName);
            }
        }
    }

    public class CL_obmenoCheckPoint
    {
        public Point3D ReferencePoint { get; set; }

        public CL_obmenoPoint MeassurPoint { get; set; }

        public string ReferencePointID { get; set; }

        public double dX { get; set; }

        public double dY { get; set; }

        public double dZ { get; set; }

        public DateTime PC_Time { get; set;}

        public DateTime UTC_Time { get; set; }

        public bool IsMeasure { get; set; }

        //dummy Construktor for Serialize and Deserialize Objekt
        public CL_obmenoCheckPoint() 
        {
            // Both times start as local DateTime.Now. SetMeassureData replaces them, while entries
            // from btn_HeuteNicht_Click keep this local value as UTC_Time.
            ReferencePoint = new Point3D();
            MeassurPoint = new CL_obmenoPoint();
            ReferencePointID = string.Empty;
            dX = 99.9;
            dY = 99.9;
            dZ = 99.9;
            PC_Time = DateTime.Now;
            UTC_Time = DateTime.Now;
            IsMeasure = false;  
        }
    }
}
