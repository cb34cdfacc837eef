/*
 * Builds the check-up details page from XAML and takes CheckUpId from the navigation query.
 */
using Microsoft.Maui.Controls;
using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty("CheckUpId", "CheckUpId")]
public partial class CheckUpDetailsPage : AppDetailsPage
{
    public CheckUpDetailsPage()
    {
        // Must run first in the constructor so the controls declared in XAML exist.
        InitializeComponent();
    }
}
