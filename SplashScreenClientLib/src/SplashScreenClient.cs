/*
 * Drives a splash-screen service over a local named pipe through WCF, using one static channel
 * factory, proxy and OnTop helper shared by all methods. Init builds these lazily, and Start and
 * Stop call it first. Start sends a position to the service, then asks the helper to make the
 * "SplashScreen" window topmost. Stop and ShowingUp forward to the proxy and turn any exception
 * into false. Close releases the factory so the next call rebuilds everything.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Drawing;

namespace SplashScreenClientLib
{
    public static class SplashScreenClient
    {
        public static bool alreadyInitialized = false;
        private static ISplashScreen pipeProxy = null;
        private static OnTop hlp = null;
        private static ChannelFactory<ISplashScreen> pipeFactory = null;

        public static void Init()
        {
             // Guarded so repeated calls reuse one factory and proxy; Close, or a failed Start,
             // resets the flag so the next call builds them again.
             if (!alreadyInitialized)
            {
                NetNamedPipeBinding binding = new NetNamedPipeBinding();
                // The service must listen on this exact pipe address; otherwise proxy calls throw
                // and the callers below report false.
                EndpointAddress endpointAddressInPipe = new EndpointAddress("net.pipe://localhost/PipeSplashScreen");
                pipeFactory = new ChannelFactory<ISplashScreen>(binding, endpointAddressInPipe);
                pipeProxy = pipeFactory.CreateChannel();
                hlp = new OnTop();
                alreadyInitialized = true;
            }
        }
        public static bool Start(Point pt)
        {
            Init();

            try
            {
                pipeProxy.Start(pt);
                string[] windowTitles = hlp.GetWindowTitles();
                hlp.AssignTopmostWindow("SplashScreen", true);
            }
            catch
            {
                    // Abort rather than Close, since closing a failed channel can itself throw;
                    // clearing the flag lets the next Init build a fresh factory and proxy.
                    pipeFactory.Abort();
                    pipeFactory = null;
                    alreadyInitialized = false;
                    return false;
            }

            return true;
        }

        public static bool Start()
        {
            return Start(new Point(0, 0));
        }
        public static bool Stop()
        {
            Init();

            try
            {
                pipeProxy.Stop();
            }
            catch
            {
                return false;
            }

            return true;
        }
        public static void Close()
        {
            if (pipeFactory != null)
            {
                pipeFactory.Close();
                pipeFactory = null;
            }
            alreadyInitialized = false;
        }

        public static bool ShowingUp()
        {
           bool result = false;

            try
            {
                // ShowingUp does not call Init, so before any Init the null proxy throws and the
                // catch yields false.
                result = pipeProxy.ShowingUp();
            }
            catch
            {
                return false;
            }

            return result;
        }
    }

    [ServiceContract]
    public interface ISplashScreen
    {
        [OperationContract]
        void Start(Point pt);
        [OperationContract]
        void Stop();
        [OperationContract]
        bool ShowingUp();
    }

}
