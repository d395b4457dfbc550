namespace MileLio.Topografia.Extra
{
    /// <summary>
    /// Has no base entity; with the default mapper the lowercase property names become the document
    /// keys.
    /// </summary>
    public class Coordenada
    {
        public double latitude { get; set; }

        public double longitude { get; set; }

        public double elevation { get; set; }
    }
}
