// Stand-in for the EPANET 2 toolkit's codes (native epanet2, not served): the count, node and link value codes the callers pass.
namespace ZennoZa.EPANET
{
    public static class EpanetCONST
    {
        public enum CountType { NodeCount = 0, LinkCount = 2 }
        public enum NodeProperties { Demand = 9, Head = 10, Pressure = 11, Quality = 12 }
        public enum LinkProperties { Flow = 8, Velocity = 9, Headloss = 10, Status = 11, Quality = 14 }
    }
}
