namespace aldenor.Tools
{
    public static class CL_aldenorString
    {
        /// <summary>Ersetzt jede Zeilenmarke '|' durch einen Zeilenumbruch CR LF</summary>
        public static string DefLinesCrLf(string csText)
        {
            return csText == null ? null : csText.Replace("|", "\r\n");
        }
    }
}
