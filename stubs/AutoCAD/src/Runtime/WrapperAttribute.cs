// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): names the native class a managed class wraps (no effect here).
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string unmanagedClassName) { }
    }
}
