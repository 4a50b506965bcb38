namespace GlobaleDefinitionen
{
    /// <summary>
    /// The caller's session: client, editor and user, language and the installation options.
    /// </summary>
    public class ServerParameter
    {
        public byte Mandant { get; set; }
        public short Editor { get; set; }
        public string UserId { get; set; }
        public string Sprache { get; set; }
        public bool IposSelviro { get; set; }
        public bool IposVedes { get; set; }
    }
}
