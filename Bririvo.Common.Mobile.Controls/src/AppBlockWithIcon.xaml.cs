/*
 * A content view with an icon glyph and a title. Its children come from the paired XAML, and the
 * property generator turns each [AutoBindable] field below into a bindable property that callers
 * and styles can set.
 */
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;
using BindableObject = Microsoft.Maui.Controls.BindableObject;

namespace Bririvo.Common.Mobile.Controls;

[SuppressMessage("ReSharper", "RedundantExplicitPropertyType")]
public partial class AppBlockWithIcon : ContentView
{
    public AppBlockWithIcon()
    {
        // Builds the children declared in XAML; without this call the view stays empty.
        InitializeComponent();
    }

    #region BindableProperties

    #region IconGlyph

    /// <summary>
    /// The generator supplies the public property; this field is never written here.
    /// </summary>
    [AutoBindable]
    private readonly string _iconGlyph;

    #endregion

    #region Title

    [AutoBindable]
    private readonly string _title;

    #endregion

    #region BorderStyle

    [AutoBindable]
    private readonly Style _borderStyle;

    #endregion

    #region GridStyle

    [AutoBindable]
    private readonly Style _gridStyle;

    #endregion

    #region IconStyle

    [AutoBindable]
    private readonly Style _iconStyle;

    #endregion

    #region TitleStyle

    [AutoBindable]
    private readonly Style _titleStyle;

    #endregion

    #region TitleExtraTemplate

    [AutoBindable]
    private readonly ControlTemplate _titleExtraControlTemplate;

    #endregion

    #region FooterControlTemplate

    [AutoBindable]
    private readonly ControlTemplate _footerControlTemplate;

    #endregion

    #endregion
}
