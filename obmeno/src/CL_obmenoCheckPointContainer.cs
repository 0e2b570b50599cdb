/*
 * Stores check-point records in a serializable dictionary keyed by integers and issues new keys by
 * counting up from a stored maximum. That maximum is kept apart from the dictionary, so it
 * reflects only keys issued by NewKey or assigned through MaxKey; entries stored with SetValue
 * under other keys do not move it.
 */
using System;
using System.Collections.Generic;

using obmeno.Util;


namespace obmeno
{
    public class CL_obmenoCheckPointContainer
    {
        private Int32 m_nMaxKey = 0;

        private SerializableDictionary<Int32 , CL_obmenoCheckPoint> m_CheckPointContainer = new SerializableDictionary<Int32 , CL_obmenoCheckPoint>();

        public CL_obmenoCheckPointContainer()
        {
            
        }

        public SerializableDictionary<Int32 , CL_obmenoCheckPoint> CheckPointEntries
        {
            get
            {
               return m_CheckPointContainer; 
            }
            set
            {
                m_CheckPointContainer = value;
            }
        }

        public Int32 MaxKey
        {
            get
            {
                return m_nMaxKey;
            }
            set
            {
                m_nMaxKey = value;
            }
        }

        /// <summary>
        /// Each read raises and stores the maximum, so reading it twice issues two keys; from 0 the
        /// first read gives 1 and the next gives 2.
        /// </summary>
        public Int32 NewKey
        {
            get
            {
                var Key = m_nMaxKey + 1;
                m_nMaxKey = Key;
                return Key;
            }
        }

        public CL_obmenoCheckPoint GetValue(Int32 nKey)
        {
            // Linear scan over all entries; returns null when no key matches, including on an
            // empty container.
            foreach (KeyValuePair<Int32 , CL_obmenoCheckPoint> kvp in m_CheckPointContainer)
            {
                if (kvp.Key.Equals(nKey))
                {
                    return (CL_obmenoCheckPoint)kvp.Value; 
                }
            }

            return null;
        }
        public void SetValue(Int32 nKey, CL_obmenoCheckPoint clCheckPointEntry)
        {
            // The indexer replaces an entry already stored under nKey, otherwise adds one.
            m_CheckPointContainer[nKey] = clCheckPointEntry;
        }
    }
}
