/*
 * Tells a binding true or false for whether a bound integer is in a list held as a bindable
 * property; converting back is not supported.
 */
using CommunityToolkit.Maui.ImageSources;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls.Xaml;
using Bririvo.Common.Extensions;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    public partial class ContainsIntConverter : BindableObject, IValueConverter
    {
        /// <summary>
        /// Список целых чисел.
        /// </summary>
        [AutoBindable]
        List<int> _list;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int intValue;

            // Any value that is not a boxed int, null included, yields false without the list
            // being read.
            if (value is int)
            {
                intValue = (int)value;
            }
            else
            {
                return false;
            }

            // List is the property generated from _list. It must be set before an int arrives,
            // since Contains on a null list throws.
            return this.List.Contains(intValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
