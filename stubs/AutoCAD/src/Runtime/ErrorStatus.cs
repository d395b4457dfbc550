// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): error codes carried by Runtime.Exception.
namespace Autodesk.AutoCAD.Runtime
{
    public enum ErrorStatus
    {
        NotApplicable = 3,
        InvalidInput = 5,
        KeyNotFound = 52,
        NullObjectId = 56,
        WasErased = 84,
        DuplicateRecordName = 140,
        InvalidIndex = 30,
        NotInDatabase = 66,
        AlreadyInDb = 74,
        NoActiveTransactions = 179,
        FileNotFound = 70,
        DegenerateGeometry = 38,
    }
}
