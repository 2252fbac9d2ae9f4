/*
 * Describes one connected set of pixel coordinates and derives three lazily cached views of it:
 * the bounding box, the border pixels, and a box averaged from the border. Region and BdrPoints
 * are each computed on first read and then kept. AvgRegion reads both, so it relies on them being
 * filled first. Setting Points clears all three caches. Rect.Empty marks an uncomputed rectangle
 * and null marks an uncomputed border list.
 */
using System.Collections.Generic; 
using System.Drawing; 
using System.Linq;
using System.Windows; 

namespace DAXDesktopUI.Helpers
{
    class AreaInfo
    {
        List<PointF> _bdrPoints;
        List<PointF> _points;
        Rect _region = Rect.Empty;
        Rect _avgRegion = Rect.Empty;

        public AreaInfo() { }
        /// <summary>
        /// Stores the caller's list itself, so later edits to that list are not reflected in caches
        /// already built.
        /// </summary>
        public AreaInfo(List<PointF> points) { _points = points; }


        public Rect Region
        {
            get
            {
                // Width and height are max minus min, so a one-pixel-wide area gets width 0 and a
                // 3x3 block at (0,0) gives Rect(0,0,2,2). With no points, Rect.Empty is returned
                // and nothing is cached.
                if (_region.IsEmpty && _points != null && _points.Count > 0)
                {
                    var minX = _points[0].X;
                    var maxX = 0F;
                    var minY = _points[0].Y;
                    var maxY = 0F;
                    foreach (var p in _points)
                    {
                        if (p.X < minX) minX = p.X;
                        if (p.X > maxX) maxX = p.X;
                        if (p.Y < minY) minY = p.Y;
                        if (p.Y > maxY) maxY = p.Y;
                    }
                    _region = new Rect(minX, minY, maxX - minX, maxY - minY);
                }
                return _region;
            }
        }

        public Rect AvgRegion
        {
            get
            {
                if (_avgRegion.IsEmpty && BdrPoints != null && BdrPoints.Count > 0)
                {
                    // A zero-size box is not IsEmpty, so it is cached as the average here as well.
                    if (Region.Width == 0 || Region.Height == 0)
                    {
                        _avgRegion = Region;
                        return _avgRegion;
                    }
                    //Jumlah memiliki pixel maksimum dan pixel minimum x untuk setiap baris; Menjumlahkan pixel maksimum dan pixel minimum y untuk setiap kolom
                    var xmins = new List<float>();
                    var xmaxs = new List<float>();
                    var ymins = new List<float>();
                    var ymaxs = new List<float>();

                    // Visits each column of the box (Width + 1 of them, since Width is max minus
                    // min) and records the top and bottom border Y found in it. The next loop
                    // records each row's leftmost and rightmost border X. _bdrPoints is filled
                    // because the condition above went through BdrPoints.
                    for (int i = 0; i < this.Region.Width + 1; i++)
                    {
                        var tmps = this._bdrPoints.Where(t => t.X == this.Region.X + i);
                        if (tmps.Count() == 0) continue;
                        xmins.Add(tmps.Min(t => t.Y));
                        xmaxs.Add(tmps.Max(t => t.Y));
                    }

                    for (int i = 0; i < this.Region.Height + 1; i++)
                    {
                        var tmps = this._bdrPoints.Where(t => t.Y == this.Region.Y + i);
                        if (tmps.Count() == 0) continue;
                        ymins.Add(tmps.Min(t => t.X));
                        ymaxs.Add(tmps.Max(t => t.X));
                    }

                    //rect baru, yang dibatas oleh rata-rata dari komposisi maksimum atau minimum satu dimensi dari rect
                    var x = ymins.Average();
                    var y = ymaxs.Average();

                    var top = xmins.Average();
                    var bottom = xmaxs.Average();

                    var width = y - x;
                    var height = bottom - top;

                    // Negative sizes are clamped to 0 because the Rect constructor rejects them.
                    _avgRegion = new Rect(x, top, width < 0 ? 0 : width, height < 0 ? 0 : height);
                }
                return _avgRegion;
            }
        }

        //mendapatkan titik perbatasan dari set titik
        public List<PointF> BdrPoints
        {
            get
            {
                if (_bdrPoints == null && _points != null && _points.Count > 0)
                {
                    _bdrPoints = new List<PointF>();
                    foreach (var p in _points)
                    {
                        // A point is on the border when any of its four straight neighbours is
                        // missing. In the plus sign above, only the centre (1,1) is left out.
                        if ((!_points.Contains(new PointF(p.X + 1, p.Y))) || (!_points.Contains(new PointF(p.X - 1, p.Y))) || (!_points.Contains(new PointF(p.X, p.Y + 1))) || (!_points.Contains(new PointF(p.X, p.Y - 1))))
                            _bdrPoints.Add(p);
                    }
                }
                return _bdrPoints;
            }
        }


        public List<PointF> Points
        {
            get { return _points; }
            // Clears every cache that is computed from the points.
            set { _points = value; _region = Rect.Empty; _bdrPoints = null; _avgRegion = Rect.Empty; }
        }


    }

}
