using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace BraroMex
{
    /// <summary>
    /// Holds the overrules the add-in uses on drawing objects.
    /// </summary>
    internal class Overrules
    {
        /// <summary>
        /// Constructor por omisión para la clase Overrules.
        /// </summary>
        public Overrules()
        {

        }
        #region Propósitos de Overrule
        /// <summary>
        /// Overrule utilizado para la restrincción de borra de ciertas entidades.
        /// </summary>
        internal class EraseProtection : ObjectOverrule
        {
            /// <summary>
            /// Propiedad utilizada para la aprobación de borrar o no los XDatos de las entidades restringidas.
            /// </summary>
            private readonly string Application;

            /// <summary>
            /// Constructor utilizado para la restrincción en el borrado de ciertas entidades.
            /// </summary>
            /// <param name="Application">Identificador a proteger.</param>
            internal EraseProtection(string Application)
            {
                // Registers this overrule for all entities and for layer, dimension style and text
                // style records. With false it is inserted first rather than appended.
                AddOverrule(RXObject.GetClass(typeof(Entity)), this, false);
                AddOverrule(RXObject.GetClass(typeof(LayerTableRecord)), this, false);
                AddOverrule(RXObject.GetClass(typeof(DimStyleTableRecord)), this, false);
                AddOverrule(RXObject.GetClass(typeof(TextStyleTableRecord)), this, false);
                // Overruling is a process-wide switch for every overrule, not only this one.
                Overruling = true;
                // Stores the application name and applies it as the XData filter. Only objects
                // carrying XData registered under that name reach Erase and DeepClone below.
                SetXDataFilter(this.Application = Application);
            }

            /// <summary>
            /// Método utilizado para la activación del EraseProtection.
            /// </summary>
            internal void Enable()
            {
                // Repeats the constructor's registration so protection can be turned back on after
                // Disable.
                AddOverrule(RXObject.GetClass(typeof(Entity)), this, false);
                AddOverrule(RXObject.GetClass(typeof(LayerTableRecord)), this, false);
                AddOverrule(RXObject.GetClass(typeof(DimStyleTableRecord)), this, false);
                AddOverrule(RXObject.GetClass(typeof(TextStyleTableRecord)), this, false);
                Overruling = true;
                SetXDataFilter(Application);
            }

            /// <summary>
            /// Método utilizado para la desactivación del EraseProtection.
            /// </summary>
            internal void Disable()
            {
                // Unregistration must use the same classes as registration, or the overrule stays
                // active on the ones left out.
                RemoveOverrule(RXObject.GetClass(typeof(Entity)), this);
                RemoveOverrule(RXObject.GetClass(typeof(LayerTableRecord)), this);
                RemoveOverrule(RXObject.GetClass(typeof(DimStyleTableRecord)), this);
                RemoveOverrule(RXObject.GetClass(typeof(TextStyleTableRecord)), this);
                // This turns off all overruling in the session, not only erase protection.
                Overruling = false;
            }

            /// <summary>
            /// Sobreescritura del proceso de Erase, para la protección del XDato.
            /// </summary>
            public override void Erase(DBObject DBObject, bool Erasing)
            {
                // Throwing refuses the erase, so tagged objects and tagged layers or styles cannot
                // be deleted.
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NotApplicable);
            }

            /// <summary>
            /// Sobreescritura del proceso de DeepClone, para la protección del XDato.
            /// </summary>
            public override DBObject DeepClone(DBObject DBObjectX, DBObject DBObjectY, IdMapping IdMapping, bool Boolean)
            {
                // Throwing also blocks copying, so tagged objects cannot be duplicated by copy,
                // block or insert operations.
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NotApplicable);
            }
        }
        #endregion

    }
}
