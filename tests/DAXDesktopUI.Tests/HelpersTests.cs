/*
 * Tests the helper library. It covers the bounding and border-averaged rectangles of a point set,
 * and the MaxBy, ApplyAccumulateOperate, TakeLast and TakeRange extensions, which are expected to
 * throw InvalidOperationException on empty input or a bad count. The last two tests fix the
 * behaviour of the colour helpers: IsClrEqual matches colours within a tolerance and ignores
 * alpha, and GetPixelHDiff returns a signed brightness difference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DAXDesktopUI.Helpers;
using Xunit;

namespace DAXDesktopUI.Tests
{
    public class HelpersTests
    {
        // A 3 x 3 square at (1,1)..(3,3) with a one-pixel bump at (4,2).
        private static List<PointF> SquareWithBump()
        {
            var points = new List<PointF>();
            for (int x = 1; x <= 3; x++)
                for (int y = 1; y <= 3; y++)
                    points.Add(new PointF(x, y));
            // The bump stretches the bounding box to x = 4 but sticks out only on row y = 2, which
            // is the case the averaged region smooths.
            points.Add(new PointF(4, 2));
            return points;
        }

        [Fact]
        public void AreaInfo_RegionBorderAndAverageRegion()
        {
            var area = new AreaInfo(SquareWithBump());

            // The box spans from one extreme point to the other: width 4 - 1 = 3 and height 3 - 1
            // = 2, not pixel counts.
            Assert.Equal(new System.Windows.Rect(1, 1, 3, 2), area.Region);
            // (2,2) and (3,2) have all four neighbours; the rest lie on the border.
            Assert.Equal(8, area.BdrPoints.Count);
            Assert.DoesNotContain(new PointF(2, 2), area.BdrPoints);
            Assert.DoesNotContain(new PointF(3, 2), area.BdrPoints);
            // The bump is averaged away: left 1, right (3+4+3)/3, top (1+1+1+2)/4, bottom (3+3+3+2)/4.
            var avg = area.AvgRegion;
            Assert.Equal(1, avg.X, 3);
            Assert.Equal(1.25, avg.Y, 3);
            // The averaged right edge 10/3 minus the left edge 1 gives 7/3, so the width is right
            // minus left, as in Region.
            Assert.Equal(7.0 / 3, avg.Width, 3);
            // The averaged bottom 11/4 minus the averaged top 5/4 gives 1.5.
            Assert.Equal(1.5, avg.Height, 3);

            // A single point yields a zero-size rectangle at that point, and its averaged region
            // is the same.
            var pixel = new AreaInfo(new List<PointF> { new PointF(5, 6) });
            Assert.Equal(new System.Windows.Rect(5, 6, 0, 0), pixel.Region);
            Assert.Equal(pixel.Region, pixel.AvgRegion);
        }

        [Fact]
        public void MaxBy_KeepsTheFirstOfEqualMaxima_AndRejectsAnEmptySequence()
        {
            // "bbb" and "ccc" both have length 3; the first one is returned, so an equal later key
            // does not replace the maximum.
            Assert.Equal("bbb", new[] { "a", "bbb", "ccc", "dd" }.MaxBy(s => s.Length));
            Assert.Throws<InvalidOperationException>(() => new string[0].MaxBy(s => s.Length));
        }

        [Fact]
        public void ApplyAccumulateOperate_FoldsFromTheFirstSelectedValue_AndRejectsAnEmptySequence()
        {
            var rects = new[] { new System.Windows.Rect(0, 0, 2, 2), new System.Windows.Rect(5, 1, 1, 4) };
            // The union of (0,0,2,2) and (5,1,1,4) reaches x 0..6 and y 0..5, giving a 6 by 5
            // rectangle.
            Assert.Equal(new System.Windows.Rect(0, 0, 6, 5),
                rects.ApplyAccumulateOperate(t => t, (r1, r2) => System.Windows.Rect.Union(r1, r2)));
            Assert.Throws<InvalidOperationException>(() =>
                new System.Windows.Rect[0].ApplyAccumulateOperate(t => t, (r1, r2) => System.Windows.Rect.Union(r1, r2)));
        }

        [Fact]
        public void TakeLast_TakesTheTail_AndRejectsEmptyOrOutOfRangeCounts()
        {
            var items = new[] { 1, 2, 3, 4 };
            Assert.Equal(new[] { 3, 4 }, items.TakeLast(2));
            Assert.Equal(items, items.TakeLast(4));
            // ToList forces enumeration, so the assertion also catches an exception thrown lazily;
            // a count above the length and a count of zero both throw.
            Assert.Throws<InvalidOperationException>(() => items.TakeLast(5).ToList());
            Assert.Throws<InvalidOperationException>(() => items.TakeLast(0).ToList());
            Assert.Throws<InvalidOperationException>(() => new int[0].TakeLast(1).ToList());
        }

        [Fact]
        public void TakeRange_TakesWhatRemains_AndRejectsEmptyOrOutOfRangeStarts()
        {
            var items = new[] { 1, 2, 3, 4, 5 };
            Assert.Equal(new[] { 2, 3 }, items.TakeRange(1, 2));
            // An overlong count is clipped to the 2 items left. A start at the end (5), a negative
            // start and a count of zero each throw.
            Assert.Equal(new[] { 4, 5 }, items.TakeRange(3, 10));
            Assert.Throws<InvalidOperationException>(() => items.TakeRange(5, 1).ToList());
            Assert.Throws<InvalidOperationException>(() => items.TakeRange(-1, 1).ToList());
            Assert.Throws<InvalidOperationException>(() => items.TakeRange(0, 0).ToList());
            Assert.Throws<InvalidOperationException>(() => new int[0].TakeRange(0, 1).ToList());
        }

        [Fact]
        public void IsClrEqual_IgnoresAlpha_AndHoldsUpToItsTolerance()
        {
            // 0xff123456 does not fit in int, so unchecked wraps it to a negative value; the match
            // shows the top byte is ignored.
            Assert.True(ImgUtil.IsClrEqual(unchecked((int)0xff123456), 0x123456));
            // One channel 46 apart gives 2116 / 725 = 2, under the default 3; 47 apart gives 3.
            Assert.True(ImgUtil.IsClrEqual(0x000000, 0x00002e));
            Assert.False(ImgUtil.IsClrEqual(0x000000, 0x00002f));
            // Raising the tolerance to 4 lets the 47-step difference, which scores 3, count as
            // equal.
            Assert.True(ImgUtil.IsClrEqual(0x000000, 0x00002f, 4));
        }

        [Fact]
        public void GetPixelHDiff_IsPositiveWhenTheSecondPixelIsBrighter()
        {
            Assert.Equal(255, ImgUtil.GetPixelHDiff(0x000000, 0xffffff));
            // 0x3c is 60 and 0x1e is 30, so a darker second pixel gives 30 - 60 = -30.
            Assert.Equal(-30, ImgUtil.GetPixelHDiff(0x3c3c3c, 0x1e1e1e));
        }
    }
}
