/*
 * Compiled XAML resource dictionary; constructing it loads the resources declared in its markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Bririvo.Common.Mobile.Controls.Resources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AppShellResources : ResourceDictionary
{
    public AppShellResources()
    {
        // Skipping this call leaves the dictionary empty of its XAML-declared resources.
        InitializeComponent();
    }
}
