/*
 * Pixel helpers for the screenshot reader: PNG saving, a tolerant colour comparison, a brightness
 * difference, and random opaque label colours.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace DAXDesktopUI.Helpers
{
    class ImgUtil
    {
        public static void SaveToPng(string file, BitmapSource image)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(stream);
                stream.Close();
            }

        }

        public static int GetPixelCDiff(int p1, int p2)
        {
            var b1 = System.BitConverter.GetBytes(p1);
            var b2 = System.BitConverter.GetBytes(p2);
            // Uses the three low bytes and skips the top (alpha) byte: the summed squared
            // differences are divided by 725 and truncated. With delta 6, a sum under 4350
            // matches, so 38 apart in every channel (4332) passes.
            return (int)((Math.Pow(b1[0] - b2[0], 2) + Math.Pow(b1[1] - b2[1], 2) + Math.Pow(b1[2] - b2[2], 2)) / 725.0);
        }

        public static int GetPixelHDiff(int p1, int p2)
        {
            var b1 = System.BitConverter.GetBytes(p1);
            var b2 = System.BitConverter.GetBytes(p2);
            var v1 = (b1[0] + b1[1] + b1[2]) / 3;
            var v2 = (b2[0] + b2[1] + b2[2]) / 3;
            // p2's truncated three-byte average minus p1's, so 30 versus 60 gives 30.
            return v2 - v1;
        }

        public static bool IsClrEqual(int p1, int p2, float delta = 3)
        {
            return GetPixelCDiff(p1, p2) < delta;
        }

        public static int GetRandomColor()
        {
            // Each channel falls in 10..239 because the upper bound is exclusive, and alpha is
            // 255.
            return System.Drawing.Color.FromArgb(RDHelp.GetRD(10, 240), RDHelp.GetRD(10, 240), RDHelp.GetRD(10, 240)).ToArgb();
        }
    }
}
