/*
 * Gives the program's icons and bitmaps by name from the SyviRen.Resources resource set of this
 * assembly, all through one shared ResourceManager. Each property looks its entry up again on
 * every read and casts the result to Icon or Bitmap, so this class keeps no field per image.
 */
using System.Drawing;
using System.Resources;

namespace SyviRen
{
    /// <summary>
    /// The program's icons and images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager = new ResourceManager("SyviRen.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// In both helpers, a name absent from the resources gives null through GetObject, while an
        /// entry of another type makes the cast throw InvalidCastException.
        /// </summary>
        private static Icon icon(string name)
        {
            return (Icon)resourceManager.GetObject(name);
        }

        private static Bitmap image(string name)
        {
            return (Bitmap)resourceManager.GetObject(name);
        }

        public static Icon NewButton { get { return icon("NewButton"); } }
        public static Icon NewCounter { get { return icon("NewCounter"); } }
        public static Icon Delete { get { return icon("Delete"); } }
        public static Icon DeleteAll { get { return icon("DeleteAll"); } }
        public static Icon Up { get { return icon("Up"); } }
        public static Icon Down { get { return icon("Down"); } }
        public static Icon NewAnalogChannel { get { return icon("NewAnalogChannel"); } }
        public static Icon NewOutput { get { return icon("NewOutput"); } }
        public static Bitmap Button { get { return image("Button"); } }
        public static Bitmap Counter { get { return image("Counter"); } }
        public static Bitmap AnalogChannel { get { return image("AnalogChannel"); } }
        public static Bitmap Output { get { return image("Output"); } }
    }
}
