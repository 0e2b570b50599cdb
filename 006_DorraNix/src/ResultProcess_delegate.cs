namespace DorraNix
{
    delegate bool ResultProcess_delegate(byte[] buffer, int buflen);

}
