/*
 * Defines a callback type that takes a byte array and an integer length and returns a bool.
 */
namespace obmeno.COM_TCP
{
    public delegate bool ResultProcess_delegate(byte[] buffer, int buflen);

}
