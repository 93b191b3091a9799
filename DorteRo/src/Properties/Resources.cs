using System.Drawing;

namespace DorteRo.Properties
{
    /// <summary>
    /// The program's images. The art is missing, so each one is a blank placeholder: 16x16 for
    /// the tree and header icons, 200x100 for the About logo that LicensePanel sizes itself to.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap blank(int _width, int _height)
        {
            return new Bitmap(_width, _height);
        }

        internal static Bitmap dpf_mt_icon { get { return blank(16, 16); } }
        internal static Bitmap datatable { get { return blank(16, 16); } }
        internal static Bitmap folder { get { return blank(16, 16); } }
        internal static Bitmap Document { get { return blank(16, 16); } }
        internal static Bitmap ClosedFolder { get { return blank(16, 16); } }
        internal static Bitmap ClosedFolder_Disabled { get { return blank(16, 16); } }
        internal static Bitmap _1288083791_gtk_go_back_rtl { get { return blank(16, 16); } }
        internal static Bitmap backgrnd { get { return blank(16, 16); } }
        internal static Bitmap aboutcyradormatch { get { return blank(200, 100); } }
    }
}
