using Bririvo.Common.Mobile.Controls;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// The app's block with an icon: the common AppBlockWithIcon with the icon's font family.
/// </summary>
public partial class BlockWithIcon : AppBlockWithIcon
{
    [AutoBindable]
    private string? _iconFontFamily;
}
