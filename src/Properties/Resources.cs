using System.Drawing;

namespace Seldarel.AlnoNex.Properties
{
    /// <summary>
    /// The program's images. The original pictures are not available, so each one is a blank,
    /// transparent placeholder of a fitting size, created anew on every access.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Logo => Blank(120, 90);

        internal static Bitmap forward_icon => Blank(16, 16);

        internal static Bitmap back_icon => Blank(16, 16);

        private static Bitmap Blank(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            bitmap.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
            }
            return bitmap;
        }
    }
}
