// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the disposable base of the API's objects.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public class DisposableWrapper : IDisposable
    {
        private bool Disposed;

        public void Dispose()
        {
            if (Disposed) return;
            Disposed = true;
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
