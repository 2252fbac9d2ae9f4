/*
 * Reads an equalizer screenshot back into numbers, and can also draw an image of that layout.
 * GetProfileConfig loads the file, GetImageParams turns it into one Bgra32 int per pixel, and
 * Process then searches by colour. Each pass marks pixels near one colour as WHITE,
 * SplitAreaFromBinImage groups them into 4-connected areas, and the chosen areas' boxes narrow
 * where the next pass looks. Process leaves boxes, areas and the reading direction in fields,
 * which GetGEQLevels and GetFeatureStatus then turn into the results, so the calls must run in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Drawing;

namespace DAXDesktopUI.Helpers
{
    //功能开关处理部分
    public class ImageProcess
    {
        BitmapImage _bmp;
        int[] _srcImg;
        int _size;
        int _width;
        int _height;
        int _stride;

        /// <summary>
        /// Colours are 0xRRGGBB and only their low three bytes are compared, so alpha is ignored.
        /// BLACK has only the top byte set, so BLACK | rgb is an opaque pixel. WHITE, with all bits
        /// set, marks matching pixels in a binary image.
        /// </summary>
        int _blackColor;
        int _thumbColor = 0xffffff;
        int _knobColor = 0xf2cb98;
        int _bkgColor = 0xe27c00;
        int _markColor = 0xb25900;
        int BLACK = -16777216;
        int WHITE = -1;

        List<AreaInfo> _knobAreas;
        List<AreaInfo> _knobMark;
        List<AreaInfo> _thumbAreas;

        Rect _geqArea;
        Rect _DDMarkRect;
        Rect _bkgRect;

        /// <summary>
        /// When true, both result arrays are reversed and the switch values are flipped.
        /// </summary>
        bool _isRight2Left;

        private ImageProcess() { }


        /// <summary>
        /// Both outputs start null. A missing or unreadable file returns false before the try, and
        /// any exception during processing also yields false, such as MaxBy on an empty sequence.
        /// geqLevels is assigned before features, so a throw in GetFeatureStatus leaves it filled
        /// while false is returned.
        /// </summary>
        public static bool GetProfileConfig(string imgFile, out int[] geqLevels, out int[] features)
        {
            geqLevels = null;
            features = null;
            ImageProcess newOne = new ImageProcess();
            newOne._bmp = newOne.LoadImageFile(imgFile);
            if (newOne._bmp == null) return false;
            try
            {

                newOne.GetImageParams();
                newOne.Process();

                geqLevels = newOne.GetGEQLevels(newOne._geqArea, newOne._thumbAreas);
                features = newOne.GetFeatureStatus(newOne._knobAreas, newOne._knobMark, newOne._bkgRect);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// The inverse of GetProfileConfig: draws the levels (band 0 on the left) and the three
        /// switches, in the class's own colours, as exact 480 x 400 pixels that it reads back.
        /// </summary>
        public static BitmapSource CreateProfileImage(int[] geqLevels, int[] features)
        {
            const int width = 480;
            const int height = 400;
            var clr = new ImageProcess();
            var pixels = new int[width * height];
            Action<int, int, int, int, int> fill = (left, top, w, h, rgb) =>
            {
                for (int y = top; y < top + h; y++)
                    for (int x = left; x < left + w; x++)
                        pixels[x + y * width] = clr.BLACK | rgb;
            };

            // Draws a thumb-coloured frame, then the background box, then the black bar. Process
            // treats the bar's bottom edge as the top of the switch region.
            fill(0, 0, width, height, clr._thumbColor);
            fill(20, 20, 440, 360, clr._bkgColor);
            fill(40, 36, 200, 16, clr._blackColor);
            // The corners of the equalizer box, x 40..439 and y 70..261.
            fill(40, 70, 8, 8, clr._markColor);
            fill(432, 70, 8, 8, clr._markColor);
            fill(40, 254, 8, 8, clr._markColor);
            fill(432, 254, 8, 8, clr._markColor);
            for (int i = 0; i < geqLevels.Length; i++)
            {
                // Inverts GetGEQLevels: 165.5 is the middle of rows 70..261, 2.5 centres the 6-row
                // thumb, and 0.9 * 191 + 1 is the divisor used there. Level 0 gives top 163, so
                // rows 163..168 are centred on 165.5.
                var top = Math.Round((70 + 261) / 2.0 - 2.5 - geqLevels[i] * (0.9 * 191 + 1) / 384);
                fill(52 + 19 * i, (int)top, 10, 6, clr._thumbColor);
            }
            var switchLefts = new int[] { 63, 209, 356 };
            for (int i = 0; i < switchLefts.Length; i++)
            {
                fill(switchLefts[i], 300, 60, 24, clr._knobColor);
                // The mark at left + 48 lies past the switch centre and reads as 1, while the mark
                // at left + 4 reads as 0. For the first switch the centre is 92.5 and the on-mark
                // is at 111. features needs at least three entries.
                fill(switchLefts[i] + (features[i] == 1 ? 48 : 4), 314, 8, 8, clr._markColor);
            }

            return BitmapSource.Create(width, height, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null, pixels, width * 4);
        }

        private BitmapImage LoadImageFile(string imgFile)
        {
            if (!File.Exists(imgFile)) return null;
            BitmapImage bmp = null;
            try
            {
                bmp = new BitmapImage();
                bmp.BeginInit();
                // OnLoad decodes the whole image inside EndInit, so decode failures are caught
                // here.
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.UriSource = new Uri(imgFile);
                bmp.EndInit();
                return bmp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void GetImageParams()
        {
            _width = _bmp.PixelWidth;
            _height = _bmp.PixelHeight;
            // Every format is converted to 32-bit, one int per pixel. Size and stride count bytes,
            // yet the buffer is an int array, so it holds four times the pixels needed; only the
            // first width*height entries are ever indexed.
            var bmp = new FormatConvertedBitmap(_bmp, System.Windows.Media.PixelFormats.Bgra32, null, 0);
            _size = _width * _height * bmp.Format.BitsPerPixel / 8;
            _stride = _width * bmp.Format.BitsPerPixel / 8;
            _srcImg = new int[_size];
            bmp.CopyPixels(_srcImg, _stride, 0);
        }

        private void Process()
        {
            //1.获取背景色，用于大致圈定所有功能开关区域
            var bkgImg = GetTargetColorImageToBin(_srcImg, _bkgColor, 6.0f);
            // The largest background-coloured area by pixel count becomes _bkgRect. If there is
            // none, MaxBy throws.
            var bkgAreas = SplitAreaFromBinImage(bkgImg);
            var maxArea = bkgAreas.MaxBy(t => t.Points.Count);
            _bkgRect = maxArea.Region;

            // 2.第二步，圈定开关bar 的Thumb 位置 排除其他干扰
            var topHalfImgRect = new Rect(new System.Windows.Size(_bkgRect.Width, _height - _bkgRect.Top));
            var topHalfColorBin = GetTargetColorImageToBin(_srcImg, _thumbColor, 5, topHalfImgRect);

            var topHalfAreas = SplitAreaFromBinImage(topHalfColorBin);

            //3.判断开关L/R位置
            _DDMarkRect = topHalfAreas.MaxBy(t => t.Region.Width * t.Region.Height).Region;
            // The area with the largest box decides direction. In a 480-px-wide image, its left
            // edge must pass 120 for right-to-left.
            _isRight2Left = _DDMarkRect.Left > _width / 4.0;

            //4.背景->>去除功能开关Bar 区域 得到GEQ图像距形
            var colorBin = GetTargetColorImageToBin(_srcImg, _blackColor, 5, _bkgRect);
            var areas = SplitAreaFromBinImage(colorBin);
            // Unions every black area's box; the switch region is the rest of the background below
            // that union. In the drawn image the bar spans rows 36..51, so knobRect starts at 51.
            var topRect = areas.ApplyAccumulateOperate(t => t.Region, (result, r2) => Rect.Union(result, r2));
            var knobRect = new Rect(_bkgRect.X, topRect.Bottom, _bkgRect.Width, _bkgRect.Bottom - topRect.Bottom);
            //6.获取所有的小标记
            var markBin = GetTargetColorImageToBin(_srcImg, _markColor, 3, knobRect);
            var allMark = SplitAreaFromBinImage(markBin);
            // Keeps boxes under 30 x 30 with a width/height ratio strictly between 0.4 and 2,
            // largest first, at most 15. A one-row area has height 0, so its ratio is infinite or
            // NaN and it fails the test.
            var marks = allMark.Where(t => t.Region.Width < 30 && t.Region.Height < 30 && ((t.Region.Width) / (t.Region.Height)) > 0.4 && ((t.Region.Width) / (t.Region.Height)) < 2).OrderByDescending(t => t.Region.Width * t.Region.Height).Take(15); //应该为15  /通过小标记确定区域
            //7.获取方形标记的颜色区域
            var knobBin = GetTargetColorImageToBin(_srcImg, _knobColor, 10, knobRect);
            _knobAreas = SplitAreaFromBinImage(knobBin);

            //8.获取真正的30个方形块,同时识别哪个是尖角
            AreaInfo maxKnob = null;
            // Keeps areas while each has at least 70% of the largest count, so counts 1000, 950,
            // 720, 690 keep three. ToList runs the lambda immediately, so maxKnob is set before it
            // is read below. It stays null if no area is found.
            _knobAreas = _knobAreas.OrderByDescending(t => t.Points.Count).TakeWhile((t, i) =>
            {
                if (i == 0) maxKnob = t;
                return ((double)t.Points.Count / maxKnob.Points.Count) >= 0.7;
            }).ToList();

            // Corner marks must have their bottom above 65% of knobRect's height, at most four. In
            // the drawn image knobRect spans rows 51..379 and the cutoff is about 264, so the
            // corners (bottom 261) pass.
            var geqMarks = marks.Where(t => t.Region.Bottom < knobRect.Top +  knobRect.Height *0.65).Take(4).ToList();

            //仅有knob的范围

            _knobMark = marks.Where(t => t.Region.Top > (maxKnob.Region.Top + maxKnob.Region.Bottom) /2).Take(_knobAreas.Count).ToList();
            _geqArea = geqMarks.ApplyAccumulateOperate(t => t.Region, (result, r2) => Rect.Union(result, r2));

            ////9.GEQ 区域确定后获取滑块位置 用于计算10段的Gain数值

            var thumbColor = GetTargetColorImageToBin(_srcImg, _thumbColor, 10.0f, _geqArea);
            _thumbAreas = SplitAreaFromBinImage(thumbColor, _geqArea);
        }


        private int[] GetGEQLevels(Rect geqArea, List<AreaInfo> thumbAreas)
        {
            // Inflate trims 5% from the top and bottom, so the divisor is 0.9 of the height plus
            // 1. A thumb 43.2 px above the middle of a 191-px box gives 43.2 / 172.9 * 384 ≈ 95.9,
            // which is stored as 95 after clamping to -192..192.
            var dyncRect = Rect.Inflate(geqArea, 0, -geqArea.Height * 0.05);
            var levels = new List<int>();

            thumbAreas.OrderBy(t => t.Region.Left).ToList().ForEach(t =>
            {
                var center = (geqArea.Top + geqArea.Bottom) / 2 - (t.Region.Top + t.Region.Bottom) / 2;
                var rankLevel = (center) / (dyncRect.Height + 1) * 384;
                levels.Add((int)Math.Max(-192, Math.Min(rankLevel, 192)));
            });
            if (!_isRight2Left) return levels.ToArray();
            return levels.ToArray().Reverse().ToArray();
        }


        private int[] GetFeatureStatus(List<AreaInfo> knobAreas, List<AreaInfo> knobMarks, Rect bkgRect)
        {
            var feats = new int[] { -1, -1, -1 };
            var knobRects = new Rect[] { bkgRect, bkgRect, bkgRect };

            var featRectWidth = bkgRect.Width / 3;
            for (int i = 0; i < 3; i++)
            {
                // Rect is a struct, so these lines edit the array's own copies. A 439-wide
                // background starting at x 20 is split into three strips about 146.3 wide.
                knobRects[i].X += i * featRectWidth;
                knobRects[i].Width = featRectWidth;
                var knob = knobAreas.FirstOrDefault(t => knobRects[i].Contains(t.Region));
                if (knob != null)
                {
                   var mark = knobMarks.FirstOrDefault(t => knobRects[i].Contains(t.Region));
                    if (mark == null)
                    {
                        feats[i] = 0;
                    }
                    else
                    {
                        // 1 when the mark's left edge is past the switch centre. A switch without
                        // a mark reads 0, and a strip without a switch keeps -1, which is never
                        // flipped.
                        feats[i] = mark.Region.Left > (knob.Region.Left + knob.Region.Right) / 2 ? 1 : 0;
                    }
                    
                    if (_isRight2Left) feats[i] = feats[i] == 0 ? 1 : 0;
                }
            }
            if (!_isRight2Left) return feats;
            return feats.Reverse().ToArray();
        }


        private int[] GetTargetColorImageToBin(int[] srcPixels, int targetClr, float delta = 3.0f, Rect? targetRect = null)
        {
            // Pixels outside the scanned rect stay 0, which is neither WHITE nor BLACK, so no area
            // can start there.
            var target = new int[srcPixels.Length];
            int startX = 0;
            int endX = _width;
            int startY = 0;
            int endY = _height;


            if (targetRect != null && targetRect != Rect.Empty)
            {
                startX = (int)targetRect.Value.Left;
                endX = (int)targetRect.Value.Right;
                startY = (int)targetRect.Value.Top;
                endY = (int)targetRect.Value.Bottom;
            }

            // Both bounds are inclusive, so they stop at the image's last column and row.
            endX = Math.Min(endX, _width - 1);
            endY = Math.Min(endY, _height - 1);
            for (int x = startX; x <= endX; x++)
                for (int y = startY; y <= endY; y++)
                {
                    // Only a call without a rect forces the outer border to BLACK; a Rect.Empty
                    // argument scans everything without this.
                    if (targetRect == null && (x == 0 || y == 0 || x == _width - 1 || y == _height - 1))
                    {
                        target[x + y * _width] = BLACK;
                        continue;
                    }
                    target[x + y * _width] = ImgUtil.IsClrEqual(srcPixels[x + y * _width], targetClr, delta) ? WHITE : BLACK;
                }
            return target;
        }

        private List<AreaInfo> SplitAreaFromBinImage(int[] pixels, Rect? targetRect = null)
        {
            // Flood fills each WHITE pixel's 4-connected area with a stack. Labels are drawn until
            // unused, and their channels are 10..239 with full alpha, so a label never equals
            // WHITE or BLACK. Relabelled pixels therefore read as visited. The caller's array is
            // changed in place.
            var areas = new List<AreaInfo>();
            var areaDic = new Dictionary<int, List<PointF>>();

            int startX = 1;
            int endX = _width - 1;
            int startY = 1;
            int endY = _height - 1;
            if (targetRect != null && targetRect != Rect.Empty)
            {
                startX = (int)targetRect.Value.Left;
                endX = (int)targetRect.Value.Right;
                startY = (int)targetRect.Value.Top;
                endY = (int)targetRect.Value.Bottom;
            }
            for (int x = startX; x <= endX; x++)
            {
                for (int y = startY; y <= endY; y++)
                {
                    if (pixels[x + y * _width] == WHITE)
                    {
                        List<PointF> pList = new List<PointF>();
                        int clr = 0;
                        do { clr = ImgUtil.GetRandomColor(); } while (areaDic.ContainsKey(clr));
                        Stack<PointF> stack = new Stack<PointF>();
                        stack.Push(new PointF(x, y));
                        while (stack.Count > 0)
                        {
                            var curP = stack.Pop();
                            int ptX = (int)curP.X;
                            int ptY = (int)curP.Y;
                            if (pixels[ptX + ptY * _width] == WHITE)
                            {
                                pixels[ptX + ptY * _width] = clr;
                                pList.Add(curP);
                                int test4 = (ptX + 1 >= _width) ? BLACK : pixels[ptX + 1 + ptY * _width];
                                int test6 = (ptY + 1 >= _height) ? BLACK : pixels[ptX + (ptY + 1) * _width];
                                // Neighbours at column 0 or row 0, or past the right or bottom
                                // edge, count as BLACK.
                                int test8 = (ptX - 1 <= 0) ? BLACK : pixels[ptX - 1 + ptY * _width];
                                int test2 = (ptY - 1 <= 0) ? BLACK : pixels[ptX + (ptY - 1) * _width];
                                if (test4 == WHITE) stack.Push(new PointF(ptX + 1, ptY));
                                if (test8 == WHITE) stack.Push(new PointF(ptX - 1, ptY));
                                if (test6 == WHITE) stack.Push(new PointF(ptX, ptY + 1));
                                if (test2 == WHITE) stack.Push(new PointF(ptX, ptY - 1));
                            }
                        }
                        areaDic.Add(clr, pList);
                    }
                }
            }
            return areaDic.Values.Select(t => new AreaInfo(t)).ToList();
        }

        private int[] AreasToBinImage(List<AreaInfo> areas, int[] srcImg = null)
        {
            // Each area gets one random colour, except where the source pixel is not WHITE and is
            // kept. Entries left at 0 become BLACK.
            int[] target = new int[_size];
            foreach (var area in areas)
            {
                int rdClr = ImgUtil.GetRandomColor();
                foreach (var point in area.Points)
                {
                    int srcClr = srcImg == null ? WHITE : srcImg[(int)point.X + (int)point.Y * _width];
                    target[(int)point.X + (int)point.Y * _width] = srcClr == WHITE ? rdClr : srcClr;
                }
            }
            for (int i = 0; i < target.Length; i++)
            {
                if (target[i] == 0) target[i] = BLACK;
            }
            return target;
        }

        private void ShowAndSaveImg(int[] pixels)
        {
            Int32Rect rect = new Int32Rect(0, 0, _width, _height);
            WriteableBitmap wb = new WriteableBitmap(_bmp);
            wb.WritePixels(rect, pixels, _stride, 0);

            ImgUtil.SaveToPng(@"D:/Test_res.png", wb);
        }



    }
}
