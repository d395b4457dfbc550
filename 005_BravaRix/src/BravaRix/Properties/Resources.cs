/*
 * Each property builds a new Bitmap from the embedded stream on every read, so callers get
 * separate instances and two reads of one property never return the same object.
 */
using System.Drawing;
using System.Reflection;

namespace BravaRix.Properties
{
    /// <summary>
    ///     The images of the program, embedded as "BravaRix.Resources.&lt;name&gt;.png".
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The name must match an embedded resource exactly, case included.
        /// </summary>
        private static Bitmap Image(string Name) => new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources." + Name + ".png"));

        internal static Bitmap GreenLoading => Image("GreenLoading");
        internal static Bitmap BlueLoading => Image("BlueLoading");
        internal static Bitmap GALDANEXLogo => Image("GALDANEXLogo");
        internal static Bitmap PhotoIcon => Image("PhotoIcon");
        internal static Bitmap CameraIcon => Image("CameraIcon");
        internal static Bitmap UserIcon => Image("UserIcon");
    }
}
