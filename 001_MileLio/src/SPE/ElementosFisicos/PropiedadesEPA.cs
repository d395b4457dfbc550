namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Codes of the node and link values read back from the hydraulic engine.
    /// </summary>
    public static class PropiedadesEPA
    {
        public enum EPA_ValoresDeNodo { EN_DEMAND = 9, EN_HEAD = 10, EN_PRESSURE = 11 }
        public enum EPA_ValoresDeArco { EN_FLOW = 8, EN_VELOCITY = 9, EN_HEADLOSS = 10, EN_STATUS = 11, EN_LINKQUAL = 14 }
    }
}
