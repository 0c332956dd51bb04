/*
 * Turns images into the COM picture objects that Office ActiveX controls such as toolbar buttons
 * need, and loads images embedded in this assembly as bitmaps. The conversion uses a protected
 * static helper that AxHost provides. Deriving from AxHost is what makes that helper reachable.
 */
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutLookNewAddins

{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using System.IO;

    // This class allows you to convert an Image to an IPictureDisp object so
    // that it can be used in ActiveX controls that
    // require IPictureDisp objects (such as toolbar buttons)
    public sealed class ConvertImage : AxHost
    {
        private ConvertImage() : base(null)
        {
        }

        /// <summary>
        /// The cast works because GetIPictureDispFromPicture returns the picture as a plain object.
        /// </summary>
        public static stdole.IPictureDisp Convert(Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
        public stdole.IPictureDisp getImage()
        {
            stdole.IPictureDisp imageDisp = null;

            return imageDisp;
        }


        public static Bitmap GetResourceBitmap(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] names = assembly.GetManifestResourceNames();
            Bitmap rtnBmp = null;
            foreach (string name in names)
            {
                // Resource names are matched by suffix, so "open.ico" matches
                // "App.Resources.open.ico". The first match in manifest order wins.
                if (name.EndsWith(resourceName))
                {
                    Stream stream = assembly.GetManifestResourceStream(name);
                    if (stream == null)
                    {
                        // A missing stream ends the search, and null is returned.
                        break;
                    }
                    // The extension comes from the requested name. ".ico" is decoded as an Icon,
                    // and any other extension is read directly as a Bitmap.
                    String fileExt = Path.GetExtension(resourceName).ToLower() ;
                    switch (fileExt) {
                        case ".ico":
                            Icon i = new Icon(stream);
                            rtnBmp = i.ToBitmap();
                            break;
                        case ".jpg":
                        case ".bmp":
                        default:
                            rtnBmp = new Bitmap(stream);
                            break;
                    }
                    
                    stream.Close();
                    break;
                }
            }
            // Null when no resource name ends with resourceName.
            return rtnBmp;
        }
    }
}
