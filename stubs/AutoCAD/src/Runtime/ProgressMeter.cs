// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): a progress meter that reports on the command line.
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.Runtime
{
    public class ProgressMeter : DisposableWrapper
    {
        private string Message = "";
        private int Limit;
        private int Position;

        public void Start(string message)
        {
            Message = message;
            Position = 0;
            CommandLine.Out.WriteLine(Message);
        }

        public void SetLimit(int max)
        {
            Limit = max;
        }

        public void MeterProgress()
        {
            Position++;
        }

        public void Stop()
        {
            CommandLine.Out.WriteLine(Message + " " + Position + (Limit > 0 ? "/" + Limit : ""));
        }
    }
}
