/*
 * Builds a web address for a WebView by appending a query string to the bound value, so the loaded
 * page learns about the app, device, screen and the host's styling. Convert reads app and device
 * details when it runs and reads the styling from bindable properties set on the converter. It
 * encodes each pair and joins them onto the address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Bririvo.Common.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Converters;

public partial class WebViewSourceConverter : BindableObject, IValueConverter
{
    /// <summary>
    /// Each field backs a generated bindable property of the same name without the underscore,
    /// which Convert reads. An unset color gives an empty value, as in "PrimaryColor=".
    /// </summary>
    [AutoBindable] private Color _primaryColor;
    [AutoBindable] private Color _backgroundColor;
    [AutoBindable] private Color _textColor;
    [AutoBindable] private double _fontSize;
    [AutoBindable] private double _fontH1Size;
    [AutoBindable] private double _fontH2Size;
    [AutoBindable] private double _fontH3Size;
    [AutoBindable] private double _fontH4Size;
    [AutoBindable] private double _contentPadding;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
            return null;

        // These values are read only when Convert runs, so a later theme or orientation change
        // shows up only when the binding converts again.
        var queryParams = new Dictionary<string, object>
        {
            { "AppPackageName", AppInfo.Current.PackageName },
            { "AppVersion", AppInfo.Current.VersionString },
            { "DeviceIdiom", DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? MobileDeviceIdiom.Tablet : MobileDeviceIdiom.Phone },
            { "DeviceOs", DeviceInfo.Current.Platform == DevicePlatform.iOS ? MobileDeviceOs.iOS : MobileDeviceOs.Android },
            { "DeviceTheme", AppInfo.Current.RequestedTheme == AppTheme.Dark ? MobileDeviceTheme.Dark : MobileDeviceTheme.Light },
            { "DeviceScreenWidth", DeviceDisplay.Current.MainDisplayInfo.Width },
            { "DeviceScreenHeight", DeviceDisplay.Current.MainDisplayInfo.Height },
            { "DeviceScreenOrientation", DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Landscape ? MobileDeviceScreenOrientation.Landscape : MobileDeviceScreenOrientation.Portrait },
            { "PrimaryColor", PrimaryColor?.ToHex() },
            { "BackgroundColor", BackgroundColor?.ToHex() },
            { "TextColor", TextColor?.ToHex() },
            { "FontSize", FontSize },
            { "FontH1Size", FontH1Size },
            { "FontH2Size", FontH2Size },
            { "FontH3Size", FontH3Size },
            { "FontH4Size", FontH4Size },
            { "ContentPadding", ContentPadding }
        };
        var queryParamsString = string.Join('&', queryParams
            .Select(o => $"{o.Key}={WebUtility.UrlEncode(o.Value?.ToString())}"));

        // The query is joined with "&" when the address already carries one, else with "?".
        return $"{value}{(value.ToString().Contains('?') ? '&' : '?')}{queryParamsString}";
    }

    /// <summary>
    /// The converter works one way only, and any conversion back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
