using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DAXDesktopUI.ViewModel;

namespace DAXDesktopUI.Controls
{
    /// <summary>
    /// The personalized profile's equalizer: a vertical slider a band, the curve through the band
    /// levels behind them, and the feature switches.
    /// </summary>
    public partial class AdvancedCtrl : UserControl
    {
        private readonly AdvancedCtlViewModel _viewModel;

        public AdvancedCtrl()
        {
            InitializeComponent();
            _viewModel = new AdvancedCtlViewModel(this);

            int range = _viewModel.GEQMaximumRange;
            for (int i = 0; i < _viewModel.GEQLevels.Length; i++)
            {
                var slider = new Slider { Orientation = Orientation.Vertical, Minimum = -range, Maximum = range };
                slider.SetBinding(Slider.ValueProperty, new Binding("GEQLevels[" + i + "].Value") { Mode = BindingMode.TwoWay });
                bands.Children.Add(slider);
                // Band changes arrive on pool threads; the curve is drawn on the UI thread.
                _viewModel.GEQLevels[i].PropertyChanged += (s, e) => Dispatcher.BeginInvoke(new Action(UpdateCurve));
            }
            curve.SizeChanged += (s, e) => UpdateCurve();
        }

        /// <summary>
        /// Puts a curve point at the middle of each band's column, at the height of its level.
        /// </summary>
        private void UpdateCurve()
        {
            var levels = _viewModel.GEQLevels;
            double range = _viewModel.GEQMaximumRange;
            double columnWidth = curve.ActualWidth / levels.Length;
            var points = new PointCollection();
            for (int i = 0; i < levels.Length; i++)
            {
                points.Add(new Point(columnWidth * (i + 0.5), (range - levels[i].Value) / (2 * range) * curve.ActualHeight));
            }
            curve.MaxCtrlValue = curve.ActualHeight;
            curve.Points = points;
        }
    }
}
