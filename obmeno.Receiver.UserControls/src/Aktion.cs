/*
 * Event arguments that carry one requested action, fixed when constructed and read through
 * DoAktion.
 */
using System;

namespace obmeno.Receiver.UserControls
{
    public class Aktion : EventArgs
    {
        private eAktion _eAktions = eAktion.None;

        public Aktion(eAktion eAktions)
        {
            _eAktions = eAktions;
        }

        public eAktion DoAktion
        {
            get { return _eAktions; }
        }

        /// <summary>
        /// Actions a receiver control can request; None is the field's default.
        /// </summary>
        public enum eAktion
        {
            None
            , Reconnect
            , Disconnect
            , Connect
            , StartSplashScreen
            , StopSplashScreen
            , CanNavigate
        }
    }
}
