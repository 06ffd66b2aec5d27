// The images the forms name; Resources.resx points each at a blank placeholder image.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Galleto.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Galleto.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap processing
        {
            get { return (Bitmap)ResourceManager.GetObject("processing", Culture); }
        }

        internal static Bitmap loading_bar
        {
            get { return (Bitmap)ResourceManager.GetObject("loading_bar", Culture); }
        }

        internal static Bitmap save
        {
            get { return (Bitmap)ResourceManager.GetObject("save", Culture); }
        }

        internal static Bitmap info
        {
            get { return (Bitmap)ResourceManager.GetObject("info", Culture); }
        }

        internal static Bitmap refresh
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh", Culture); }
        }

        internal static Bitmap edit
        {
            get { return (Bitmap)ResourceManager.GetObject("edit", Culture); }
        }

        internal static Bitmap delete
        {
            get { return (Bitmap)ResourceManager.GetObject("delete", Culture); }
        }

        internal static Bitmap fail
        {
            get { return (Bitmap)ResourceManager.GetObject("fail", Culture); }
        }

        internal static Bitmap success
        {
            get { return (Bitmap)ResourceManager.GetObject("success", Culture); }
        }

        internal static Bitmap export
        {
            get { return (Bitmap)ResourceManager.GetObject("export", Culture); }
        }

        internal static Bitmap outlook
        {
            get { return (Bitmap)ResourceManager.GetObject("outlook", Culture); }
        }

        internal static Bitmap server
        {
            get { return (Bitmap)ResourceManager.GetObject("server", Culture); }
        }

        internal static Bitmap setupLogo
        {
            get { return (Bitmap)ResourceManager.GetObject("setupLogo", Culture); }
        }

        internal static Bitmap splashScreen
        {
            get { return (Bitmap)ResourceManager.GetObject("splashScreen", Culture); }
        }

        internal static Bitmap baloon
        {
            get { return (Bitmap)ResourceManager.GetObject("baloon", Culture); }
        }
    }
}
