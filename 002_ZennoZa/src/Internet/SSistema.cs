/*
 * Property bag for a system: name, numeric state and town, location, date text and a
 * memory-generation flag.
 */
namespace ZennoZa.Internet
{
    class SSistema
    {
        public string name { get; set; }
        public int state { get; set; }
        public int town { get; set; }
        public string location { get; set; }
        public string Fecha { get; set; }
        public bool GenerarMemoria { get; set; }
    }
}
