/*
 * An Entry subtype that adds no behaviour and differs only by type.
 */
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Controls;

public class AppTitleViewSearchEntry : Entry
{
    public AppTitleViewSearchEntry()
    { }
}
