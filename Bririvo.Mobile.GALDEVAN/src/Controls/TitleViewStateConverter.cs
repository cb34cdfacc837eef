/*
 * Picks the title view's expanded or collapsed state from the search box visibility and the expand
 * flag in the second and third bound values.
 */
using System.Globalization;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    /// <summary>
    /// Состояние заголовка (<see cref="TitleView.STATE_COLLAPSED"/>, <see cref="TitleView.STATE_EXPANDED"/>)
    /// по заголовку, видимости поиска и признаку раскрытия поиска.
    /// </summary>
    public class TitleViewStateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a SearchBoxVisibility counts as Hidden, so it yields the
            // collapsed state.
            var searchVisibility = values[1] is SearchBoxVisibility visibility ? visibility : SearchBoxVisibility.Hidden;
            var isExpanded = values[2] is true;

            // Expanded always expands; Collapsible expands only when the flag is exactly boolean
            // true.
            return searchVisibility == SearchBoxVisibility.Expanded ||
                (searchVisibility == SearchBoxVisibility.Collapsible && isExpanded)
                ? TitleView.STATE_EXPANDED
                : TitleView.STATE_COLLAPSED;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
