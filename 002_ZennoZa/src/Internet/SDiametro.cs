/*
 * Holds descriptive text for one diameter entry (brand, name, series, diameter, length), each
 * field starting as "N/A" until assigned.
 */
namespace ZennoZa.Internet
{
    public class SDiametro
    {
        public string brand;
        public string name;
        public string serie;
        public string diameter;
        public string length;

        public SDiametro()
        {
            brand = "N/A";
            name = "N/A";
            serie = "N/A";
            diameter = "N/A";
            length = "N/A";
        }
    }
}
