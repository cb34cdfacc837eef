/*
 * Exposes a list row's settings as bindable properties that are generated from the private fields
 * marked AutoBindable. Changes to BulletType, ImageStyle or IconGlyph rerun SetBulletParams, which
 * makes the bullet type agree with whether an image URL or a glyph is set.
 */
using Maui.BindableProperty.Generator.Core;
using Bririvo.Common;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class ListItem : ContentView
{
  [AutoBindable] private object _dataItem;

  /// <summary>
  /// Because changes rerun SetBulletParams, a bullet type chosen by hand can be replaced when an
  /// image URL or glyph is present.
  /// </summary>
  [AutoBindable(DefaultValue = "ListItemBulletType.Image", OnChanged = nameof(SetBulletParams))]
  private ListItemBulletType _bulletType;

  [AutoBindable(DefaultValue = "Microsoft.Maui.Controls.LayoutOptions.Center")]
  private LayoutOptions _bulletVerticalOptions;

  [AutoBindable(DefaultValue = "ListItemImageStyle.Rounded", OnChanged = nameof(SetBulletParams))]
  private ListItemImageStyle _imageStyle;

  [AutoBindable] private Uri _imageUrl;
  [AutoBindable(OnChanged = nameof(SetBulletParams))] private string _iconGlyph;
  [AutoBindable(DefaultValue = "24d")] private double _iconSize;
  [AutoBindable] private Color _iconColor;
  [AutoBindable] private string _title;
  [AutoBindable] private FormattedString _titleFormatted;
  [AutoBindable] private string _subtitle;

  [AutoBindable(DefaultValue = "Microsoft.Maui.Controls.LayoutOptions.Center")]
  private LayoutOptions _textVerticalOptions;

  [AutoBindable(DefaultValue = "false")]
  private bool _titleBold;

  [AutoBindable] private string _badge;
  [AutoBindable] private Color _badgeColor;

  [AutoBindable(DefaultValue = "false")]
  private bool _badgeIsVisible;

  [AutoBindable] private ControlTemplate _footerControlTemplate;

  public ListItem()
  {
    InitializeComponent();
  }

  private void SetBulletParams()
  {
    // None is never changed, even when an image URL or glyph is set.
    if (BulletType == ListItemBulletType.None) return;
    // Assigning BulletType reruns this method through its OnChanged hook, and the inequality
    // checks turn that second pass into a no-op. For example, with ImageUrl set and BulletType
    // Icon, the type becomes Image, and the rerun finds Image and changes nothing.
    if (ImageUrl is not null && BulletType != ListItemBulletType.Image)
      BulletType = ListItemBulletType.Image;
    else if (ImageUrl is null && IconGlyph is not null && BulletType != ListItemBulletType.Icon)
      BulletType = ListItemBulletType.Icon;
  }
}
