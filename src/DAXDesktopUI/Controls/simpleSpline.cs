/*
 * Draws a smooth curve through Points as a WPF Shape. Any change to Points, Tension or
 * MaxCtrlValue rebuilds one reused StreamGeometry, which DefiningGeometry hands to the Shape base
 * for measuring and rendering. Two points give a straight line, and three or more give one cubic
 * Bézier figure per pair of neighbouring points.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DAXDesktopUI.Controls
{
    public class SimpleSpline : Shape
    {
        /// <summary>
        /// Created on the first property change and reused afterwards; until then DefiningGeometry
        /// falls back to Geometry.Empty.
        /// </summary>
        private StreamGeometry _geometry;

        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection),
                typeof(SimpleSpline),
                new FrameworkPropertyMetadata(new PointCollection(), OnMeasurementChanged));

        public PointCollection Points
        {
            get => (PointCollection) GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        public static readonly DependencyProperty TensionProperty =
            DependencyProperty.Register("Tension", typeof(double),
                typeof(SimpleSpline),
                new FrameworkPropertyMetadata(0.3, OnMeasurementChanged));

        public double Tension
        {
            get => (double) GetValue(TensionProperty);
            set => SetValue(TensionProperty, value);
        }

        public static readonly DependencyProperty MaxCtrlValueProperty =
            DependencyProperty.Register("MaxCtrlValue", typeof(double),
                typeof(SimpleSpline),
                new FrameworkPropertyMetadata(100.0, OnMeasurementChanged));

        public double MaxCtrlValue
        {
            get => (double) GetValue(MaxCtrlValueProperty);
            set => SetValue(MaxCtrlValueProperty, value);
        }

        private static void OnMeasurementChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var chart = obj as SimpleSpline;
            chart.OnMeasurementChanged(args);
        }

        protected override Geometry DefiningGeometry => _geometry ?? Geometry.Empty;

        private void OnMeasurementChanged(DependencyPropertyChangedEventArgs args)
        {
            if (_geometry == null)
            {
                _geometry = new StreamGeometry();
            }

            // With zero or one point there is no curve, so the previous one is cleared.
            if (Points.Count <= 1)
            {
                _geometry.Clear();
                // The same geometry object is kept, so the Shape has to be told explicitly to
                // re-measure and redraw.
                InvalidateMeasure();
                InvalidateVisual();
                return;
            }

            // Opening replaces the previous figures; the new ones are committed when the context
            // is disposed at the end of the using block, which is why invalidation comes after it.
            using (StreamGeometryContext ctx = _geometry.Open())
            {
                if (Points.Count == 2)
                {
                    ctx.BeginFigure(Points[0], true, false); //M
                    ctx.LineTo(Points[1], true, false); //L
                }
                else
                {
                    Point[] seg = new Point[4];
                    for (int it = 0; it <= Points.Count - 2; ++it)
                    {
                        seg[0] = Points[it];

                        // On the first segment prev clamps to 0. With points (0,50), (10,90),
                        // (20,40) and Tension 0.3, segment 0 gets the first control point
                        // (0+10*0.3, 50+40*0.3) = (3,62).
                        int prev = Math.Max(0, it - 1);
                        double ctrlX = Points[it].X + (Points[it + 1].X - Points[prev].X) * Tension;
                        double ctrlY = Points[it].Y + (Points[it + 1].Y - Points[prev].Y) * Tension;
                        // Only Y is clamped, so if the data points lie within 0..MaxCtrlValue the
                        // curve stays in that range, because a cubic Bézier stays inside the hull
                        // of its four points. With MaxCtrlValue 100, a raw 105 becomes 100 and -4
                        // becomes 0.
                        ctrlY = Math.Min(Math.Max(0, ctrlY), MaxCtrlValue);
                        seg[1] = new Point(ctrlX, ctrlY);

                        // On the last segment next clamps to Count-1. In the example, segment 0's
                        // second control point is (10-20*0.3, 90+10*0.3) = (4,93) and segment 1's
                        // is (17,55). Tension 0 puts both control points on the endpoints, which
                        // gives straight segments.
                        int next = Math.Min(it + 2, Points.Count - 1);
                        ctrlX = Points[it + 1].X - (Points[next].X - Points[it].X) * Tension;
                        ctrlY = Points[it + 1].Y - (Points[next].Y - Points[it].Y) * Tension;
                        ctrlY = Math.Min(Math.Max(0, ctrlY), MaxCtrlValue);
                        seg[2] = new Point(ctrlX, ctrlY);

                        seg[3] = Points[it + 1];

                        ctx.BeginFigure(seg[0], true, false); //M
                        ctx.BezierTo(seg[1], seg[2], seg[3], true, false); //C
                    }
                }
            }
            InvalidateMeasure();
            InvalidateVisual();
        }
    }
}
