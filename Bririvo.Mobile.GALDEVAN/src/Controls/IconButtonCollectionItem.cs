using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// Пункт <see cref="IconButtonCollection"/>: ключ, заголовок, значок и его цвет; стили пунктов
/// (DepartmentsItem, ...) задают их в Controls.IconButtonCollection.xaml.
/// </summary>
public partial class IconButtonCollectionItem : View
{
    public const bool CheckBoxIconOn = true;
    public const bool CheckBoxIconOff = false;

    [AutoBindable]
    private string _key;

    [AutoBindable]
    private string _title;

    [AutoBindable]
    private string _iconGlyph;

    [AutoBindable]
    private Color _iconColor;

    [AutoBindable]
    private Color _titleColor;

    [AutoBindable]
    private bool _isSelected;
}
