/*
 * Event argument classes, each wrapping one receiver data object (the Libelle, battery or full
 * receiver data) and exposing it as Response. The wrapped value is set only in the constructor,
 * and Response has no setter.
 */
using System;



namespace obmeno.Receiver.Konfig.Konfig_Receiver_EventArgs
{
    #region "Event Argumente"

    public class EBM_Daten : EventArgs
    {
        private CL_Receiver_Data.Receiver_Libelle _EBM;

        public EBM_Daten(CL_Receiver_Data.Receiver_Libelle EBM)
        {
            _EBM = EBM;
        }
        public CL_Receiver_Data.Receiver_Libelle Response
        {
            get { return _EBM; }
        }
    }

    public class Akku_Daten : EventArgs
    {
        private CL_Receiver_Data.Receiver_Akku _Akku;

        public Akku_Daten(CL_Receiver_Data.Receiver_Akku Akku)
        {
            _Akku = Akku;
        }
        public CL_Receiver_Data.Receiver_Akku Response
        {
            get { return _Akku; }
        }
    }

    public class Receiver_Daten : EventArgs
    {
        private CL_Receiver_Data.Receiver_Data _Daten;

        public Receiver_Daten(CL_Receiver_Data.Receiver_Data Daten)
        {
            _Daten = Daten;
        }
        public CL_Receiver_Data.Receiver_Data Response
        {
            get { return _Daten; }
        }
    }

    #endregion
}
