// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): a plug-in's entry point, initialized by the host when it loads the assembly.
namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
