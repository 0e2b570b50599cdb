using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace DorraNix
{
    static class TestConnection
    {
        /// <summary>
        /// Returns true only if the connect completes within waitTimeSpan milliseconds. ipAddress
        /// must be a literal address; IPAddress.Parse runs outside the try, so a host name throws
        /// to the caller.
        /// </summary>
        public static bool TestTcpConnection(string ipAddress, int Port, int waitTimeSpan)
        {
            // the using keyword will take care of the .Dispose() call
            using (TcpClient tcpClient = new TcpClient())
            {
                // make non-blocking call to BeginConnect
                IAsyncResult asyncResult = tcpClient.BeginConnect(IPAddress.Parse(ipAddress), Port, null, null);
                System.Threading.WaitHandle wait_handle = asyncResult.AsyncWaitHandle;
                try
                {
                    // On timeout, closing the client abandons the pending connect.
                    if (!asyncResult.AsyncWaitHandle.WaitOne(waitTimeSpan, false))
                    {
                        tcpClient.Close();
                        return false;
                    }
                    tcpClient.EndConnect(asyncResult);
                }
                catch (Exception ex)
                {
                    // Refused or unreachable connections surface from EndConnect and block here
                    // until the box is dismissed.
                    MessageBox.Show("could not open connection; reason: " + ex.Message);
                    // return false because of exception caught
                    return false;

                }
                finally
                {
                    wait_handle.Close();
                }
                // return true because no exception caught
                return true;

                // using keyword will call tcpClient.Dispose() here
            }
        }




    }
}
