/*
 * Builds the main image's clip from four bound values: a closed path across the top and down the
 * right edge, then a curve bulging below the bottom back to the left edge.
 */
using System.Globalization;
using Microsoft.Maui.Controls.Shapes;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    /// <summary>
    /// Обрезка главного изображения: прямоугольник с выгнутым вниз нижним краем.
    /// Значения: ширина изображения, ImageWidth, ImageHeight, CurveRadius.
    /// </summary>
    public class MainImageClipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The measured width is used once layout gives it a positive value; before that the
            // ImageWidth value is used, and a missing height or radius counts as zero.
            var width = values[0] is double w && w > 0 ? w : values[1] is double iw ? iw : 0;
            var height = values[2] is double h ? h : 0;
            var radius = values[3] is double r ? r : 0;

            var figure = new PathFigure { StartPoint = new Point(0, 0), IsClosed = true };
            figure.Segments.Add(new LineSegment(new Point(width, 0)));
            figure.Segments.Add(new LineSegment(new Point(width, height - radius)));
            // With width 400, height 300 and radius 40 the curve runs from (400,260) to (0,260)
            // with control (200,340), so its lowest point is exactly at y 300.
            figure.Segments.Add(new QuadraticBezierSegment(new Point(width / 2, height + radius), new Point(0, height - radius)));

            return new PathGeometry { Figures = { figure } };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
