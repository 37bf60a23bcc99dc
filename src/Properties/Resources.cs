using System.Drawing;

namespace INMotion2011Project.Properties
{
    /// <summary>
    /// The add-in's resources: the icons that the start gives its buttons. They are blank
    /// placeholders, embedded beside this file, since the art is missing.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The 16 by 16 icon of a button.
        /// </summary>
        public static Icon StandardIcon
        {
            get { return LoadIcon("StandardIcon.ico"); }
        }

        /// <summary>
        /// The 32 by 32 icon of a button.
        /// </summary>
        public static Icon LargeIcon
        {
            get { return LoadIcon("LargeIcon.ico"); }
        }

        private static Icon LoadIcon(string _fileName)
        {
            using (System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("INMotion2011Project.Properties." + _fileName))
            {
                return new Icon(stream);
            }
        }
    }
}
