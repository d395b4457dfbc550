// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the exception the API throws, with its ErrorStatus.
namespace Autodesk.AutoCAD.Runtime
{
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString()) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }
}
