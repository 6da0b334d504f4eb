/*
 * Static WPF color utilities: random colors, conversion to and from System.Drawing.Color,
 * luminance tinting, a per-channel blend and a black-or-white contrast pick. GetColor and
 * GetSmoothColor both compute their channels through getSmoothColor.
 */
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Commons.Util
{
    	//获取颜色的静态类
    public class ColorHelper
    {
        private static System.Random r = new System.Random();
        
        //获取随机颜色
        public  static Color GetRandomColor()
        {
            return GetRandomColor(255);
        }
        public  static Color GetRandomColor(byte opcity)
        {
            // Next excludes its upper bound, so each channel falls in 0 to 254.
            byte R = (byte)r.Next(0, 255);
            byte G = (byte)r.Next(0, 255);
            byte B = (byte)r.Next(0, 255);
            return Color.FromArgb(opcity, R, G, B);
        }

        //Color类型的颜色转化为System.Drawing.Color类型的颜色值
        public static System.Drawing.Color MediaColor2DrawingColor(Color mc)
        {
            return System.Drawing.Color.FromArgb(mc.A, mc.R, mc.G, mc.B);
        }
        //System.Drawing.Color类型的颜色转化为Color类型的颜色值
        public  static Color DrawingColor2MediaColor(System.Drawing.Color dc)
        {
            return Color.FromArgb(dc.A, dc.R, dc.G, dc.B);
        }

        
        /// <summary>
        /// A fully transparent color is returned unchanged; otherwise c becomes a luminance gray
        /// that is blended with each channel of newCol, keeping c's alpha and ignoring newCol's.
        /// </summary>
        public static Color GetColor(Color c, Color newCol)
        {
            if (c.A == 0)
            {
                return c;
            }
            else
            {
                byte gray = (byte)(c.R * .2126 + c.G * .7152 + c.B * .0722);
                return Color.FromArgb(c.A, getSmoothColor(gray, newCol.R),
                                          getSmoothColor(gray, newCol.G),
                                          getSmoothColor(gray, newCol.B));
            }
        }
        
        /// <summary>
        /// Takes the multiply result plus a/255 of its gap to the screen result, in integer math;
        /// for example, a=128 and b=255 give c=128, screen 255, then 128+63=191.
        /// </summary>
        private static byte getSmoothColor(int a, int b)
        {
            int c = a * b / 255;
            return (byte)(c + (a * (255 - ((255 - a) * (255 - b) / 255) - c) / 255));
        }

        public static Color GetSmoothColor(Color c, Color light)
        {
            return Color.FromArgb(c.A, getSmoothColor(c.R, light.R),getSmoothColor(c.G, light.G),	getSmoothColor(c.B, light.B));
        }

        public static Color GetReverseColor(Color c)
        {
            // Alpha below 125 gives black; otherwise a channel sum below 375, such as (200,100,50)
            // at 350, gives white.
            if (c.A < 125)
            {
                return Colors.Black;
            }
            else if ((c.R + c.G + c.B) < 375)
            {
                return Colors.White;
            }
            else
                return Colors.Black;
        }

    }
}
