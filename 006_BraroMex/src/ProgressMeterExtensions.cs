/*
 * Chainable wrappers that start an AutoCAD progress meter with a message, optionally set its
 * limit, and return the same meter.
 */
using Autodesk.AutoCAD.Runtime;

namespace BraroMex
{
    internal static class ProgressMeterExtensions
    {
        public static ProgressMeter Initialize(this ProgressMeter ProgressMeter, string Message, int Limit)
        {
            ProgressMeter.Start(Message);
            ProgressMeter.SetLimit(Limit);
            return ProgressMeter;
        }
        /// <summary>
        /// No limit is set here.
        /// </summary>
        public static ProgressMeter Initialize(this ProgressMeter ProgressMeter, string Message)
        {
            ProgressMeter.Start(Message);
            return ProgressMeter;
        }
    }
}
