/*
 * Enumerates the title view's search states, Disabled, Expanded or Collapsed, and its two button
 * idioms.
 */
using CommunityToolkit.Mvvm.Messaging;

using Microsoft.Maui.Controls.Shapes;

using Color = Microsoft.Maui.Graphics.Color;

namespace Bririvo.Common.Mobile.Controls;

public enum AppTitleViewSearchState
{
    Disabled,
    Expanded,
    Collapsed
}

public enum AppTitleViewButtonIdiom
{
    Default,
    MultiSelect
}
